/*
 * Holds the state of one device window in one place. EEPROM data, parameters and graph settings
 * are set from outside. Image data and calculation settings are created here. Until their setters
 * run, the outside objects and the calibration array are null, the index is -1 and wavelength
 * display is false. Setters store the passed reference as is, without copying.
 */
namespace u_ApsSpecEvaluation
{
    /// <summary>
    /// データマネージャークラス: the data of one device window. Getters hand out the live objects.
    /// EEPROMData, ParameterData and GraphSetting come from MainForm.InitializeDataManager.
    /// </summary>
    public class DataManager
    {
        // EEPROM情報
        private EEPROMData m_pEEPROMData;
        // 測定パラメータ
        private ParameterData m_pParameterData;
        // グラフ設定
        private GraphSetting m_pGraphSetting;
        // 撮像データ
        private ImageData m_pImageData = new ImageData();
        // 演算設定
        private CalcSetting m_pCalcSetting = new CalcSetting();
        // 表示中のデータ種別 (NONE until a measurement starts)
        private DataType m_objDataType = DataType.NONE;
        // デバイスID
        private int m_nIndex = -1;
        // 波長表示が可能か
        private bool m_bIsDispWaveLength;
        // アプリケーションの波長校正係数
        private double[] m_arydblAPLCalibValue;

        public EEPROMData GetEEPROMData() { return m_pEEPROMData; }
        public void SetEEPROMData(EEPROMData pEEPROMData) { m_pEEPROMData = pEEPROMData; }

        public ParameterData GetParameterData() { return m_pParameterData; }
        public void SetParameterData(ParameterData pParameterData) { m_pParameterData = pParameterData; }

        public GraphSetting GetGraphSetting() { return m_pGraphSetting; }
        public void SetGraphSetting(GraphSetting pGraphSetting) { m_pGraphSetting = pGraphSetting; }

        /// <summary>
        /// ImageData and CalcSetting start as fresh objects, so their getters return null only
        /// after a setter was handed null.
        /// </summary>
        public ImageData GetImageData() { return m_pImageData; }
        public void SetImageData(ImageData pImageData) { m_pImageData = pImageData; }

        public CalcSetting GetCalcSetting() { return m_pCalcSetting; }
        public void SetCulcSetting(CalcSetting pCalcSetting) { m_pCalcSetting = pCalcSetting; }

        /// <summary>
        /// Starts at DataType.NONE and changes only through SetDataType.
        /// </summary>
        public DataType GetDataType() { return m_objDataType; }
        public void SetDataType(DataType objDataType) { m_objDataType = objDataType; }

        /// <summary>
        /// Stays -1 until SetIndex runs.
        /// </summary>
        public int GetIndex() { return m_nIndex; }
        public void SetIndex(int nIndex) { m_nIndex = nIndex; }

        public bool GetIsDispWaveLength() { return m_bIsDispWaveLength; }
        public void SetIsDispWaveLength(bool bIsDispWaveLength) { m_bIsDispWaveLength = bIsDispWaveLength; }

        /// <summary>
        /// Returns the stored array itself, so changes to its elements are seen by every holder.
        /// </summary>
        public double[] GetAPLCalibValue() { return m_arydblAPLCalibValue; }
        public void SetAPLCalibValue(double[] arydblAPLCalibValue) { m_arydblAPLCalibValue = arydblAPLCalibValue; }
    }
}
