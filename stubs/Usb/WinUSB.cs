// Stand-in for the Windows WinUSB interface of one device: bulk pipes to a simulated spectrometer
// (SimSpectrometer). Pipe 0x01 takes commands (id, parameter length, parameter: 32-bit host order),
// pipe 0x81 gives the reply, pipe 0x82 gives captured frames.
using System;

namespace MICRO_USB2_CLR_DLL
{
    /// <summary>
    /// WinUSBデバイス
    /// One opened USB device
    /// </summary>
    internal class WinUSB
    {
        private const byte PIPE_OUT = 0x01;
        private const byte PIPE_REPLY = 0x81;
        private const byte PIPE_FRAME = 0x82;
        /// <summary>
        /// Pipe timeout for a frame read (ms)
        /// </summary>
        private const int FRAME_TIMEOUT = 50;

        public string m_devicePath = "";
        /// <summary>
        /// シリアル番号 (the id of the public API)
        /// </summary>
        public int nDevnum;

        private int m_nIndex;
        private SimSpectrometer m_device;
        private byte[] m_abyReply;

        public WinUSB(int nIndex)
        {
            m_nIndex = nIndex;
        }

        public bool WinUSB_init()
        {
            m_device = SimSpectrometer.Get(m_nIndex);
            m_devicePath = UsbDevice.DevicePath(m_nIndex);
            nDevnum = m_device.SerialNo;
            return true;
        }

        public byte WinUSB_getBulkInPipeId(int nPipe)
        {
            return nPipe == 0 ? PIPE_REPLY : PIPE_FRAME;
        }

        public byte WinUSB_getBulkOutPipeId(int nPipe)
        {
            return PIPE_OUT;
        }

        /// <summary>
        /// Sends one command to the device; its reply waits on PIPE_REPLY
        /// </summary>
        public bool WinUSB_WritePipe(byte byPipe, byte[] abyData, int nLength, ref int nTransferred)
        {
            nTransferred = 0;
            if (m_device == null || byPipe != PIPE_OUT || nLength < 8 || m_nIndex >= UsbDevice.ConnectedCount())
            {
                return false;
            }
            int nParam = BitConverter.ToInt32(abyData, 4);
            byte[] abyParam = new byte[Math.Min(nParam, nLength - 8)];
            Array.Copy(abyData, 8, abyParam, 0, abyParam.Length);
            m_abyReply = m_device.Execute(BitConverter.ToUInt32(abyData, 0), abyParam);
            nTransferred = nLength;
            return true;
        }

        /// <summary>
        /// Reads the last reply, or a frame (false when none is ready within the timeout)
        /// </summary>
        public bool WinUSB_ReadPipe(byte byPipe, byte[] abyData, int nLength, ref int nTransferred)
        {
            byte[] abySource = null;

            nTransferred = 0;
            if (m_device != null && byPipe == PIPE_REPLY)
            {
                abySource = m_abyReply;
                m_abyReply = null;
            }
            else if (m_device != null && byPipe == PIPE_FRAME)
            {
                abySource = m_device.ReadFrame(FRAME_TIMEOUT);
            }
            if (abySource == null)
            {
                return false;
            }
            nTransferred = Math.Min(nLength, abySource.Length);
            Array.Copy(abySource, abyData, nTransferred);
            return true;
        }

        public void WinUSB_close()
        {
            m_device = null;
            m_abyReply = null;
        }
    }
}
