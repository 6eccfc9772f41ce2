/*
 * Drives the spectrometer library's public calls against the simulated device and checks each
 * return code and the values that come back. Most tests build an Opened, which initializes the
 * library, takes the first id from the connection list and opens it. Its Dispose stops capture,
 * puts the exposure back to 20000, closes and uninitializes, so each test hands the device to the
 * next in a known state. Calls must follow the order initialize, list, open, then settings or
 * capture. A frame comes from the loop start, poll status, read data, stop, as Capture shows.
 */
using System;
using System.Diagnostics;
using System.Threading;
using MICRO_USB2_CLR_DLL;
using Xunit;

namespace Spectrometer.Tests
{
    /// <summary>
    /// The library's public calls against the simulated spectrometer, joined as the sample does.
    /// </summary>
    public class LibraryTests
    {
        /// <summary>
        /// Initialized library with the first device of the connection list open; closed again on Dispose.
        /// </summary>
        private sealed class Opened : IDisposable
        {
            /// <summary>
            /// Each Opened has its own library object, and a second initialize on that object is
            /// refused with 37 in the out-of-order test.
            /// </summary>
            public readonly MICRO_USB2_CLR Usb = new MICRO_USB2_CLR();
            /// <summary>
            /// Taken from the first list entry; the discovery test expects exactly one device, with
            /// a positive id.
            /// </summary>
            public readonly long Id;

            public Opened()
            {
                // The list fills up to eight ids and reports through ref how many it wrote.
                short[] ids = new short[8];
                ushort count = 0;
                // Each step must answer 0, so a failed setup stops the test here, not later with
                // an unknown or closed id.
                Assert.Equal(0L, Usb.MICRO_USB2_initialize());
                Assert.Equal(0L, Usb.MICRO_USB2_getModuleConnectionList(ids, ref count));
                Id = ids[0];
                Assert.Equal(0L, Usb.MICRO_USB2_open(Id));
            }

            /// <summary>
            /// The raw status code: the tests read 1 as exposure running, 0 as a frame ready and 4
            /// as not capturing.
            /// </summary>
            public long Status()
            {
                return Usb.MICRO_USB2_getCaptureStatus(Id);
            }

            /// <summary>Polls the status while the capture runs (at most 5 s).</summary>
            public long WaitFrame()
            {
                Stopwatch watch = Stopwatch.StartNew();
                long status;
                // Leaves the loop once the status is anything but 1, or after 5000 ms; a capture
                // stuck at 1 is then returned as 1, so a caller asserting 0 fails instead of
                // hanging.
                while ((status = Status()) == 1 && watch.ElapsedMilliseconds < 5000)
                {
                    // Sleeping 5 ms between polls keeps the loop from spinning on the library.
                    Thread.Sleep(5);
                }
                return status;
            }

            public void Dispose()
            {
                // Return codes are ignored so every step runs even when the test already stopped,
                // closed or uninitialized, as after the explicit old.Dispose() call.
                Usb.MICRO_USB2_captureStop(Id);
                // The device keeps settings between sessions and tests change the exposure, so it
                // goes back to 20000, the value the information test expects inside the exposure
                // limits.
                Usb.MICRO_USB2_setExposureTime(Id, 20000);
                Usb.MICRO_USB2_close(Id);
                Usb.MICRO_USB2_uninitialize();
            }
        }

        [Fact]
        public void Discovery_ListsTheConnectedSpectrometer()
        {
            // A bare library object rather than Opened, because this test checks the list alone
            // and must leave nothing open.
            MICRO_USB2_CLR usb = new MICRO_USB2_CLR();
            short[] ids = new short[8];
            ushort count = 0;

            Assert.Equal(0L, usb.MICRO_USB2_initialize());
            Assert.Equal(0L, usb.MICRO_USB2_getModuleConnectionList(ids, ref count));
            Assert.Equal(1, count);
            Assert.True(ids[0] > 0);
            Assert.Equal(0L, usb.MICRO_USB2_uninitialize());
        }

        [Fact]
        public void Calls_OutOfOrderOrWithAnUnknownId_AreRefused()
        {
            MICRO_USB2_CLR fresh = new MICRO_USB2_CLR();
            short[] ids = new short[8];
            ushort count = 0;
            // Never initialized: listing answers 2, and open answers 10 for any id.
            Assert.Equal(2L, fresh.MICRO_USB2_getModuleConnectionList(ids, ref count));   // not initialized
            Assert.Equal(10L, fresh.MICRO_USB2_open(4001));

            using (Opened d = new Opened())
            {
                // Codes inside this block: 37 for a second initialize, 10 for an id not in the
                // list, 38 for opening the open id, 39 for uninitialize while a device is open.
                Assert.Equal(37L, d.Usb.MICRO_USB2_initialize());
                Assert.Equal(10L, d.Usb.MICRO_USB2_open(d.Id + 1));
                Assert.Equal(10L, d.Usb.MICRO_USB2_captureStart(d.Id + 1));
                Assert.Equal(38L, d.Usb.MICRO_USB2_open(d.Id));
                Assert.Equal(39L, d.Usb.MICRO_USB2_uninitialize());                 // still open
            }

            // After uninitialize the old id is unknown, and the device can be used again.
            Opened old = new Opened();
            Usb2Struct.ModuleInformation module = new Usb2Struct.ModuleInformation();
            // After Dispose the old id is refused with 10, a second uninitialize still answers 0,
            // and only the next Opened, which lists again, can open and capture.
            old.Dispose();
            Assert.Equal(10L, old.Usb.MICRO_USB2_getModuleInformation(old.Id, ref module));
            Assert.Equal(0L, old.Usb.MICRO_USB2_uninitialize());
            Assert.Equal(10L, old.Usb.MICRO_USB2_open(old.Id));
            using (Opened d = new Opened())
            {
                Assert.Equal(0L, d.Usb.MICRO_USB2_captureStart(d.Id));
                Assert.Equal(0L, d.WaitFrame());
            }
        }

        [Fact]
        public void OpenAndClose_AreExclusive()
        {
            using (Opened d = new Opened())
            {
                // A second close of the same id is refused with 10; reopening must succeed so
                // Dispose has an open device to close.
                Assert.Equal(0L, d.Usb.MICRO_USB2_close(d.Id));
                Assert.Equal(10L, d.Usb.MICRO_USB2_close(d.Id));
                Assert.Equal(0L, d.Usb.MICRO_USB2_open(d.Id));
            }
        }

        [Fact]
        public void DeviceInformation_IsReadFromTheDevice()
        {
            using (Opened d = new Opened())
            {
                Usb2Struct.ModuleInformation module = new Usb2Struct.ModuleInformation();
                Usb2Struct.SpectroInformation spectro = new Usb2Struct.SpectroInformation();
                Usb2Struct.ModuleProperty property = new Usb2Struct.ModuleProperty();
                Usb2Struct.ExposureProperty exposure = new Usb2Struct.ExposureProperty();
                string vender = "", product = "", serial = "", firmware = "", driver = "", library = "", unit = "", sensor = "";
                long pixel = 0, resolution = 0, mode = -1;
                double lower = 0, upper = 0, step = 0, lowerCycle = 0, upperCycle = 0, cycleStep = 0;

                Assert.Equal(0L, d.Usb.MICRO_USB2_getModuleInformation(d.Id, ref module));
                Assert.Equal(0L, d.Usb.MICRO_USB2_getSpectroInformation(d.Id, ref spectro));
                Assert.Equal(0L, d.Usb.MICRO_USB2_getModuleProperty(d.Id, ref property));
                Assert.Equal(0L, d.Usb.MICRO_USB2_getExposureProperty(d.Id, ref exposure));
                Assert.True(module.serial.Length >= 8 && spectro.unit.Length >= 8);
                Assert.Equal("1.00", module.library);
                // 288 pixels, the length of every frame buffer in these tests.
                Assert.Equal(288, property.pixel);
                // 20000 must lie within the exposure limits because Dispose sets it back after
                // every test.
                Assert.InRange(20000, exposure.lowertime, exposure.uppertime);

                // The ForLabVIEW variants hand back the same fields through separate ref values;
                // the assert below compares them pairwise with the struct versions.
                Assert.Equal(0L, d.Usb.MICRO_USB2_getModuleInformationForLabVIEW(d.Id, ref vender, ref product, ref serial, ref firmware, ref driver, ref library));
                Assert.Equal(0L, d.Usb.MICRO_USB2_getSpectroInformationForLabVIEW(d.Id, ref unit, ref sensor));
                Assert.Equal(0L, d.Usb.MICRO_USB2_getModulePropertyForLabVIEW(d.Id, ref pixel, ref resolution, ref mode));
                Assert.Equal(0L, d.Usb.MICRO_USB2_getExposurePropertyForLabVIEW(d.Id, ref lower, ref upper, ref step, ref lowerCycle, ref upperCycle, ref cycleStep));
                Assert.Equal(new object[] { module.serial, module.firmware, spectro.unit, property.pixel, exposure.uppertime, exposure.uppercycle },
                             new object[] { serial, firmware, unit, pixel, upper, upperCycle });
            }
        }

        [Fact]
        public void CaptureSettings_AreKeptByTheDevice()
        {
            using (Opened d = new Opened())
            {
                long mode = -1, polarity = 0, output = 0;
                double exposure = 0;

                // Non-default values for each setting: mode 2, exposure 30000, polarity 3, output
                // 3, then all are read back.
                Assert.Equal(0L, d.Usb.MICRO_USB2_setCaptureMode(d.Id, 2));
                Assert.Equal(0L, d.Usb.MICRO_USB2_setExposureTime(d.Id, 30000));
                Assert.Equal(0L, d.Usb.MICRO_USB2_setTriggerPolarity(d.Id, 3));
                Assert.Equal(0L, d.Usb.MICRO_USB2_setTriggerOutput(d.Id, 3));
                Assert.Equal(0L, d.Usb.MICRO_USB2_getCaptureMode(d.Id, ref mode));
                Assert.Equal(0L, d.Usb.MICRO_USB2_getExposureTime(d.Id, ref exposure));
                Assert.Equal(0L, d.Usb.MICRO_USB2_getTriggerPolarity(d.Id, ref polarity));
                Assert.Equal(0L, d.Usb.MICRO_USB2_getTriggerOutput(d.Id, ref output));
                Assert.Equal(new object[] { 2L, 30000.0, 3L, 3L }, new object[] { mode, exposure, polarity, output });

                // Dispose only restores the exposure, so mode, polarity and output are put back to
                // 0, 1 and 1 here; the refusal test expects mode 0.
                d.Usb.MICRO_USB2_setCaptureMode(d.Id, 0);
                d.Usb.MICRO_USB2_setTriggerPolarity(d.Id, 1);
                d.Usb.MICRO_USB2_setTriggerOutput(d.Id, 1);
            }
        }

        [Fact]
        public void CaptureSettings_TheLibraryOrDeviceRejects_AreRefused()
        {
            using (Opened d = new Opened())
            {
                Usb2Struct.ExposureProperty limits = new Usb2Struct.ExposureProperty();
                long mode = -1;
                // Limits are read first so the exposure checks can step one past each end.
                d.Usb.MICRO_USB2_getExposureProperty(d.Id, ref limits);

                // Mode 5 is refused by the library and mode 1 by the device, both with 11, and the
                // mode read back stays 0.
                Assert.Equal(11L, d.Usb.MICRO_USB2_setCaptureMode(d.Id, 5));
                Assert.Equal(11L, d.Usb.MICRO_USB2_setCaptureMode(d.Id, 1));           // in range, refused by the device
                Assert.Equal(0L, d.Usb.MICRO_USB2_getCaptureMode(d.Id, ref mode));
                Assert.Equal(0L, mode);
                // Polarity 2 answers 14 and output 0 answers 15, while 3 for both is accepted in
                // the settings test.
                Assert.Equal(14L, d.Usb.MICRO_USB2_setTriggerPolarity(d.Id, 2));
                Assert.Equal(15L, d.Usb.MICRO_USB2_setTriggerOutput(d.Id, 0));
                // One above uppertime answers 30 and one below lowertime answers 31.
                Assert.Equal(30L, d.Usb.MICRO_USB2_setExposureTime(d.Id, limits.uppertime + 1));
                Assert.Equal(31L, d.Usb.MICRO_USB2_setExposureTime(d.Id, limits.lowertime - 1));
            }
        }

        [Fact]
        public void CalibrationCoefficients_AreWrittenAndReadBack()
        {
            using (Opened d = new Opened())
            {
                // Each coefficient set holds six values.
                double[] original = new double[6], changed = new double[6], read = new double[6];

                Assert.Equal(0L, d.Usb.MICRO_USB2_getCalibrationCoefficient(d.Id, 0, original));
                Assert.DoesNotContain(0.0, original);
                Assert.InRange(original[0], 200, 1100);                                   // wavelength (nm) at pixel 0
                for (int i = 0; i < 6; i++)
                {
                    // No coefficient is 0, so scaling by 1.5 changes every one; e.g. 500 becomes
                    // 750.
                    changed[i] = original[i] * 1.5;
                }
                Assert.Equal(0L, d.Usb.MICRO_USB2_setCalibrationCoefficient(d.Id, 0, changed));
                Assert.Equal(0L, d.Usb.MICRO_USB2_getCalibrationCoefficient(d.Id, 0, read));
                // The original set is written back before the equality assert, so a failing
                // compare does not leave the changed set on the device.
                Assert.Equal(0L, d.Usb.MICRO_USB2_setCalibrationCoefficient(d.Id, 0, original));
                Assert.Equal(changed, read);
                // Index 2 and index -1 are both refused with 26, for reading and for writing.
                Assert.Equal(26L, d.Usb.MICRO_USB2_getCalibrationCoefficient(d.Id, 2, read));
                Assert.Equal(26L, d.Usb.MICRO_USB2_setCalibrationCoefficient(d.Id, -1, read));
            }
        }

        [Fact]
        public void Capture_GivesAFrameComputedFromTheExposure()
        {
            using (Opened d = new Opened())
            {
                // Two captures at the same exposure and one at double it; the same exposure must
                // give the same frame.
                ushort[] first = Capture(d, 20000), again = Capture(d, 20000), longer = Capture(d, 40000);

                Assert.Equal(first, again);
                Assert.All(first, value => Assert.True(value > 0));
                // Doubling the exposure must raise the value at pixel 150.
                Assert.True(longer[150] > first[150]);
            }
        }

        /// <summary>
        /// Runs one full capture cycle with every step answering 0: set exposure, start, poll until
        /// ready, read, stop.
        /// </summary>
        private static ushort[] Capture(Opened d, double exposure)
        {
            ushort[] data = new ushort[288];
            ulong[] time = new ulong[1];

            Assert.Equal(0L, d.Usb.MICRO_USB2_setExposureTime(d.Id, exposure));
            Assert.Equal(0L, d.Usb.MICRO_USB2_captureStart(d.Id));
            Assert.Equal(0L, d.WaitFrame());
            Assert.Equal(0L, d.Usb.MICRO_USB2_getImageData(d.Id, ref data, ref time));
            // Stop still answers 0 after the read, which already ended the capture.
            Assert.Equal(0L, d.Usb.MICRO_USB2_captureStop(d.Id));
            Assert.True(time[0] >= exposure);                                             // microseconds since the start
            return data;
        }

        [Fact]
        public void CaptureStatus_FollowsTheFrame_AndBlocksOtherCalls()
        {
            using (Opened d = new Opened())
            {
                ushort[] data = new ushort[288];
                ulong[] time = new ulong[1];

                Assert.Equal(4L, d.Status());                                              // not capturing
                // 200000 keeps the exposure running long enough that the status is still 1 right
                // after the start and the refused calls below fall inside it.
                Assert.Equal(0L, d.Usb.MICRO_USB2_setExposureTime(d.Id, 200000));
                Assert.Equal(0L, d.Usb.MICRO_USB2_captureStart(d.Id));
                Assert.Equal(1L, d.Status());                                              // exposure running
                // While the exposure runs, reading answers 6, and both close and a second start
                // answer 35.
                Assert.Equal(6L, d.Usb.MICRO_USB2_getImageData(d.Id, ref data, ref time));
                Assert.Equal(35L, d.Usb.MICRO_USB2_close(d.Id));
                Assert.Equal(35L, d.Usb.MICRO_USB2_captureStart(d.Id));
                Assert.Equal(0L, d.WaitFrame());
                Assert.Equal(0L, d.Usb.MICRO_USB2_getImageData(d.Id, ref data, ref time));
                Assert.Equal(6L, d.Usb.MICRO_USB2_getImageData(d.Id, ref data, ref time));  // buffer released
                Assert.Equal(4L, d.Status());                                              // the read ended the capture
                // captureStop answers 0 even when nothing is capturing.
                Assert.Equal(0L, d.Usb.MICRO_USB2_captureStop(d.Id));

                // stopped during the exposure, then captured again
                Assert.Equal(0L, d.Usb.MICRO_USB2_captureStart(d.Id));
                // Stopping right after the start ends the exposure at once: the status is 4 and a
                // new start still gives a frame.
                Assert.Equal(0L, d.Usb.MICRO_USB2_captureStop(d.Id));
                Assert.Equal(4L, d.Status());
                Assert.Equal(0L, d.Usb.MICRO_USB2_captureStart(d.Id));
                Assert.Equal(0L, d.WaitFrame());
            }
        }

        [Fact]
        public void RestrictedCalls_WithoutTheAuthorizationString_Answer12()
        {
            using (Opened d = new Opened())
            {
                Usb2Struct.AdOffsetProperty adProperty = new Usb2Struct.AdOffsetProperty();
                Usb2Struct.WaveLengthProperty waveProperty = new Usb2Struct.WaveLengthProperty();
                long a = 0, b = 0;
                double sec = 0;
                string version = "";
                byte[] bytes = new byte[8];
                ushort[] header = new ushort[32], image = new ushort[288];
                ulong[] time = new ulong[1];
                // A wrong authorization string; the full EEPROM read and write get null and an
                // empty string instead.
                string check = "wrong";
                // Each call is wrapped in a lambda that writes through the captured locals, so
                // Assert.All can run them one by one while the device is still open.
                Func<long>[] calls =
                {
                    () => d.Usb.MICRO_USB2_getAdOffsetProperty(d.Id, ref adProperty, check),
                    () => d.Usb.MICRO_USB2_getAdOffsetPropertyForLabVIEW(d.Id, ref a, ref b, check),
                    () => d.Usb.MICRO_USB2_getAdOffset(d.Id, ref a, check),
                    () => d.Usb.MICRO_USB2_setAdOffset(d.Id, 100, check),
                    () => d.Usb.MICRO_USB2_getADMode(d.Id, ref a, check),
                    () => d.Usb.MICRO_USB2_setADMode(d.Id, 0, check),
                    () => d.Usb.MICRO_USB2_getExposureCycle(d.Id, ref sec, check),
                    () => d.Usb.MICRO_USB2_setExposureCycle(d.Id, 22000, check),
                    () => d.Usb.MICRO_USB2_getWaveLengthProperty(d.Id, ref waveProperty, check),
                    () => d.Usb.MICRO_USB2_getWaveLengthPropertyForLabVIEW(d.Id, ref a, ref b, check),
                    () => d.Usb.MICRO_USB2_getImageSize(d.Id, ref a, ref b, check),
                    () => d.Usb.MICRO_USB2_setEventHandle(d.Id, 0, new ManualResetEvent(false), check),
                    () => d.Usb.MICRO_USB2_getImageHeaderData(d.Id, ref header, ref image, ref time, check),
                    () => d.Usb.MICRO_USB2_readEepromUserArea(d.Id, 0, ref bytes, 8, check),
                    () => d.Usb.MICRO_USB2_writeEepromUserArea(d.Id, 0, ref bytes, 8, check),
                    () => d.Usb.MICRO_USB2_readEeprom(d.Id, 0, ref bytes, 8, null),
                    () => d.Usb.MICRO_USB2_writeEeprom(d.Id, 0, ref bytes, 8, ""),
                    () => d.Usb.MICRO_USB2_GetBootVersion(d.Id, ref version, check),
                };

                // Every call answers 12, whatever setting or buffer it names.
                Assert.All(calls, call => Assert.Equal(12L, call()));
            }
        }
    }
}
