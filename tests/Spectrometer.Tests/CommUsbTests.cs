/*
 * Checks the CommUSB wrapper end to end on the first device, going through the same calls the
 * program uses. xUnit builds a new instance for each test, so every test gets its own
 * Initialize/Open and Close/Uninitialize pair. Device settings outlast that pair, which is why a
 * test that changes them sets them back.
 */
using System;
using System.Reflection;
using MICRO_USB2_CLR_DLL;
using u_ApsSpecEvaluation;
using Xunit;

namespace Spectrometer.Tests
{
    // CommUSB against the simulated spectrometer: each test initializes and opens the first device.
    public class CommUsbTests : IDisposable
    {
        private readonly CommUSB m_usb = new CommUSB();

        public CommUsbTests()
        {
            // Initialize has to run before Open. A non-zero result here fails the test before its
            // body runs.
            Assert.Equal(0, m_usb.CommUSBInitialize());
            Assert.Equal(0, m_usb.Open());
        }

        public void Dispose()
        {
            // Teardown runs in the reverse order of setup: close the device, then release the
            // library.
            Assert.Equal(0, m_usb.Close());
            Assert.Equal(0, m_usb.Uninitialize());
        }

        [Fact]
        public void ReadsTheFirstDevicesInformationButNotTheRestrictedExposureCycle()
        {
            // into the objects MainForm.InitializeDataManager fills
            EEPROMData e = new EEPROMData();
            double cycle = -1;
            string version = null;

            // The ref members of one EEPROMData are filled in place, the same way the program
            // loads them.
            Assert.Equal(0, m_usb.GetModuleInformation(ref e.m_stModuleInfo));
            Assert.Equal(0, m_usb.GetSpectroInformation(ref e.m_stSpecInfo));
            Assert.Equal(0, m_usb.GetModuleProperty(ref e.m_stModuleProperty));
            Assert.Equal(0, m_usb.GetExposureProperty(ref e.m_stExpProperty));
            Assert.Equal(0, m_usb.GetCalibrationCoefficient(0, e.m_arydblCalibValue));
            // The serial string has to match the numeric ID as 8 zero-padded digits, for example
            // 4001 gives "00004001".
            Assert.Equal(m_usb.GetID().ToString("D8"), e.m_stModuleInfo.serial);
            Assert.StartsWith("SIM", e.m_stSpecInfo.unit);
            Assert.Equal(288, e.m_stModuleProperty.pixel);
            Assert.True(e.m_stExpProperty.lowertime < 20000 && 20000 < e.m_stExpProperty.uppertime);
            Assert.NotEqual(0, e.m_arydblCalibValue[0]);

            // no authorization string: refused, value untouched
            Assert.Equal(12, m_usb.GetExposureCycle(ref cycle));
            Assert.Equal(-1, cycle);

            m_usb.GetDllVersion(ref version);
            // The version the library reports has to equal the file version attribute of the
            // assembly that holds MICRO_USB2_CLR.
            Assert.Equal(typeof(MICRO_USB2_CLR).Assembly.GetCustomAttribute<AssemblyFileVersionAttribute>().Version, version);
        }

        [Fact]
        public void SettingsGoToTheDeviceAndBack()
        {
            double time = 0;
            long mode = -1, polarity = 0, output = 0;

            Assert.Equal(0, m_usb.SetExposureTime(30000));
            Assert.Equal(0, m_usb.SetCaptureMode(2));
            Assert.Equal(0, m_usb.SetTriggerPolarity(3));
            Assert.Equal(0, m_usb.SetTriggerOutput(3));
            Assert.Equal(0, m_usb.GetExposureTime(ref time));
            Assert.Equal(0, m_usb.GetCaptureMode(ref mode));
            Assert.Equal(0, m_usb.GetTriggerPolarity(ref polarity));
            Assert.Equal(0, m_usb.GetTriggerOutput(ref output));
            // The elements are compared as boxed objects, so the types must match as well as the
            // values: 30000.0 must be a double and 2L a long. A plain 2 would fail.
            Assert.Equal(new object[] { 30000.0, 2L, 3L, 3L }, new object[] { time, mode, polarity, output });

            // the simulated device keeps its settings for the process: back to its defaults
            m_usb.SetExposureTime(20000);
            m_usb.SetCaptureMode(0);
            m_usb.SetTriggerPolarity(1);
            m_usb.SetTriggerOutput(1);
        }

        [Fact]
        public void CapturesOneFrame()
        {
            ushort[] image = new ushort[288];
            ulong[] time = new ulong[1];
            // The status starts at RUNNING so the poll loop runs at least once.
            long status = (long)UsbErr.STATE_RUNNING;

            Assert.Equal(0, m_usb.CaptureStart());
            // Polls at most 2000 times with 1 ms sleeps and stops as soon as the status leaves
            // RUNNING.
            for (int i = 0; i < 2000 && status == (long)UsbErr.STATE_RUNNING; i++)
            {
                System.Threading.Thread.Sleep(1);
                status = m_usb.GetCaptureStatus();
            }
            Assert.Equal((long)UsbErr.SUCCESS, status);
            Assert.Equal(0, m_usb.GetImageData(ref image, ref time));
            // At least one non-zero pixel shows that a real frame was copied into the buffer.
            Assert.Contains(image, v => v != 0);
            Assert.Equal(0, m_usb.CaptureStop());
        }
    }
}
