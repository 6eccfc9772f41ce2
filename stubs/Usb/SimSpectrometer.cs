// Stand-in for the spectrometer behind the USB pipes: a simulated device that keeps its settings
// for the life of the process and answers each command id the library sends, encoded with ChngType.
// After a capture start one frame becomes readable once the exposure has run; its pixels are
// computed from the exposure time and the pixel index. There is no trigger line: a trigger-mode
// capture runs as if the trigger came with the start.
using System;
using System.Diagnostics;
using System.Threading;

namespace MICRO_USB2_CLR_DLL
{
    /// <summary>
    /// Simulated spectrometer
    /// </summary>
    internal class SimSpectrometer
    {
        private const int PIXELS = 288;
        private const int HEADER_SIZE = 64;
        private const int EEPROM_SIZE = 1024;
        private static readonly SimSpectrometer[] s_aDevices = new SimSpectrometer[8];

        public readonly int SerialNo;
        private long m_lCaptureMode = 0;
        private double m_dExposureTime = 20000;
        private double m_dExposureCycle = 22000;
        private long m_lTriggerPolarity = 1;
        private long m_lTriggerOutput = 1;
        private long m_lADOffset = 100;
        private long m_lADMode = 0;
        private double[][] m_adCoefficient = new double[2][];
        private byte[] m_abyEeprom = new byte[EEPROM_SIZE];
        private bool m_bFramePending;
        private long m_lFrameReadyTime;
        private ushort m_wFrameNo;
        private readonly object m_syncObject = new object();

        private SimSpectrometer(int nIndex)
        {
            SerialNo = 4001 + nIndex;
            for (int i = 0; i < 2; i++)
            {
                // 340 nm to about 785 nm over the 288 pixels
                m_adCoefficient[i] = new double[] { 340.0, 1.65, -4.0e-4, 2.0e-7, -1.0e-10, 1.0e-14 };
            }
        }

        /// <summary>
        /// The spectrometer at bus position nIndex (created on first use, kept afterwards)
        /// </summary>
        internal static SimSpectrometer Get(int nIndex)
        {
            lock (s_aDevices)
            {
                return s_aDevices[nIndex] ?? (s_aDevices[nIndex] = new SimSpectrometer(nIndex));
            }
        }

        private static byte[] Reply(params char[][] acParts)
        {
            int nLength = 0;
            foreach (char[] cPart in acParts)
            {
                nLength += cPart.Length;
            }
            byte[] abyReply = new byte[nLength];
            nLength = 0;
            foreach (char[] cPart in acParts)
            {
                for (int i = 0; i < cPart.Length; i++)
                {
                    abyReply[nLength++] = (byte)cPart[i];
                }
            }
            return abyReply;
        }

        private static char[] Chars(byte[] abyData, int nOffset, int nLength)
        {
            char[] cData = new char[nLength];
            for (int i = 0; i < nLength && nOffset + i < abyData.Length; i++)
            {
                cData[i] = (char)abyData[nOffset + i];
            }
            return cData;
        }

        private static char[] Str(string str)
        {
            return ChngType.StringToAryChar(str, 16);
        }

        private static char[] Long(long lValue)
        {
            return ChngType.LongToAryChar((ulong)lValue);
        }

        private double WaveLength(int nPixel)
        {
            double dValue = 0;
            for (int i = 5; i >= 0; i--)
            {
                dValue = dValue * nPixel + m_adCoefficient[0][i];
            }
            return dValue;
        }

        /// <summary>
        /// Runs one command; returns the reply bytes, or null (no reply) for an unknown command or bad parameter
        /// </summary>
        internal byte[] Execute(uint nCommand, byte[] abyParam)
        {
            lock (m_syncObject)
            {
                switch (nCommand)
                {
                    case 1:
                        return Reply(Str("SIMULATED"), Str("USB SPECTROMETER"), Str(SerialNo.ToString("D8")), Str("1.05"));
                    case 2:
                        return Reply(Str("SIM" + SerialNo.ToString("D5")), Str("LINEAR " + PIXELS));
                    case 3:
                        return Reply(Long(PIXELS), Long(16), Long(m_lCaptureMode));
                    case 8:
                        return Reply(ChngType.DoubleToAryChar(5000), ChngType.DoubleToAryChar(1000000), ChngType.DoubleToAryChar(100),
                                     ChngType.DoubleToAryChar(7000), ChngType.DoubleToAryChar(1002000), ChngType.DoubleToAryChar(100));
                    case 10:
                        return Reply(Long(0), Long(255));
                    case 12:
                        return Reply(Long((long)Math.Round(WaveLength(0))), Long((long)Math.Round(WaveLength(PIXELS - 1))));
                    case 13:
                        return Reply(Long(PIXELS), Long(1));
                    case 15:
                        return Reply(Long(m_lCaptureMode));
                    case 16:
                        // 1: accepted (count mode 0 or trigger mode 2), 0: refused
                        ushort wMode = ChngType.AryCharToShort(Chars(abyParam, 0, 2));
                        if (wMode == 0 || wMode == 2)
                        {
                            m_lCaptureMode = wMode;
                            return Reply(ChngType.ShortToAryChar(1));
                        }
                        return Reply(ChngType.ShortToAryChar(0));
                    case 25:
                        return Reply(ChngType.DoubleToAryChar(m_dExposureTime));
                    case 26:
                        m_dExposureTime = ChngType.AryCharToDouble(Chars(abyParam, 0, 8));
                        return Reply(ChngType.DoubleToAryChar(m_dExposureTime));
                    case 27:
                        return Reply(ChngType.DoubleToAryChar(m_dExposureCycle));
                    case 28:
                        m_dExposureCycle = ChngType.AryCharToDouble(Chars(abyParam, 0, 8));
                        return Reply(ChngType.DoubleToAryChar(m_dExposureCycle));
                    case 31:
                        return Reply(Long(m_lTriggerPolarity));
                    case 32:
                        m_lTriggerPolarity = ChngType.AryCharToLong(Chars(abyParam, 0, 4));
                        return Reply(Long(m_lTriggerPolarity));
                    case 33:
                        return Reply(Long(m_lTriggerOutput));
                    case 34:
                        m_lTriggerOutput = ChngType.AryCharToLong(Chars(abyParam, 0, 4));
                        return Reply(Long(m_lTriggerOutput));
                    case 39:
                        return Reply(Long(m_lADOffset));
                    case 40:
                        m_lADOffset = ChngType.AryCharToLong(Chars(abyParam, 0, 4));
                        return Reply(Long(m_lADOffset));
                    case 41:
                    case 59:
                        uint nIndex = ChngType.AryCharToLong(Chars(abyParam, 0, 4));
                        if (nIndex > 1)
                        {
                            return null;
                        }
                        for (int i = 0; nCommand == 59 && i < 6; i++)
                        {
                            m_adCoefficient[nIndex][i] = ChngType.AryCharToDouble(Chars(abyParam, 4 + i * 8, 8));
                        }
                        if (nCommand == 59)
                        {
                            return Reply(Long(nIndex));
                        }
                        char[][] acCoefficient = new char[6][];
                        for (int i = 0; i < 6; i++)
                        {
                            acCoefficient[i] = ChngType.DoubleToAryChar(m_adCoefficient[nIndex][i]);
                        }
                        return Reply(acCoefficient);
                    case 47:
                        // mode word high byte first; answered with 1, high byte first
                        m_lCaptureMode = abyParam[0] << 8 | abyParam[1];
                        m_bFramePending = true;
                        m_lFrameReadyTime = Stopwatch.GetTimestamp() + (long)(m_dExposureTime * Stopwatch.Frequency / 1000000);
                        return Reply(new char[] { (char)0, (char)1 });
                    case 51:
                    case 52:
                        // address and word count, then (write) the data
                        int nAddress = ChngType.AryCharToShort(Chars(abyParam, 0, 2));
                        int nBytes = ChngType.AryCharToShort(Chars(abyParam, 2, 2)) * 2;
                        if (nAddress + nBytes > EEPROM_SIZE)
                        {
                            return null;
                        }
                        if (nCommand == 51)
                        {
                            return Reply(Chars(m_abyEeprom, nAddress, nBytes));
                        }
                        Array.Copy(abyParam, 4, m_abyEeprom, nAddress, Math.Min(nBytes, abyParam.Length - 4));
                        return Reply(ChngType.ShortToAryChar(0));
                    case 65:
                        return Reply(Long(m_lADMode));
                    case 66:
                        m_lADMode = ChngType.AryCharToLong(Chars(abyParam, 0, 4));
                        return Reply(Long(m_lADMode));
                    case 8192:
                        return Reply(ChngType.StringToAryChar("BOOT3.00", 32));
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// The pending frame (header, then the pixels), or null when none is ready within nTimeout ms
        /// </summary>
        internal byte[] ReadFrame(int nTimeout)
        {
            long lWait;
            lock (m_syncObject)
            {
                // rounded up: the frame is never readable before the exposure has run
                lWait = m_bFramePending ? (m_lFrameReadyTime - Stopwatch.GetTimestamp() + Stopwatch.Frequency / 1000 - 1) * 1000 / Stopwatch.Frequency : nTimeout + 1;
            }
            if (lWait > nTimeout)
            {
                Thread.Sleep(nTimeout);
                return null;
            }
            if (lWait > 0)
            {
                Thread.Sleep((int)lWait);
            }
            lock (m_syncObject)
            {
                if (m_bFramePending == false)
                {
                    return null;
                }
                m_bFramePending = false;
                ushort[] awPixel = new ushort[PIXELS];
                for (int p = 0; p < PIXELS; p++)
                {
                    // a broad lamp band and one narrow line, scaled by the exposure, on the AD offset
                    double dShape = Math.Exp(-Math.Pow((p - 150) / 70.0, 2)) + 0.6 * Math.Exp(-Math.Pow((p - 200) / 3.0, 2));
                    awPixel[p] = (ushort)Math.Min(65535, m_lADOffset + m_dExposureTime * 0.4 * dShape);
                }
                char[] cHeader = new char[HEADER_SIZE];
                ChngType.ShortToAryChar(++m_wFrameNo).CopyTo(cHeader, 0);
                ChngType.ShortToAryChar((ushort)m_lCaptureMode).CopyTo(cHeader, 2);
                Long((long)m_dExposureTime).CopyTo(cHeader, 4);
                return Reply(cHeader, ChngType.AryShortToAryChar(awPixel, PIXELS));
            }
        }
    }
}
