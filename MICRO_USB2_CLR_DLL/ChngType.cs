using System;

namespace MICRO_USB2_CLR_DLL
{
    /// <summary>
    /// 型変換 (one byte per char, host byte order)
    /// Conversions between values and the char arrays sent over the USB pipes
    /// </summary>
    public static class ChngType
    {
        /// <summary>
        /// bytes to chars (0..255)
        /// </summary>
        private static char[] ToChars(byte[] abyData, int nLength)
        {
            char[] cData = new char[nLength];
            for (int i = 0; i < nLength && i < abyData.Length; i++)
            {
                cData[i] = (char)abyData[i];
            }
            return cData;
        }

        /// <summary>
        /// chars to bytes; only the low byte of each char counts
        /// </summary>
        private static byte[] ToBytes(char[] cData, int nLength)
        {
            byte[] abyData = new byte[nLength];
            for (int i = 0; i < nLength && i < cData.Length; i++)
            {
                abyData[i] = (byte)cData[i];
            }
            return abyData;
        }

        /// <summary>
        /// 16-bit value to 2 chars
        /// </summary>
        public static char[] ShortToAryChar(ushort wData)
        {
            return ToChars(BitConverter.GetBytes(wData), 2);
        }

        /// <summary>
        /// 2 chars to a 16-bit value
        /// </summary>
        public static ushort AryCharToShort(char[] cData)
        {
            return BitConverter.ToUInt16(ToBytes(cData, 2), 0);
        }

        /// <summary>
        /// 32-bit value to 4 chars
        /// </summary>
        public static char[] LongToAryChar(ulong ulData)
        {
            return ToChars(BitConverter.GetBytes((uint)ulData), 4);
        }

        /// <summary>
        /// 4 chars to a 32-bit value
        /// </summary>
        public static uint AryCharToLong(char[] cData)
        {
            return BitConverter.ToUInt32(ToBytes(cData, 4), 0);
        }

        /// <summary>
        /// double to 8 chars
        /// </summary>
        public static char[] DoubleToAryChar(double dData)
        {
            return ToChars(BitConverter.GetBytes(dData), 8);
        }

        /// <summary>
        /// 8 chars to a double
        /// </summary>
        public static double AryCharToDouble(char[] cData)
        {
            return BitConverter.ToDouble(ToBytes(cData, 8), 0);
        }

        /// <summary>
        /// n 16-bit values to 2n chars
        /// </summary>
        public static char[] AryShortToAryChar(ushort[] awData, int nCount)
        {
            char[] cData = new char[nCount * 2];
            for (int i = 0; i < nCount; i++)
            {
                Array.Copy(ShortToAryChar(awData[i]), 0, cData, i * 2, 2);
            }
            return cData;
        }

        /// <summary>
        /// the first n chars to a string, ending at the first NUL
        /// </summary>
        public static string AryCharToString(char[] cData, int nLength)
        {
            string str = new string(cData, 0, Math.Min(nLength, cData.Length));
            int nEnd = str.IndexOf('\0');
            return nEnd < 0 ? str : str.Substring(0, nEnd);
        }

        /// <summary>
        /// a string to n chars, padded with NUL
        /// </summary>
        public static char[] StringToAryChar(string str, int nLength)
        {
            char[] cData = new char[nLength];
            str.CopyTo(0, cData, 0, Math.Min(nLength, str.Length));
            return cData;
        }
    }
}
