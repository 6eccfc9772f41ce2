/*
 * Wraps the spectrometer USB library for a single device. CommUSBInitialize starts the library,
 * reads the list of connected modules and keeps the first entry as the device ID. Every later
 * device call passes that ID to the library. The ID starts at 0 and only CommUSBInitialize changes
 * it, so device calls made before it address ID 0. Every method hands back the library's code
 * unchanged and does no checking of its own.
 */
using System;
using System.Diagnostics;
using MICRO_USB2_DLL = MICRO_USB2_CLR_DLL ;

namespace u_ApsSpecEvaluation
{
    /// <summary>
    /// USB通信クラス: the program's one spectrometer, the first of the library's connection list.
    /// Each method wraps one library call and returns its code (0: success). No authorization
    /// string is held, so the library's restricted calls answer 12 (GetExposureCycle).
    /// </summary>
    public class CommUSB
    {
        // ライブラリ
        private MICRO_USB2_DLL.MICRO_USB2_CLR m_objUSB = new MICRO_USB2_DLL.MICRO_USB2_CLR();
        // デバイスID (シリアル番号)
        private int m_nID = 0;

        /// <summary>
        /// ライブラリ初期化と接続デバイスの取得
        /// </summary>
        public long CommUSBInitialize()
        {
            // room for the library's maximum of 8 devices
            short[] arysList = new short[8];
            // The list call fills usNumber with the count of listed devices; the count is not
            // looked at here.
            ushort usNumber = 0;
            long lRet = m_objUSB.MICRO_USB2_initialize();

            // A failed initialize returns at once, so no list is read and m_nID stays as it was.
            if (lRet != (long)UsbErr.SUCCESS) { return lRet; }
            lRet = m_objUSB.MICRO_USB2_getModuleConnectionList(arysList, ref usNumber);
            // The first slot is taken whatever lRet is; with no device listed it keeps the 0 from
            // the array's allocation.
            m_nID = arysList[0];
            // The list call's code is returned, so a success result means both library calls
            // succeeded.
            return lRet;
        }

        /// <summary>デバイスID</summary>
        public int GetID() { return m_nID; }

        /// <summary>ライブラリのファイルバージョン</summary>
        public void GetDllVersion(ref string strVersion)
        {
            // Reads the version resource of the library assembly file on disk, not anything from
            // the device; FileVersion is null when the file has no version resource.
            strVersion = FileVersionInfo.GetVersionInfo(typeof(MICRO_USB2_DLL.MICRO_USB2_CLR).Assembly.Location).FileVersion;
        }

        /// <summary>
        /// Open and Close address the device by m_nID, while Uninitialize takes no ID and ends use
        /// of the whole library.
        /// </summary>
        public long Open() { return m_objUSB.MICRO_USB2_open(m_nID); }
        public long Close() { return m_objUSB.MICRO_USB2_close(m_nID); }
        public long Uninitialize() { return m_objUSB.MICRO_USB2_uninitialize(); }

        /// <summary>
        /// Each getter fills the caller's struct through ref; its fields are meaningful only when
        /// the returned code is success.
        /// </summary>
        public long GetModuleInformation(ref MICRO_USB2_DLL.Usb2Struct.ModuleInformation stInfo) { return m_objUSB.MICRO_USB2_getModuleInformation(m_nID, ref stInfo); }
        public long GetSpectroInformation(ref MICRO_USB2_DLL.Usb2Struct.SpectroInformation stInfo) { return m_objUSB.MICRO_USB2_getSpectroInformation(m_nID, ref stInfo); }
        public long GetModuleProperty(ref MICRO_USB2_DLL.Usb2Struct.ModuleProperty stProperty) { return m_objUSB.MICRO_USB2_getModuleProperty(m_nID, ref stProperty); }
        public long GetExposureProperty(ref MICRO_USB2_DLL.Usb2Struct.ExposureProperty stProperty) { return m_objUSB.MICRO_USB2_getExposureProperty(m_nID, ref stProperty); }
        /// <summary>
        /// The getter fills arydblCoeff in place, so the caller allocates it at the size the
        /// library expects for lIndex.
        /// </summary>
        public long GetCalibrationCoefficient(long lIndex, double[] arydblCoeff) { return m_objUSB.MICRO_USB2_getCalibrationCoefficient(m_nID, lIndex, arydblCoeff); }
        public long SetCalibrationCoefficient(long lIndex, double[] arydblCoeff) { return m_objUSB.MICRO_USB2_setCalibrationCoefficient(m_nID, lIndex, arydblCoeff); }

        public long GetExposureTime(ref double dblTime) { return m_objUSB.MICRO_USB2_getExposureTime(m_nID, ref dblTime); }
        public long SetExposureTime(double dblTime) { return m_objUSB.MICRO_USB2_setExposureTime(m_nID, dblTime); }
        /// <summary>露光周期: a restricted call, refused (12) without the authorization string</summary>
        public long GetExposureCycle(ref double dblCycle) { return m_objUSB.MICRO_USB2_getExposureCycle(m_nID, ref dblCycle, ""); }
        /// <summary>
        /// Mode, polarity and output are long codes passed through unchecked; their meaning is the
        /// library's.
        /// </summary>
        public long GetCaptureMode(ref long lMode) { return m_objUSB.MICRO_USB2_getCaptureMode(m_nID, ref lMode); }
        public long SetCaptureMode(long lMode) { return m_objUSB.MICRO_USB2_setCaptureMode(m_nID, lMode); }
        public long GetTriggerPolarity(ref long lPolarity) { return m_objUSB.MICRO_USB2_getTriggerPolarity(m_nID, ref lPolarity); }
        public long SetTriggerPolarity(long lPolarity) { return m_objUSB.MICRO_USB2_setTriggerPolarity(m_nID, lPolarity); }
        public long GetTriggerOutput(ref long lOutput) { return m_objUSB.MICRO_USB2_getTriggerOutput(m_nID, ref lOutput); }
        public long SetTriggerOutput(long lOutput) { return m_objUSB.MICRO_USB2_setTriggerOutput(m_nID, lOutput); }

        public long CaptureStart() { return m_objUSB.MICRO_USB2_captureStart(m_nID); }
        /// <summary>撮像状態: SUCCESS when the frame is ready, STATE_RUNNING while capturing</summary>
        public long GetCaptureStatus() { return m_objUSB.MICRO_USB2_getCaptureStatus(m_nID); }
        /// <summary>
        /// Both arrays go by ref so the library can fill or replace them: pixel values as UInt16
        /// and times as UInt64.
        /// </summary>
        public long GetImageData(ref UInt16[] aryusData, ref UInt64[] arylTime) { return m_objUSB.MICRO_USB2_getImageData(m_nID, ref aryusData, ref arylTime); }
        public long CaptureStop() { return m_objUSB.MICRO_USB2_captureStop(m_nID); }
    }
}

namespace com.selvatro.USB
{
    // ChildForm.cs names this namespace; nothing of it is used.
}
