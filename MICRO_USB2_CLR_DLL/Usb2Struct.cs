/*
 * Decodes fixed-layout device replies into plain fields. Each nested class pairs a static GetSize,
 * which gives the number of chars to read for that reply, with SetArrayChar, which cuts the reply
 * at fixed offsets through Part and converts each slice with ChngType. String fields take 16
 * chars, integers 4 chars and doubles 8 chars, so every offset is a running sum of those widths.
 * The array handed to SetArrayChar must hold at least GetSize chars. A shorter one makes Part
 * throw and leaves the fields already set before that point changed.
 */
using System;

namespace MICRO_USB2_CLR_DLL
{
    /// <summary>
    /// デバイスから受け取る構造体
    /// The structures the device answers with; SetArrayChar reads one from the reply
    /// </summary>
    public class Usb2Struct
    {
        /// <summary>
        /// 文字列の長さ
        /// Length of each string field
        /// </summary>
        private const int STRING_SIZE = 16;

        /// <summary>
        /// 受信データの一部を切り出す
        /// Cuts nLength chars at nOffset out of a reply
        /// </summary>
        private static char[] Part(char[] cData, int nOffset, int nLength)
        {
            // A fresh array is returned, so the converters never see chars beyond nLength from the
            // rest of the reply.
            char[] cPart = new char[nLength];
            // Array.Copy throws when nOffset + nLength passes the end of cData, so a short reply
            // raises an exception instead of giving zero-filled fields.
            Array.Copy(cData, nOffset, cPart, 0, nLength);
            return cPart;
        }

        /// <summary>
        /// モジュール情報: vender, product, serial, firmware from the device; driver and library set by the library
        /// </summary>
        public class ModuleInformation
        {
            public string vender = "";
            public string product = "";
            public string serial = "";
            public string firmware = "";
            public string driver = "";
            public string library = "";

            /// <summary>
            /// 4 device strings, then the 64 chars of driver and library
            /// </summary>
            public static int GetSize()
            {
                // 16 * 4 + 64 = 128 chars: vender at 0, product at 16, serial at 32, firmware at
                // 48, driver at 64 and library at 96.
                return STRING_SIZE * 4 + 64;
            }

            public void SetArrayChar(char[] cData)
            {
                vender = ChngType.AryCharToString(Part(cData, 0, STRING_SIZE), STRING_SIZE);
                product = ChngType.AryCharToString(Part(cData, STRING_SIZE, STRING_SIZE), STRING_SIZE);
                serial = ChngType.AryCharToString(Part(cData, STRING_SIZE * 2, STRING_SIZE), STRING_SIZE);
                firmware = ChngType.AryCharToString(Part(cData, STRING_SIZE * 3, STRING_SIZE), STRING_SIZE);
                // Driver and library are 32 chars wide, twice the device strings, so library
                // starts at 64 + 32 = 96 and ends at char 127.
                driver = ChngType.AryCharToString(Part(cData, STRING_SIZE * 4, 32), 32);
                library = ChngType.AryCharToString(Part(cData, STRING_SIZE * 4 + 32, 32), 32);
            }
        }

        /// <summary>
        /// ユニット情報
        /// Unit and sensor
        /// </summary>
        public class SpectroInformation
        {
            public string unit = "";
            public string sensor = "";

            public static int GetSize()
            {
                // 16 * 2 = 32 chars, with unit at 0 and sensor at 16.
                return STRING_SIZE * 2;
            }

            public void SetArrayChar(char[] cData)
            {
                unit = ChngType.AryCharToString(Part(cData, 0, STRING_SIZE), STRING_SIZE);
                sensor = ChngType.AryCharToString(Part(cData, STRING_SIZE, STRING_SIZE), STRING_SIZE);
            }
        }

        /// <summary>
        /// モジュールプロパティ: three 32-bit values
        /// </summary>
        public class ModuleProperty
        {
            public long pixel;
            public long resolution;
            public long capturemode;

            public static int GetSize()
            {
                // 12 = 3 values of 4 chars, read at offsets 0, 4 and 8.
                return 12;
            }

            public void SetArrayChar(char[] cData)
            {
                // Each 4-char slice is converted by AryCharToLong, although the fields are
                // declared long.
                pixel = ChngType.AryCharToLong(Part(cData, 0, 4));
                resolution = ChngType.AryCharToLong(Part(cData, 4, 4));
                capturemode = ChngType.AryCharToLong(Part(cData, 8, 4));
            }
        }

        /// <summary>
        /// 露光プロパティ: six doubles (microseconds)
        /// </summary>
        public class ExposureProperty
        {
            public double lowertime;
            public double uppertime;
            public double timestep;
            public double lowercycle;
            public double uppercycle;
            public double cyclestep;

            public static int GetSize()
            {
                // 48 = 6 doubles of 8 chars, read at offsets 0, 8, 16, 24, 32 and 40 in the field
                // order below.
                return 48;
            }

            public void SetArrayChar(char[] cData)
            {
                lowertime = ChngType.AryCharToDouble(Part(cData, 0, 8));
                uppertime = ChngType.AryCharToDouble(Part(cData, 8, 8));
                timestep = ChngType.AryCharToDouble(Part(cData, 16, 8));
                lowercycle = ChngType.AryCharToDouble(Part(cData, 24, 8));
                uppercycle = ChngType.AryCharToDouble(Part(cData, 32, 8));
                cyclestep = ChngType.AryCharToDouble(Part(cData, 40, 8));
            }
        }

        /// <summary>
        /// AD OFFSETの範囲: two 32-bit values
        /// </summary>
        public class AdOffsetProperty
        {
            public long lower;
            public long upper;

            public static int GetSize()
            {
                // 8 = 2 values of 4 chars, with lower at 0 and upper at 4.
                return 8;
            }

            public void SetArrayChar(char[] cData)
            {
                lower = ChngType.AryCharToLong(Part(cData, 0, 4));
                upper = ChngType.AryCharToLong(Part(cData, 4, 4));
            }
        }

        /// <summary>
        /// 波長プロパティ: two 32-bit values (nm)
        /// </summary>
        public class WaveLengthProperty
        {
            public long lowerwavelength;
            public long upperwavelength;

            public static int GetSize()
            {
                // Same 8-char layout as AdOffsetProperty: lowerwavelength at 0 and upperwavelength
                // at 4.
                return 8;
            }

            public void SetArrayChar(char[] cData)
            {
                lowerwavelength = ChngType.AryCharToLong(Part(cData, 0, 4));
                upperwavelength = ChngType.AryCharToLong(Part(cData, 4, 4));
            }
        }
    }
}
