namespace MICRO_USB2_CLR_DLL
{
    /// <summary>
    /// モジュール通信の定義
    /// Module communication formats (used by the firmware-update routines)
    /// </summary>
    internal class ModuleComm
    {
        /// <summary>
        /// デバイスIDの形式
        /// Device ID format: the model name
        /// </summary>
        internal class CAMERA_DEVICEID_FORMAT
        {
            public string stModel = "";
        }
    }
}
