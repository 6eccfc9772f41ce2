/*
 * Holds one device's information in one container: module, spectrometer, module-property and
 * exposure structures from the MICRO_USB2_CLR_DLL library (aliased as MICRO_USB2_DLL), a
 * calibration array and the sensor pixel count. The constructor creates every structure and leaves
 * the pixel count at 0. MeasureManager copies that count when it is initialized and sizes its
 * capture buffers from it, so it has to be set first.
 */
using System;
using MICRO_USB2_DLL = MICRO_USB2_CLR_DLL ;

namespace u_ApsSpecEvaluation
{
    public class EEPROMData
    {
        #region メンバ変数の定義
        // モジュール情報
        public MICRO_USB2_DLL.Usb2Struct.ModuleInformation m_stModuleInfo ;
        // スペック情報
        public MICRO_USB2_DLL.Usb2Struct.SpectroInformation m_stSpecInfo ;
        // モジュールプロパティ情報
        public MICRO_USB2_DLL.Usb2Struct.ModuleProperty m_stModuleProperty ;
        // 補正用データ
        public double[] m_arydblCalibValue;
        // 露光プロパティ
        public MICRO_USB2_DLL.Usb2Struct.ExposureProperty m_stExpProperty ;
        // 撮像サイズ
        public UInt16 m_usPixelSize;
        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public EEPROMData()
        {
            // 構造体のNew
            m_stModuleInfo = new MICRO_USB2_DLL.Usb2Struct.ModuleInformation() ;
            m_stSpecInfo = new MICRO_USB2_DLL.Usb2Struct.SpectroInformation() ;
            m_stModuleProperty = new MICRO_USB2_DLL.Usb2Struct.ModuleProperty() ;
            m_stExpProperty = new MICRO_USB2_DLL.Usb2Struct.ExposureProperty() ;
            // The array length is fixed at six here, and nothing in this class resizes it.
            m_arydblCalibValue = new Double[6] ;

            // 撮像サイズ(透過の場合後で計算)
            m_usPixelSize = 0;
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~EEPROMData() {
            // Runs only when the garbage collector finalizes the object, and only drops the
            // references.
            m_stModuleInfo = null;
            m_stSpecInfo = null;
            m_stModuleProperty = null;
            m_stExpProperty = null;
            m_arydblCalibValue = null ;
        }
    }
}
