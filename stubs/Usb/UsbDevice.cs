// Stand-in for the Windows USB layer: device enumeration (UsbDevice) and the removal check
// (USBRemovableCheck). The bus holds SPECTROMETER_STUB_COUNT simulated spectrometers (default 1).
using System;

namespace MICRO_USB2_CLR_DLL
{
    /// <summary>
    /// 接続デバイスの検索
    /// Finds the connected spectrometers
    /// </summary>
    internal class UsbDevice
    {
        /// <summary>
        /// Number of spectrometers on the bus, read from SPECTROMETER_STUB_COUNT on every call
        /// </summary>
        internal static int ConnectedCount()
        {
            int nCount;
            return int.TryParse(Environment.GetEnvironmentVariable("SPECTROMETER_STUB_COUNT"), out nCount) ? nCount : 1;
        }

        /// <summary>
        /// Device path of the spectrometer at nIndex
        /// </summary>
        internal static string DevicePath(int nIndex)
        {
            return "\\\\?\\usb#sim_spectrometer#" + nIndex;
        }

        /// <summary>
        /// 接続デバイス数
        /// </summary>
        public int getDeviceList()
        {
            return Math.Max(ConnectedCount(), 0);
        }
    }

    /// <summary>
    /// デバイス取り外しの検出
    /// Tells whether a device path is still on the bus
    /// </summary>
    internal class USBRemovableCheck
    {
        private string m_strDevicePath = "";

        public void SetDevicePath(string strDevicePath)
        {
            m_strDevicePath = strDevicePath;
        }

        /// <summary>
        /// true when the device is no longer connected
        /// </summary>
        public bool IsRemoved()
        {
            for (int i = 0; i < UsbDevice.ConnectedCount(); i++)
            {
                if (UsbDevice.DevicePath(i) == m_strDevicePath)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
