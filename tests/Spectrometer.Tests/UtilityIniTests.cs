using System.IO;
using System.Text;
using u_ApsSpecEvaluation;
using Xunit;

namespace Spectrometer.Tests
{
    public class UtilityIniTests
    {
        // Utility's ini functions (kernel32 on Windows, stubs/kernel32 here) on a path built the
        // program's way, with a backslash before the file name.
        [Fact]
        public void IniValuesRoundTripThroughUtility()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            string ini = dir + "\\u-ApsSpecEvaluation.ini";
            StringBuilder value = new StringBuilder(255);
            Directory.CreateDirectory(dir);
            try
            {
                Assert.NotEqual(0, Utility.WritePrivateProfileString("Setting", "A0", "1.5", ini));
                Assert.NotEqual(0, Utility.WritePrivateProfileString("UserSetting", "SaveSetting", "Pixel", ini));
                Assert.NotEqual(0, Utility.WritePrivateProfileString("Setting", "A0", "2.25", ini));

                // a written key is replaced in place; section and key ignore case; a missing key gives the default
                Assert.Equal(new[] { "[Setting]", "A0=2.25", "[UserSetting]", "SaveSetting=Pixel" },
                             File.ReadAllLines(Path.Combine(dir, "u-ApsSpecEvaluation.ini")));
                Assert.Equal(4, Utility.GetPrivateProfileString("setting", "a0", "Error", value, 255, ini));
                Assert.Equal("2.25", value.ToString());
                Assert.Equal(5, Utility.GetPrivateProfileString("Setting", "B1", "Error", value, 255, ini));
                Assert.Equal("Error", value.ToString());
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
