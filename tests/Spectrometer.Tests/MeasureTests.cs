/*
 * Drives the whole program through its menus and dialogs and checks the stored data, the
 * calculations and the graph that result. Each test builds a ProgramFixture, which gives the main
 * window (Main), the graph child (Child), the data store (Data), the device link (Comm) and
 * p.Errors, which every test expects to end empty. Prog reads private controls and fields by name
 * through reflection. It also wraps a measurement run: click the menu, wait until the status bar
 * reads stopping, and close the forms that open meanwhile. Device settings a test changes are put
 * back in finally blocks because the device keeps them for the next test.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using u_ApsSpecEvaluation;
using u_ApsSpecEvaluation.Properties;
using Xunit;

namespace Spectrometer.Tests
{
    /// <summary>
    /// Helpers for driving the program's menus and reading its windows.
    /// </summary>
    internal static class Prog
    {
        public static T Get<T>(object obj, string strName)
        {
            // All typed lookups below go through ProgramFixture.GetField.
            return ProgramFixture.GetField<T>(obj, strName);
        }

        /// <summary>A field of a class not visible here (the graph's line data).</summary>
        public static object Get(object obj, string strName)
        {
            // Searches the instance fields of the object's runtime type, public or not; for a
            // missing name GetField returns null and GetValue then throws NullReferenceException.
            return obj.GetType().GetField(strName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(obj);
        }

        public static ToolStripMenuItem Menu(ProgramFixture p, string strName)
        {
            // Main-window menu items are found by their field name.
            return Get<ToolStripMenuItem>(p.Main, strName);
        }

        public static ToolStripStatusLabel State(ProgramFixture p)
        {
            // The status-bar label whose text Run watches to see a measurement end.
            return Get<ToolStripStatusLabel>(p.Main, "toolStripStatuslblState");
        }

        /// <summary>The simulated spectrometer's pixel value (stubs/Usb/SimSpectrometer.cs, AD offset 100).</summary>
        public static ushort Sim(int nPixel, double dblExposure)
        {
            // A broad Gaussian at pixel 150 with 1/e half width 70, plus one at pixel 200 of width
            // 3 and height 0.6. At pixel 150 the narrow term is about exp(-278), so the shape is
            // 1. At pixel 200 it is about 0.600 + 0.6 = 1.200.
            double dblShape = Math.Exp(-Math.Pow((nPixel - 150) / 70.0, 2)) + 0.6 * Math.Exp(-Math.Pow((nPixel - 200) / 3.0, 2));
            // Scaled by 0.4 × exposure over 100, capped at 65535 and truncated by the cast:
            // exposure 20000 gives 8100 at pixel 150, 9703 at 200 and 181 at 0.
            return (ushort)Math.Min(65535, 100 + dblExposure * 0.4 * dblShape);
        }

        public static double Exposure(ProgramFixture p)
        {
            // The exposure held in the program's parameter data, not one read from the device.
            return p.Data.GetParameterData().m_dblExposureTime;
        }

        public static int Count(ProgramFixture p, DataType objType)
        {
            return p.Data.GetImageData().GetDataCount(objType);
        }

        public static List<ushort[]> Spectra(ProgramFixture p, DataType objType)
        {
            ArrayList aryData = new ArrayList();
            ArrayList aryFlag = new ArrayList();
            // Fills the spectra and a flag list; the flags are dropped, and each entry must be a
            // ushort[] or Cast throws.
            p.Data.GetImageData().GetAllData(ref aryData, ref aryFlag, objType);
            return aryData.Cast<ushort[]>().ToList();
        }

        public static List<double> Disp(ProgramFixture p)
        {
            // Starts null, so this relies on GetDispData setting the list through the ref.
            ArrayList aryY = null;
            p.Data.GetImageData().GetDispData(ref aryY);
            return aryY.Cast<double>().ToList();
        }

        public static List<double> Wave(ProgramFixture p)
        {
            ArrayList aryPixel = new ArrayList();
            ArrayList aryWave = new ArrayList();
            // Only the wavelengths are kept; the tests index them by pixel, as aryWave[150] for
            // pixel 150.
            p.Data.GetImageData().GetXaxisData(ref aryPixel, ref aryWave);
            return aryWave.Cast<double>().ToList();
        }

        public static double[][] Scale(ProgramFixture p)
        {
            double[] adblMin = new double[2];
            double[] adblMax = new double[2];
            // Result is {min, max}, each as {x, y}: Scale(p)[0][1] is the lowest Y and
            // Scale(p)[1][0] the highest X.
            Get<CGraph>(p.Child, "cGraph").GetScale(ref adblMin, ref adblMax);
            return new[] { adblMin, adblMax };
        }

        public static double Cursor(ProgramFixture p, string strName)
        {
            // Fields named m_nX... hold vertical (X) cursors and the others horizontal ones; the
            // int in the field is passed on as the cursor to read.
            bool bX = strName.StartsWith("m_nX");
            return Get<CGraph>(p.Child, "cGraph").GetCursorData(Get<int>(p.Child, strName), bX ? CCursor.VecType.Vertical : CCursor.VecType.Horizon);
        }

        /// <summary>
        /// Clicks the menu item that starts a measurement, runs whileRunning, and returns once the
        /// end has been reported (status bar stopped); the forms it opened were closed.
        /// </summary>
        public static List<string> Run(ProgramFixture p, string strMenu, Action whileRunning = null)
        {
            return ProgramFixture.Answering(() =>
            {
                Menu(p, strMenu).PerformClick();
                // The end is detected by the status turning to the stopping text, so right after
                // the click it must differ; otherwise text left from an earlier run would end the
                // wait at once.
                Assert.NotEqual(Resources.STR_STATUSBAR_STOPPING, State(p).Text);
                if (whileRunning != null) { whileRunning(); }
                // Allows up to 20000 ms for the child to leave measuring and the status to read
                // stopping.
                Assert.True(ProgramFixture.PumpUntil(() => !p.Child.IsMeasure() && State(p).Text == Resources.STR_STATUSBAR_STOPPING, 20000));
            }, f => f.Close());
        }
    }

    /// <summary>
    /// Monitor, Measure / Dark / Reference and Stop: from the menus of the main window.
    /// </summary>
    public class MeasureTests
    {
        [Fact]
        public void Monitor_RunsUntilStopped()
        {
            using (ProgramFixture p = new ProgramFixture())
            {
                // Read before the run so the expected frames can be computed with Sim.
                double dblExposure = Prog.Exposure(p);
                List<string> aryShown = Prog.Run(p, "MenuItemMonitor", () =>
                {
                    // past the scan count of 1: a monitor ignores it
                    Assert.True(ProgramFixture.PumpUntil(() => Prog.Count(p, DataType.MONITOR) >= 3, 5000));
                    // While running: measuring state, the monitor mode text and a marquee progress
                    // bar.
                    Assert.True(p.Child.IsMeasure());
                    Assert.Equal(Resources.STR_STATUSBAR_MEASURING + "(" + Resources.STR_MEASUREMODE_MONITOR + ")", Prog.State(p).Text);
                    Assert.Equal(ProgressBarStyle.Marquee, Prog.Get<ToolStripProgressBar>(p.Main, "toolStripMesureProgress").Style);
                    // Stopped through the main window's method; the stop test uses the menu
                    // instead.
                    p.Main.StopMeasure();
                });

                // Every monitor frame matches the model exactly at pixel 200, and none went to
                // MEASURE.
                Assert.All(Prog.Spectra(p, DataType.MONITOR), s => Assert.Equal(Prog.Sim(200, dblExposure), s[200]));
                Assert.Equal(0, Prog.Count(p, DataType.MEASURE));
                Assert.Single(aryShown);
                Assert.Empty(p.Errors);
            }
        }

        [Fact]
        public void Measure_StoresScanCountAveragedSpectraWithProgressInTheStatusBar()
        {
            using (ProgramFixture p = new ProgramFixture())
            {
                // long enough for the captures to outlast the window's work between scans
                double dblExposure = 50000, dblOld = Prog.Exposure(p);
                List<string> aryStates = new List<string>();
                List<double> aryTimes = new List<double>();
                Stopwatch objWatch = Stopwatch.StartNew();
                ToolStripProgressBar objProgress = Prog.Get<ToolStripProgressBar>(p.Main, "toolStripMesureProgress");
                // Set on the device and in the parameter data so the run and the expected values
                // agree; the device value is restored in the finally below.
                p.Comm.SetExposureTime(dblExposure);
                p.Data.GetParameterData().m_dblExposureTime = dblExposure;
                // Three scans, each averaged over two captures.
                p.Data.GetParameterData().m_unScanCount = 3;
                p.Data.GetParameterData().m_unAverageCount = 2;
                // Records each status text with its time. aryTimes[1] and aryTimes[3] belong to
                // the "1scan" and "3scan" texts, so four captures lie between them: at 50000 each,
                // at least 4 × 50000 / 1000 = 200 ms.
                Prog.State(p).TextChanged += (s, e) => { aryStates.Add(Prog.State(p).Text); aryTimes.Add(objWatch.Elapsed.TotalMilliseconds); };

                List<string> aryShown;
                try { aryShown = Prog.Run(p, "MenuItemMeasureData"); }
                finally { p.Comm.SetExposureTime(dblOld); }

                // scans 2 and 3 took 2 captures each
                Assert.True(aryTimes[3] - aryTimes[1] >= 4 * dblExposure / 1000);
                List<ushort[]> arySpectra = Prog.Spectra(p, DataType.MEASURE);
                Assert.Equal(3, arySpectra.Count);
                // Pixels 0, 150 and 200 equal a single capture, since the average of two identical
                // frames is that frame.
                Assert.All(arySpectra, s => Assert.Equal(new[] { Prog.Sim(0, dblExposure), Prog.Sim(150, dblExposure), Prog.Sim(200, dblExposure) }, new[] { s[0], s[150], s[200] }));
                string strMode = Resources.STR_STATUSBAR_MEASURING + "(" + Resources.STR_MEASUREMODE_MEASURE + ")";
                // Five texts in order: 0 to 3 of 3 scans, then stopping.
                Assert.Equal(new[] { 0, 1, 2, 3 }.Select(n => strMode + " " + n + "scan / 3scan").Concat(new[] { Resources.STR_STATUSBAR_STOPPING }), aryStates);
                // The bar ends at 3 of 3 and is hidden afterwards.
                Assert.Equal(new[] { 3, 3 }, new[] { objProgress.Value, objProgress.Maximum });
                Assert.False(objProgress.Visible);
                Assert.Single(aryShown);
                Assert.Contains(Resources.STR_MEASURING_ENDMSG, aryShown[0]);
                // With measure data stored, saving is enabled.
                Assert.True(Prog.Menu(p, "MenuItemTextDataSave").Enabled);
                Assert.Empty(p.Errors);
            }
        }

        [Fact]
        public void DarkAndReference_KeepTheirOwnDataAndSwitchOffTheCalcThatUsesThem()
        {
            using (ProgramFixture p = new ProgramFixture())
            {
                CalcSetting objCalc = p.Data.GetCalcSetting();
                // All three calcs are on first, to see which ones each run switches off.
                objCalc.m_bDarkSub = objCalc.m_bDispRefData = objCalc.m_bRatioRefData = true;
                p.Data.GetParameterData().m_unScanCount = 2;

                // A dark run clears only dark subtraction; the ratio stays on.
                Prog.Run(p, "MenuItemDark");
                Assert.False(objCalc.m_bDarkSub);
                Assert.True(objCalc.m_bRatioRefData);
                Assert.EndsWith(Resources.STR_MEASUREDATA, Prog.Get<TextBox>(p.Child, "edtDarkData").Text);

                Prog.Run(p, "MenuItemReference");
                // A reference run clears both reference display and ratio.
                Assert.False(objCalc.m_bDispRefData || objCalc.m_bRatioRefData);
                Assert.EndsWith(Resources.STR_MEASUREDATA, Prog.Get<TextBox>(p.Child, "edtReferenceData").Text);

                // Each run kept its own 2 scans, and neither filled MEASURE.
                Assert.Equal(new[] { 2, 2, 0 }, new[] { DataType.DARK, DataType.REFERENCE, DataType.MEASURE }.Select(t => Prog.Count(p, t)));
                // no measure data: nothing to save
                Assert.False(Prog.Menu(p, "MenuItemTextDataSave").Enabled);
                Assert.Empty(p.Errors);
            }
        }

        [Fact]
        public void Stop_EndsAMeasureEarlyAndLeavesTheDeviceReady()
        {
            using (ProgramFixture p = new ProgramFixture())
            {
                // 5000 scans keep the measure running until the stop menu ends it.
                p.Data.GetParameterData().m_unScanCount = 5000;
                List<string> aryShown = Prog.Run(p, "MenuItemMeasureData", () =>
                {
                    Assert.True(ProgramFixture.PumpUntil(() => Prog.Count(p, DataType.MEASURE) >= 2, 5000));
                    Prog.Menu(p, "MenuItemMeasureStop").PerformClick();
                });

                // At least the 2 waited for, and far short of 5000.
                Assert.InRange(Prog.Count(p, DataType.MEASURE), 2, 100);
                Assert.Single(aryShown);
                Assert.False(Prog.Menu(p, "MenuItemMeasureStop").Enabled);
                Assert.True(Prog.Menu(p, "MenuItemMeasureData").Enabled);

                // A one-scan measure afterwards holds exactly 1 frame, so the 2 or more from the
                // stopped run were replaced.
                p.Data.GetParameterData().m_unScanCount = 1;
                Prog.Run(p, "MenuItemMeasureData");
                Assert.Equal(1, Prog.Count(p, DataType.MEASURE));
                Assert.Empty(p.Errors);
            }
        }
    }

    /// <summary>
    /// The Parameter dialog, opened from the main window's menu.
    /// </summary>
    public class ParameterDialogTests
    {
        private static List<string> Parameter(ProgramFixture p, Action<ParameterDlg> edit, string strButton)
        {
            // Opens the dialog from the menu, lets edit set its controls, then presses the named
            // button.
            return ProgramFixture.Answering(() => Prog.Menu(p, "MenuItemParameter").PerformClick(), f =>
            {
                edit((ParameterDlg)f);
                ProgramFixture.Press(f, strButton);
            });
        }

        private static void AddAll(ProgramFixture p)
        {
            // One zeroed 288-pixel frame of each type, so the tests can see whether the dialog
            // clears or keeps stored data.
            foreach (DataType t in new[] { DataType.MEASURE, DataType.DARK, DataType.REFERENCE })
            {
                p.Data.GetImageData().AddData(new ushort[288], 0, t);
            }
        }

        [Fact]
        public void Ok_SendsTheSettingsToTheDeviceAndANewExposureClearsStoredData()
        {
            using (ProgramFixture p = new ProgramFixture())
            {
                ParameterData objParam = p.Data.GetParameterData();
                double dblExposure = objParam.m_dblExposureTime;
                // Old device settings, put back in the finally because the device keeps them for
                // later tests.
                long lMode = objParam.m_lCaputureMode, lPolarity = objParam.m_lTriggerPolarity, lOutput = objParam.m_lTriggerOutput;
                AddAll(p);
                p.Main.ChangeEnableMenu(4);
                try
                {
                    Parameter(p, d =>
                    {
                        // The exposure is raised by 10000 so that it differs from the stored one.
                        Prog.Get<NumericUpDown>(d, "numedtIntegTime").Value = (decimal)(dblExposure + 10000);
                        Prog.Get<NumericUpDown>(d, "numedtScanCount").Value = 4;
                        Prog.Get<NumericUpDown>(d, "numedtAverageCount").Value = 3;
                        // Index 1 in each combo reaches the device as 2 for mode and 3 for
                        // polarity and output, as the assert below expects.
                        Prog.Get<ComboBox>(d, "cmbCaptureMode").SelectedIndex = 1;
                        Prog.Get<ComboBox>(d, "cmbTriggerPolarity").SelectedIndex = 1;
                        Prog.Get<ComboBox>(d, "cmbTriggerOutput").SelectedIndex = 1;
                    }, "OK");

                    double dblDevExposure = 0;
                    long lDevMode = -1, lDevPolarity = -1, lDevOutput = -1;
                    p.Comm.GetExposureTime(ref dblDevExposure);
                    p.Comm.GetCaptureMode(ref lDevMode);
                    p.Comm.GetTriggerPolarity(ref lDevPolarity);
                    p.Comm.GetTriggerOutput(ref lDevOutput);
                    Assert.Equal(new[] { dblExposure + 10000, 2, 3, 3 }, new[] { dblDevExposure, lDevMode, lDevPolarity, lDevOutput });
                    objParam = p.Data.GetParameterData();
                    // The exposure cycle is set 2000 above the new exposure; e.g. 20000 becomes
                    // 30000 with a cycle of 32000.
                    Assert.Equal(new double[] { 4, 3, dblExposure + 10000, dblExposure + 12000 },
                                 new double[] { objParam.m_unScanCount, objParam.m_unAverageCount, objParam.m_dblExposureTime, objParam.m_dblExposureCycle });
                    // The new exposure emptied all three data types, and with no measure data
                    // saving is off.
                    Assert.Equal(new[] { 0, 0, 0 }, new[] { DataType.MEASURE, DataType.DARK, DataType.REFERENCE }.Select(t => Prog.Count(p, t)));
                    Assert.False(Prog.Menu(p, "MenuItemTextDataSave").Enabled);
                    Assert.Empty(p.Errors);
                }
                finally
                {
                    p.Comm.SetExposureTime(dblExposure);
                    p.Comm.SetCaptureMode(lMode);
                    p.Comm.SetTriggerPolarity(lPolarity);
                    p.Comm.SetTriggerOutput(lOutput);
                }
            }
        }

        [Fact]
        public void SameExposureKeepsStoredData_CancelChangesNothing()
        {
            using (ProgramFixture p = new ProgramFixture())
            {
                double dblExposure = Prog.Exposure(p), dblDevExposure = 0;
                AddAll(p);

                // Only the scan count changes, so the stored frames stay.
                Parameter(p, d => Prog.Get<NumericUpDown>(d, "numedtScanCount").Value = 7, "OK");
                Assert.Equal(7u, p.Data.GetParameterData().m_unScanCount);
                Assert.Equal(1, Prog.Count(p, DataType.DARK));

                // Cancel after changing exposure and scan count: neither the device, the parameter
                // data nor the stored data change.
                Parameter(p, d =>
                {
                    Prog.Get<NumericUpDown>(d, "numedtIntegTime").Value = (decimal)(dblExposure + 10000);
                    Prog.Get<NumericUpDown>(d, "numedtScanCount").Value = 9;
                }, "Cancel");
                p.Comm.GetExposureTime(ref dblDevExposure);
                Assert.Equal(dblExposure, dblDevExposure);
                Assert.Equal(7u, p.Data.GetParameterData().m_unScanCount);
                Assert.Equal(1, Prog.Count(p, DataType.MEASURE));
            }
        }
    }

    /// <summary>
    /// Calc setting: dark subtraction, reference display, ratio and the Gauss fit.
    /// </summary>
    public class CalcTests
    {
        private static ushort[] Flat(ushort usValue)
        {
            // A 288-pixel frame with one value everywhere.
            return Enumerable.Repeat(usValue, 288).ToArray();
        }

        [Fact]
        public void CalcSettingDialog_ShowsDarkSubtractedRatioToTheReference()
        {
            using (ProgramFixture p = new ProgramFixture())
            {
                // The simulated value at pixel 150; reference and measure both capture it.
                ushort usValue = Prog.Sim(150, Prog.Exposure(p));
                // a dark frame: the AD offset alone
                p.Data.GetImageData().AddData(Flat(100), 0, DataType.DARK);
                // Reference before measure, so each run fills its own type.
                Prog.Run(p, "MenuItemReference");
                Prog.Run(p, "MenuItemMeasureData");

                ProgramFixture.Answering(() => Prog.Menu(p, "MenuItemCalcSetting").PerformClick(), f =>
                {
                    // All three calcs are switched on in the dialog, then confirmed with OK.
                    foreach (string s in new[] { "chkDarkSub", "chkDispRef", "chkRatio" }) { Prog.Get<CheckBox>(f, s).Checked = true; }
                    ProgramFixture.Press(f, "OK");
                });

                CalcSetting objCalc = p.Data.GetCalcSetting();
                Assert.True(objCalc.m_bDarkSub && objCalc.m_bDispRefData && objCalc.m_bRatioRefData);
                // With the ratio on, the Y axis title becomes the ratio text.
                Assert.Equal(Resources.STR_RATIO, p.Data.GetGraphSetting().m_strYAxisTitle);
                // Dark-subtracted measure over the raw reference, times 100: with exposure 20000
                // usValue is 8100, giving 8000 / 8100 × 100 ≈ 98.77.
                Assert.Equal((double)(usValue - 100) / usValue * 100, Prog.Disp(p)[150]);
                // The child's own check box follows the setting made in the dialog.
                Assert.True(Prog.Get<CheckBox>(p.Child, "chkDarkSub").Checked);
                Assert.Empty(p.Errors);
            }
        }

        [Fact]
        public void GaussFit_ReportsFwhmPeakAndCentreOfTheBandBetweenTheXCursors()
        {
            using (ProgramFixture p = new ProgramFixture())
            {
                double dblExposure = Prog.Exposure(p);
                // Subtracting a dark of 100 leaves the band at height 0.4 × exposure.
                p.Data.GetImageData().AddData(Flat(100), 0, DataType.DARK);
                p.Data.GetCalcSetting().m_bDarkSub = true;
                p.Data.GetCalcSetting().m_bDispGaussFitData = true;
                Prog.Run(p, "MenuItemMeasureData");

                // the band: centre pixel 150, 1/e half width 70 pixels, height 0.4 x exposure
                List<double> aryWave = Prog.Wave(p);
                // Half maximum of exp(-(x/70)^2) lies at x = 70·√ln 2 ≈ 58.3 pixels, so the FWHM
                // is the wavelength span from pixel 92 to 208.
                double dblFwhm = aryWave[150 + 58] - aryWave[150 - 58];
                // Tolerances: centre within 2 wavelength units, FWHM within 3 %, peak within 1 %.
                Assert.InRange(double.Parse(Prog.Get<TextBox>(p.Child, "edtPeakCenter").Text), aryWave[150] - 2, aryWave[150] + 2);
                Assert.InRange(double.Parse(Prog.Get<TextBox>(p.Child, "edtFWHM").Text), dblFwhm * 0.97, dblFwhm * 1.03);
                Assert.InRange(double.Parse(Prog.Get<TextBox>(p.Child, "edtPeakVal").Text), dblExposure * 0.4 * 0.99, dblExposure * 0.4 * 1.01);
                // The third line in the graph's line list must be shown once the fit display is
                // on.
                Assert.True((bool)Prog.Get(((IList)Prog.Get(Prog.Get<CGraph>(p.Child, "cGraph"), "m_lstData"))[2], "m_bShow"));
                Assert.Empty(p.Errors);
            }
        }

        [Fact]
        public void CalcData_SubtractsTheDarkAverageFloorsAtOneAndTakesTheRatioOnlyWhenShown()
        {
            using (ProgramFixture p = new ProgramFixture())
            {
                CalcSetting objCalc = p.Data.GetCalcSetting();
                ushort[] ausData = Flat(300);
                ausData[1] = 150;
                double[] adblOut = new double[288];
                // Runs CalcData with the given flag, requires it to succeed, and returns the
                // outputs at pixel 0 (raw 300) and pixel 1 (raw 150).
                Func<bool, double[]> calc = b => { Assert.True(p.Child.CalcData(ref ausData, ref adblOut, b)); return new[] { adblOut[0], adblOut[1] }; };
                // The two darks average (190 + 210) / 2 = 200; the reference is 500.
                p.Data.GetImageData().AddData(Flat(190), 0, DataType.DARK);
                p.Data.GetImageData().AddData(Flat(210), 0, DataType.DARK);
                p.Data.GetImageData().AddData(Flat(500), 0, DataType.REFERENCE);
                objCalc.m_bDarkSub = objCalc.m_bRatioRefData = true;

                // With false the frame passes unchanged, even with dark subtraction and ratio on.
                Assert.Equal(new double[] { 300, 150 }, calc(false));
                // ratio without reference display: dark subtraction only, at or below dark gives 1
                Assert.Equal(new double[] { 100, 1 }, calc(true));
                objCalc.m_bDispRefData = true;
                // Ratio to the reference: (300 - 200) / 500 × 100 = 20, and the floored 1 / 500 ×
                // 100 = 0.2.
                Assert.Equal(new double[] { 20, 0.2 }, calc(true));
                objCalc.m_bDarkSub = false;
                // Without dark subtraction: 300 / 500 × 100 = 60 and 150 / 500 × 100 = 30.
                Assert.Equal(new double[] { 60, 30 }, calc(true));
            }
        }
    }

    /// <summary>
    /// The graph window: zoom and scale menus, graph-info panel, X axis, line options, titles,
    /// cursors.
    /// </summary>
    public class GraphWindowTests
    {
        [Fact]
        public void ScaleMenus_LogAutoZoomDefaultAndGraphInfo()
        {
            using (ProgramFixture p = new ProgramFixture())
            {
                Prog.Run(p, "MenuItemMeasureData");
                List<double> aryWave = Prog.Wave(p);
                List<double> aryY = Prog.Disp(p);
                CGraph objGraph = Prog.Get<CGraph>(p.Child, "cGraph");

                // Log scale sets the setting, the menu check and the graph's own flag, and the Y
                // range becomes 1 to 100000.
                Prog.Menu(p, "MenuItemLog").PerformClick();
                Assert.True(p.Data.GetGraphSetting().m_bLogScale && Prog.Menu(p, "MenuItemLog").Checked && (bool)Prog.Get(objGraph, "m_bLogScale"));
                Assert.Equal(new double[] { 1, 100000 }, new[] { Prog.Scale(p)[0][1], Prog.Scale(p)[1][1] });

                // Auto zoom fits X to the first and last wavelength and Y to the displayed minimum
                // and maximum.
                Prog.Menu(p, "MenuItemAutoZoom").PerformClick();
                Assert.True(p.Data.GetGraphSetting().m_bAutoScale && Prog.Menu(p, "MenuItemAutoZoom").Checked);
                Assert.Equal(new[] { new[] { aryWave[0], aryY.Min() }, new[] { aryWave[287], aryY.Max() } }, Prog.Scale(p));

                // Default turns both off everywhere, toolbar buttons included, and sets Y to 0
                // through 65535.
                Prog.Menu(p, "MenuItemDefaultGraph").PerformClick();
                Assert.False(p.Data.GetGraphSetting().m_bAutoScale || p.Data.GetGraphSetting().m_bLogScale || (bool)Prog.Get(objGraph, "m_bLogScale"));
                Assert.False(Prog.Get<ToolStripButton>(p.Main, "ToolbtnAutoZoom").Checked || Prog.Get<ToolStripButton>(p.Main, "ToolbtnLog").Checked
                             || Prog.Menu(p, "MenuItemAutoZoom").Checked || Prog.Menu(p, "MenuItemLog").Checked);
                Assert.Equal(new[] { new[] { aryWave[0], 0.0 }, new[] { aryWave[287], 65535.0 } }, Prog.Scale(p));
                // X cursor 2 goes to 66 % of the X span; e.g. wavelengths 300 to 900 give 696.
                Assert.Equal(aryWave[0] + (aryWave[287] - aryWave[0]) * 0.66, Prog.Cursor(p, "m_nXCusor2"));

                SplitContainer objSplit = Prog.Get<SplitContainer>(p.Child, "splitContainer1");
                // Each click toggles the side panel: the first collapses it, the second restores
                // it.
                Prog.Menu(p, "MenuItemGraphInfo").PerformClick();
                Assert.True(objSplit.Panel2Collapsed);
                Prog.Menu(p, "MenuItemGraphInfo").PerformClick();
                Assert.False(objSplit.Panel2Collapsed);
                Assert.Empty(p.Errors);
            }
        }

        [Fact]
        public void XAxis_PixelAndWavelengthKeepTheCursorsOnTheirPixelsAndRetitle()
        {
            using (ProgramFixture p = new ProgramFixture())
            {
                Prog.Run(p, "MenuItemMeasureData");
                List<double> aryWave = Prog.Wave(p);
                double dblCursor = Prog.Cursor(p, "m_nXCusor1");
                // Index of the wavelength nearest the cursor, i.e. the cursor's pixel counted from
                // 0.
                int nPixel = aryWave.IndexOf(aryWave.OrderBy(w => Math.Abs(w - dblCursor)).First());

                Prog.Get<RadioButton>(p.Child, "rbtnXPixel").Checked = true;
                GraphSetting objGraphSetting = p.Data.GetGraphSetting();
                Assert.False(objGraphSetting.m_bWaveLengthGraph);
                Assert.Equal(new[] { Resources.STR_PIXEL, Resources.STR_TITLE_PIXEL }, new[] { objGraphSetting.m_strXAxisTitle, objGraphSetting.m_strGraphTitle });
                Assert.Equal(Resources.STR_PIXEL, Prog.Get<TextBox>(p.Child, "edtXaxisTitle").Text);
                // In pixel mode pixels count from 1, so the cursor sits at nPixel + 1 and the X
                // range is 1 to 288.
                Assert.Equal(nPixel + 1.0, Prog.Cursor(p, "m_nXCusor1"));
                Assert.Equal(new[] { 1.0, 288.0 }, new[] { Prog.Scale(p)[0][0], Prog.Scale(p)[1][0] });

                // Ratio is on before switching back, so the ratio wavelength title is chosen.
                p.Data.GetCalcSetting().m_bRatioRefData = true;
                Prog.Get<RadioButton>(p.Child, "rbtnXWavelength").Checked = true;
                Assert.True(objGraphSetting.m_bWaveLengthGraph);
                Assert.Equal(new[] { Resources.STR_WAVELENGTH, Resources.STR_TITLE_WAVELENGTH_RATIO }, new[] { objGraphSetting.m_strXAxisTitle, objGraphSetting.m_strGraphTitle });
                // Back in wavelength mode the cursor lands exactly on its pixel's wavelength.
                Assert.Equal(aryWave[nPixel], Prog.Cursor(p, "m_nXCusor1"));
                Assert.Empty(p.Errors);
            }
        }

        [Fact]
        public void LineOptionsAndTitles_ChangeTheSelectedLineAndTheGraph()
        {
            using (ProgramFixture p = new ProgramFixture())
            {
                GraphSetting objGraphSetting = p.Data.GetGraphSetting();
                // The graph's second line object, taken before the edits to check they reach it
                // too.
                object objRefLine = ((IList)Prog.Get(Prog.Get<CGraph>(p.Child, "cGraph"), "m_lstData"))[1];

                // Selecting entry 1 shows its colour, blue, in the colour box.
                Prog.Get<ComboBox>(p.Child, "cmbDataPlot").SelectedIndex = 1;
                Assert.Equal(Color.Blue, Prog.Get<TextBox>(p.Child, "edtColor").BackColor);
                Prog.Get<ComboBox>(p.Child, "cmbLineWidth").SelectedIndex = 2;
                Prog.Get<ComboBox>(p.Child, "cmbLineStyle").SelectedIndex = 2;

                LineData objLine = objGraphSetting.m_aryLineData[1];
                Assert.Equal(new object[] { 3, DashStyle.Dot }, new object[] { objLine.m_nLineWidth, objLine.m_dashLineStyle });
                Assert.Equal(new object[] { 3, DashStyle.Dot, Color.Blue }, new object[] { Prog.Get(objRefLine, "m_nWidthLine"), Prog.Get(objRefLine, "m_LineDashStyle"), Prog.Get(objRefLine, "m_colLine") });
                Assert.Equal(new object[] { 1, DashStyle.Solid }, new object[] { objGraphSetting.m_aryLineData[0].m_nLineWidth, objGraphSetting.m_aryLineData[0].m_dashLineStyle });

                foreach (string s in new[] { "edtGraphTitle", "edtYaxisTitle" })
                {
                    TextBox edt = Prog.Get<TextBox>(p.Child, s);
                    edt.Text = "Lamp " + s;
                    // OnLeave is protected, so reflection raises Leave as moving focus away would;
                    // the titles are then expected in the settings and in the graph.
                    typeof(Control).GetMethod("OnLeave", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(edt, new object[] { EventArgs.Empty });
                }
                Assert.Equal(new[] { "Lamp edtGraphTitle", "Lamp edtYaxisTitle" }, new[] { objGraphSetting.m_strGraphTitle, objGraphSetting.m_strYAxisTitle });
                CGraph objGraph = Prog.Get<CGraph>(p.Child, "cGraph");
                Assert.Equal("Lamp edtGraphTitle", Prog.Get(objGraph, "m_strTitle"));
                Assert.Equal("Lamp edtYaxisTitle", ((string[])Prog.Get(objGraph, "m_astrUnit"))[1]);
                Assert.Empty(p.Errors);
            }
        }

        [Fact]
        public void Cursors_ShowMaxMinMeanAndDeviationBetweenThem()
        {
            using (ProgramFixture p = new ProgramFixture())
            {
                Prog.Run(p, "MenuItemMeasureData");
                List<double> aryWave = Prog.Wave(p);
                CGraph objGraph = Prog.Get<CGraph>(p.Child, "cGraph");
                // in either order
                objGraph.SetCursorData(Prog.Get<int>(p.Child, "m_nXCusor1"), aryWave[152], CCursor.VecType.Vertical);
                objGraph.SetCursorData(Prog.Get<int>(p.Child, "m_nXCusor2"), aryWave[146], CCursor.VecType.Vertical);
                // The Y cursors are also given high before low, 5000 then 1000.
                objGraph.SetCursorData(Prog.Get<int>(p.Child, "m_nYCusor1"), 5000, CCursor.VecType.Horizon);
                objGraph.SetCursorData(Prog.Get<int>(p.Child, "m_nYCusor2"), 1000, CCursor.VecType.Horizon);
                // Recomputes the values shown for the band between the X cursors.
                p.Child.UpdateCorsorData();

                // Pixels 146 to 152 inclusive: 7 values.
                List<double> aryY = Prog.Disp(p).GetRange(146, 7);
                double dblMean = aryY.Average();
                // Divides by 7, not 6: the population deviation.
                double dblSd = Math.Sqrt(aryY.Sum(y => (y - dblMean) * (y - dblMean)) / 7);
                // Compared as two-decimal text. The smaller X goes to the Cursor1 box, and Y 1000
                // goes to edtXCursor2Y while 5000 goes to edtXCursor1Y.
                Assert.Equal(new[] { aryWave[146], aryWave[152], 1000, 5000, aryY.Max(), aryY.Min(), dblMean, dblSd }.Select(d => d.ToString("F2")),
                             new[] { "edtXCursor1X", "edtXCursor2X", "edtXCursor2Y", "edtXCursor1Y", "edtYAxisMax", "edtYAxisMin", "edtAverage", "edtStandDeviation" }
                                 .Select(s => Prog.Get<TextBox>(p.Child, s).Text));
                // The band is not flat there, so the maximum and minimum checks compare different
                // values.
                Assert.NotEqual(aryY.Max(), aryY.Min());
                Assert.Empty(p.Errors);
            }
        }
    }
}
