/*
 * Holds one graph's display settings: whether it is a wavelength graph (the legend depends on
 * this), three line entries with the selected index, the title and axis titles, the axis font, and
 * the Y-axis auto and log scale flags. The constructor sets the defaults for a pixel versus 16-bit
 * A/D count graph with both scale flags off. The finalizer resets each field to an empty or zero
 * value.
 */
namespace u_ApsSpecEvaluation
{
    /// <summary>
    /// グラフ設定クラス
    /// </summary>
    public class GraphSetting
    {
        // 波長グラフかを保持する(Legendの表示に必要)
        public bool m_bWaveLengthGraph;

        // 表示ラインの一覧を保持する
        public LineData[] m_aryLineData;

        // 選択されているラインのインデックス
        public int m_nSelectLineIndex;

        // グラフの表示
        // グラフタイトル
        public string m_strGraphTitle;
        // Ｘ軸タイトル
        public string m_strXAxisTitle;
        // Ｙ軸タイトル
        public string m_strYAxisTitle;
        // 軸目盛フォント
        public string m_strFontName;
        public ushort m_usFontSize;
        public ushort m_usFontStyle;
        // Y軸スケール
        public bool m_bAutoScale;
        // 対数メモリスケール
        public bool m_bLogScale;

        public GraphSetting()
        {
            m_bWaveLengthGraph = false;
            // Always three entries, each created here so that no element starts out null;
            // m_nSelectLineIndex indexes this array, so it must stay within 0 to 2.
            m_aryLineData = new LineData[3];
            for (int nCount = 0; nCount < m_aryLineData.Length; nCount++) {
                m_aryLineData[nCount] = new LineData();
            }
            m_nSelectLineIndex = 0;

            // 新規作成時の初期値
            m_strGraphTitle = "画素 vs A/Dカウント値(16bit)";
            m_strXAxisTitle = "画素";
            m_strYAxisTitle = "A/DCount(16bit)";
            m_strFontName = "MS UI Gothic";
            m_usFontSize = 9;
            m_usFontStyle = 0;

            // Y軸スケール
            m_bAutoScale = false;
            // 対数メモリスケール
            m_bLogScale = false;
        }

        /// <summary>
        /// Runs only at garbage-collector finalization.
        /// </summary>
        ~GraphSetting()
        {
            m_bWaveLengthGraph = false;
            m_aryLineData = null;
            m_nSelectLineIndex = 0;
            m_strGraphTitle = "";
            m_strXAxisTitle = "";
            m_strYAxisTitle = "";
            m_strFontName = "";
            m_usFontSize = 0;
            m_usFontStyle = 0;
            // Y軸スケール
            m_bAutoScale = false;
            // 対数メモリスケール
            m_bLogScale = false;
        }
    }
}
