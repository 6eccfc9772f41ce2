namespace u_ApsSpecEvaluation
{
    /// <summary>
    /// 演算設定クラス: what the graph computes from the stored data; all off by default.
    /// </summary>
    public class CalcSetting
    {
        // ダーク減算
        public bool m_bDarkSub;
        // リファレンスデータの表示
        public bool m_bDispRefData;
        // リファレンスとの比率表示
        public bool m_bRatioRefData;
        // ガウスフィッティングの表示
        public bool m_bDispGaussFitData;
    }
}
