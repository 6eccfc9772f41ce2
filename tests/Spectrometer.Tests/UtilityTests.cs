/*
 * Pins the rules of the program's utility helpers, each in its own test. The tests cover the Win32
 * layout of Utility.INPUT for the current process bitness, the refuse-or-clamp rule of
 * CUtility.CheckNumValue, and the ranges reached by CUtility.GetRandomData over many seeds. They
 * also cover how CUtility.ExtractString splits text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using u_ApsSpecEvaluation;
using Xunit;

namespace Spectrometer.Tests
{
    /// <summary>
    /// Rules of the program's utility classes: Utility (Win32 input) and the helpers in CUtility.
    /// </summary>
    public class UtilityTests
    {
        [Fact]
        public void InputHasTheWin32SizeOfThisProcess()
        {
            // type, then the union at pointer alignment: 4 + 24 in 32-bit, 8 + 32 in 64-bit.
            Assert.Equal(IntPtr.Size, (int)Marshal.OffsetOf(typeof(Utility.INPUT), "u"));
            Assert.Equal(IntPtr.Size == 8 ? 40 : 28, Marshal.SizeOf(typeof(Utility.INPUT)));
        }

        [Fact]
        public void CheckNumValue_IntOutsideTheRangeIsRefusedUnlessCorrected()
        {
            int nValue = 15;
            // With correction off, an out-of-range value returns false and stays 15. With
            // correction on, it returns true and is clamped to the upper bound, 10.
            Assert.False(CUtility.CheckNumValue(ref nValue, 0, 10, false));
            Assert.Equal(15, nValue);
            Assert.True(CUtility.CheckNumValue(ref nValue, 0, 10, true));
            Assert.Equal(10, nValue);
        }

        [Fact]
        public void GetRandomData_StaysInItsRangeAndReachesItsTop()
        {
            // A sorted set collects each distinct integer drawn, so it can be compared in order
            // with 0 to 9 at the end.
            SortedSet<int> setSeen = new SortedSet<int>();
            double dblValue = 0;
            // 200 seeds must be enough for the integer draws to hit every value. The final check
            // expects exactly 0 through 9, so the upper bound 10 is never returned.
            for (int nSeed = 0; nSeed < 200; nSeed++)
            {
                int nValue = -1;
                Assert.True(CUtility.GetRandomData(ref nValue, 0, 10, nSeed));
                setSeen.Add(nValue);
                // The double draw is checked inclusively against both ends, 5.5 and 5.9, for every
                // seed.
                Assert.True(CUtility.GetRandomData(ref dblValue, 5.5, 5.9, nSeed));
                Assert.InRange(dblValue, 5.5, 5.9);
            }
            Assert.Equal(Enumerable.Range(0, 10), setSeen);
        }

        [Fact]
        public void ExtractString_TextWithoutTheDelimiterIsOnePiece()
        {
            string[] aryPieces = null;
            // Text with no delimiter still succeeds and yields a single piece, the whole text.
            Assert.True(CUtility.ExtractString(ref aryPieces, "abc", ","));
            Assert.Equal(new[] { "abc" }, aryPieces);
            // The empty piece between two adjacent commas is dropped, so "a,,b" gives two pieces,
            // not three.
            Assert.True(CUtility.ExtractString(ref aryPieces, "a,,b", ","));
            Assert.Equal(new[] { "a", "b" }, aryPieces);
        }
    }
}
