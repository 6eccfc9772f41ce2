namespace MICRO_USB2_CLR_DLL
{
    /// <summary>
    /// ファームアップの進捗
    /// Firmware update progress
    /// </summary>
    internal class FirmVerUp
    {
        /// <summary>
        /// 進捗 (percent)
        /// </summary>
        private int m_nParsent;

        /// <summary>
        /// 進捗の設定
        /// Sets the progress in percent
        /// </summary>
        public void FirmUpDlg_SetParsent(int nParsent)
        {
            m_nParsent = nParsent;
        }
    }
}
