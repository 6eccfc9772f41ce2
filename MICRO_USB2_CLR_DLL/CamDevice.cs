using System;
using System.Diagnostics;
using System.Threading;

namespace MICRO_USB2_CLR_DLL
{
    /// <summary>
    /// デバイスクラス
    /// One spectrometer: commands over the USB pipes and the capture of frames
    /// </summary>
    internal class CamDevice
    {
        private const long NOERROR = 0;
        private const long ERR_CAPTURE_ABORT = 41;
        private const uint MICRO_USB2_GET_MODULE_INFORMATION = 1;
        /// <summary>
        /// 画像ヘッダのサイズ (bytes, before the pixels of each frame)
        /// </summary>
        private const int COMMON_HEADER_SIZE = 64;
        private const int EVENT_NOTIFY_CAPTURE_BEGIN = 0;
        private const int EVENT_NOTIFY_CAPTURE_END = 1;
        private const int EVENT_NOTIFY_ABORT_CAPTURE = 2;

        public WinUSB winusb;
        public USBRemovableCheck m_USBRMVCHK;
        /// <summary>
        /// パイプID: eIn1 replies, eIn2 frames, eOut commands
        /// </summary>
        public byte eIn1;
        public byte eIn2;
        public byte eOut;
        public Mutex m_hDevMutex;

        public bool m_bCaptureFlag;
        public bool m_bCaptureErrFlag;
        /// <summary>
        /// true: the firmware answered and is usable
        /// </summary>
        public bool m_bFirmUsable;
        public bool m_bBoardType;

        public double m_dExposureTime;
        public double m_dExposureCycle;
        public double m_dUpperExposure;
        public double m_dLowerExposure;
        public double m_dUpperCycle;
        public double m_dLowerCycle;
        public long m_lADOffset;
        public long m_lADMode;
        /// <summary>
        /// キャプチャーモード: m_lCaptureMode is sent by captureStart, m_nCaptureMode is the last requested one
        /// </summary>
        public long m_lCaptureMode;
        public long m_nCaptureMode;
        public long m_nCaptureFrame;
        public long m_nDataCount;
        public long m_lFreq;
        public long m_lStartTime;

        private long m_lSizeX;
        private long m_lSizeY;
        private string m_strUnitID = "";
        private long m_lMajorVersion;
        private long m_lMinorVersion;

        /// <summary>
        /// フレームバッファ, header words and time stamps (microseconds from the start) per frame
        /// </summary>
        private ushort[] m_ausImage;
        private ushort[] m_ausHeader;
        private ulong[] m_aulTime;
        private long m_lFrameCount;
        private volatile bool m_bAbort;
        private ManualResetEvent[] m_ahEvent = new ManualResetEvent[3];
        /// <summary>
        /// held while RecImageData runs; AbortCapture waits on it
        /// </summary>
        private readonly object m_recLock = new object();
        private readonly object m_syncObject = new object();

        /// <summary>
        /// デバイスのオープン: reads the module information for the firmware version
        /// </summary>
        public bool OpenDevice()
        {
            Usb2Struct.ModuleInformation information = new Usb2Struct.ModuleInformation();
            char[] cparameter = new char[Usb2Struct.ModuleInformation.GetSize()];
            ulong comm_size = 0;

            if (SentCommand(MICRO_USB2_GET_MODULE_INFORMATION, null, 0, ref cparameter, (uint)(Usb2Struct.ModuleInformation.GetSize() - COMMON_HEADER_SIZE), ref comm_size) == false)
            {
                return false;
            }
            information.SetArrayChar(cparameter);
            string[] astrVer = information.firmware.Split('.');
            long.TryParse(astrVer[0], out m_lMajorVersion);
            if (astrVer.Length > 1)
            {
                long.TryParse(astrVer[1], out m_lMinorVersion);
            }
            m_bFirmUsable = true;
            return true;
        }

        public void GetFirmVer(ref long lMajorVersion, ref long lMinorVersion)
        {
            lMajorVersion = m_lMajorVersion;
            lMinorVersion = m_lMinorVersion;
        }

        /// <summary>
        /// true when the device is gone from the bus
        /// </summary>
        public bool IsRemoveDevice()
        {
            return m_USBRMVCHK != null && m_USBRMVCHK.IsRemoved();
        }

        /// <summary>
        /// true while the device is connected
        /// </summary>
        public bool CheckDevice()
        {
            return IsRemoveDevice() == false;
        }

        /// <summary>
        /// コマンド送信: writes id, parameter length and parameter to eOut, reads up to nReplySize bytes from eIn1
        /// </summary>
        /// <param name="rulCommSize">bytes received</param>
        public bool SentCommand(uint nCommand, char[] cParam, uint nParamSize, ref char[] cReply, uint nReplySize, ref ulong rulCommSize)
        {
            lock (m_syncObject)
            {
                byte[] abyOut = new byte[8 + nParamSize];
                int nDone = 0;

                BitConverter.GetBytes(nCommand).CopyTo(abyOut, 0);
                BitConverter.GetBytes(nParamSize).CopyTo(abyOut, 4);
                for (int i = 0; i < nParamSize; i++)
                {
                    abyOut[8 + i] = (byte)cParam[i];
                }
                rulCommSize = 0;
                if (winusb.WinUSB_WritePipe(eOut, abyOut, abyOut.Length, ref nDone) == false || nDone != abyOut.Length)
                {
                    return false;
                }
                if (nReplySize == 0)
                {
                    return true;
                }
                byte[] abyIn = new byte[nReplySize];
                if (winusb.WinUSB_ReadPipe(eIn1, abyIn, abyIn.Length, ref nDone) == false)
                {
                    return false;
                }
                for (int i = 0; i < nDone; i++)
                {
                    cReply[i] = (char)abyIn[i];
                }
                rulCommSize = (ulong)nDone;
                return true;
            }
        }

        public void SetUnitID(string strUnitID)
        {
            m_strUnitID = strUnitID;
        }

        public void SetImageSize(long lSizeX, long lSizeY)
        {
            m_lSizeX = lSizeX;
            m_lSizeY = lSizeY;
        }

        public void SetCaptureMode(long lMode)
        {
            m_lCaptureMode = lMode;
        }

        public void SetEventHandle(long lEventId, ManualResetEvent hEvent)
        {
            m_ahEvent[lEventId] = hEvent;
        }

        /// <summary>
        /// キャプチャーフラグ: raising it starts a new capture (no frames, no error, no abort)
        /// </summary>
        public void SetCaptureFlag(bool bFlag)
        {
            if (bFlag == true)
            {
                m_bAbort = false;
                m_bCaptureErrFlag = false;
                m_lFrameCount = 0;
            }
            m_bCaptureFlag = bFlag;
        }

        /// <summary>
        /// バッファ確保 for lFrames frames of the image size
        /// </summary>
        public void AlocImageBuffer(long lFrames)
        {
            lock (m_syncObject)
            {
                m_ausImage = new ushort[lFrames * m_lSizeX * m_lSizeY];
                m_ausHeader = new ushort[lFrames * COMMON_HEADER_SIZE / 2];
                m_aulTime = new ulong[lFrames];
            }
        }

        /// <summary>
        /// バッファ解放: the capture ends with its buffer (after its frame is read, or at a stop)
        /// </summary>
        public void ReleaseBuffer()
        {
            lock (m_syncObject)
            {
                m_bCaptureFlag = false;
                m_ausImage = null;
                m_ausHeader = null;
                m_aulTime = null;
            }
        }

        public void QueryPerformanceFrequencyWrap(ref long lFreq)
        {
            lFreq = Stopwatch.Frequency;
        }

        public void QueryPerformanceCounterWrap(ref long lCount)
        {
            lCount = Stopwatch.GetTimestamp();
        }

        /// <summary>
        /// スペクトラム取得 (capture thread): reads m_nCaptureFrame frames from eIn2 into the buffer
        /// </summary>
        /// <returns>NOERROR, or ERR_CAPTURE_ABORT when the device failed</returns>
        public long RecImageData()
        {
            lock (m_recLock)
            {
                int nPixels = (int)(m_lSizeX * m_lSizeY);
                byte[] abyFrame = new byte[COMMON_HEADER_SIZE + nPixels * 2];
                int nDone = 0;
                long lNow = 0;

                Notify(EVENT_NOTIFY_CAPTURE_BEGIN);
                while (m_bCaptureFlag == true && m_bAbort == false && m_lFrameCount < m_nCaptureFrame)
                {
                    if (IsRemoveDevice() == true)
                    {
                        m_bCaptureErrFlag = true;
                        break;
                    }
                    // false: no frame yet (the exposure still runs)
                    if (winusb.WinUSB_ReadPipe(eIn2, abyFrame, abyFrame.Length, ref nDone) == false)
                    {
                        continue;
                    }
                    if (nDone != abyFrame.Length)
                    {
                        m_bCaptureErrFlag = true;
                        break;
                    }
                    QueryPerformanceCounterWrap(ref lNow);
                    lock (m_syncObject)
                    {
                        if (m_ausImage == null || m_lFrameCount >= m_aulTime.Length)
                        {
                            break;
                        }
                        Buffer.BlockCopy(abyFrame, 0, m_ausHeader, (int)m_lFrameCount * COMMON_HEADER_SIZE, COMMON_HEADER_SIZE);
                        Buffer.BlockCopy(abyFrame, COMMON_HEADER_SIZE, m_ausImage, (int)m_lFrameCount * nPixels * 2, nPixels * 2);
                        m_aulTime[m_lFrameCount] = (ulong)((lNow - m_lStartTime) * 1000000 / m_lFreq);
                        m_lFrameCount++;
                    }
                }
                if (m_lFrameCount >= m_nCaptureFrame)
                {
                    Notify(EVENT_NOTIFY_CAPTURE_END);
                    return NOERROR;
                }
                Notify(EVENT_NOTIFY_ABORT_CAPTURE);
                return ERR_CAPTURE_ABORT;
            }
        }

        private void Notify(int nEventId)
        {
            if (m_ahEvent[nEventId] != null)
            {
                m_ahEvent[nEventId].Set();
            }
        }

        /// <summary>
        /// キャプチャー状態: false when no capture runs
        /// </summary>
        public bool GetCaptureStatus(ref long lFrameNo, ref long lSpanTime, ref long lStartTime)
        {
            long lNow = 0;

            if (m_bCaptureFlag == false)
            {
                return false;
            }
            QueryPerformanceCounterWrap(ref lNow);
            lFrameNo = m_lFrameCount;
            lSpanTime = lNow - m_lStartTime;
            lStartTime = m_lStartTime;
            return true;
        }

        /// <summary>
        /// 画像取得: copies nCount frames from nStart into the caller's arrays; false until they are captured
        /// </summary>
        public bool GetImageData(int nStart, ushort[] ausImage, int nCount, ulong[] aulTime)
        {
            lock (m_syncObject)
            {
                int nPixels = (int)(m_lSizeX * m_lSizeY);

                if (m_ausImage == null || m_lFrameCount < nStart + nCount)
                {
                    return false;
                }
                Array.Copy(m_ausImage, nStart * nPixels, ausImage, 0, Math.Min(ausImage.Length, nCount * nPixels));
                Array.Copy(m_aulTime, nStart, aulTime, 0, Math.Min(aulTime.Length, nCount));
                return true;
            }
        }

        /// <summary>
        /// ヘッダ取得: the header words of nCount frames from nStart
        /// </summary>
        public bool GetImageHeader(int nStart, ushort[] ausHeader, int nCount)
        {
            lock (m_syncObject)
            {
                int nWords = COMMON_HEADER_SIZE / 2;

                if (m_ausHeader == null || m_lFrameCount < nStart + nCount)
                {
                    return false;
                }
                Array.Copy(m_ausHeader, nStart * nWords, ausHeader, 0, Math.Min(ausHeader.Length, nCount * nWords));
                return true;
            }
        }

        /// <summary>
        /// キャプチャー中断: ends a running RecImageData and waits for it
        /// </summary>
        public void AbortCapture()
        {
            m_bAbort = true;
            lock (m_recLock)
            {
            }
        }

        /// <summary>
        /// キャプチャー停止: clears the capture flag; nothing to do once the capture has ended
        /// </summary>
        public long CaptureStop()
        {
            AbortCapture();
            SetCaptureFlag(false);
            return NOERROR;
        }
    }
}
