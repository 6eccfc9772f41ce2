/*
 * Drives the whole program through MainForm and ChildForm, the way a user would, using
 * ProgramFixture. The fixture starts the program with a device and DataManager, answers every form
 * a call opens, and collects the shown texts. The helpers reach private menu items, fields and
 * handlers by reflection. Tests that touch shared state keep it and put it back in finally blocks.
 * This shared state is the ini file in the user's application data folder, the device's
 * calibration coefficients and temporary files.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using u_ApsSpecEvaluation;
using Xunit;

namespace Spectrometer.Tests
{
    /// <summary>
    /// The program's start, file, view, information, calibration, close and power jobs through MainForm
    /// and ChildForm as the program joins them.
    /// </summary>
    public class ProgramTests
    {
        private static T Field<T>(ProgramFixture p, string strName)
        {
            // This reads a private MainForm field by name, so renaming a designer field breaks the
            // tests at run time and not at build time.
            return ProgramFixture.GetField<T>(p.Main, strName);
        }

        /// <summary>
        /// The measurement has ended and its end notice (posted by the measuring thread, which may
        /// come after IsMeasure turns false) has been shown.
        /// </summary>
        private static bool Ended(ProgramFixture p)
        {
            // Both conditions are needed. IsMeasure alone can turn false before the stop menu item
            // is disabled, and the end notice that comes with it is shown.
            return !p.Child.IsMeasure() && !Field<ToolStripMenuItem>(p, "MenuItemMeasureStop").Enabled;
        }

        /// <summary>Runs a Measure to its end, answering its end message.</summary>
        private static void Measure(ProgramFixture p, uint unScans)
        {
            // With two scans and an average over one, the saved CSV gets the columns Average, 1
            // and 2.
            p.Data.GetParameterData().m_unScanCount = unScans;
            p.Data.GetParameterData().m_unAverageCount = 1;
            Prog.Run(p, "MenuItemMeasureData");
        }

        /// <summary>Closes the main window, answering each form it opens with answer.</summary>
        private static List<string> Close(ProgramFixture p, Action<Form> answer)
        {
            // The predicate is never true, so the pump runs the whole span. This gives the closing
            // handlers time to open their dialogs and message boxes, which Answering then answers.
            // The returned list holds the texts that were shown.
            return ProgramFixture.Answering(() => { p.Main.Close(); ProgramFixture.PumpUntil(() => false, 300); }, answer);
        }

        /// <summary>
        /// Presses a button once the answering timer's tick has returned, so that a message box
        /// the button opens is answered too (Mono does not re-enter a timer's tick).
        /// </summary>
        private static void PressLater(Form objForm, string strText)
        {
            // BeginInvoke queues the press on the form's message loop instead of running it now.
            objForm.BeginInvoke((Action)(() => ProgramFixture.Press(objForm, strText)));
        }

        /// <summary>File > Read of strFile into the data type of the ReadSettingDlg button strButton.</summary>
        private static void Read(ProgramFixture p, string strFile, string strButton)
        {
            // ReadSettingDlg gets the chosen data-type radio button and OK. Any other form is
            // taken to be the open-file dialog.
            ProgramFixture.Answering(() => Field<ToolStripMenuItem>(p, "MenuItemMeasDataFileRead").PerformClick(), f =>
            {
                if (f is ReadSettingDlg)
                {
                    ProgramFixture.GetField<RadioButton>(f, strButton).Checked = true;
                    ProgramFixture.Press(f, "OK");
                    return;
                }
                ProgramFixture.AnswerFileDialog(f, strFile, "Open");
            });
        }

        /// <summary>The calling thread's execution state as the kernel32 stand-in keeps it.</summary>
        private static uint PowerState()
        {
            // The state can only be read by setting it, because the call returns the previous
            // state. So the test sets Continuous, takes the previous value and sets that value
            // back, leaving the thread as it was.
            MethodInfo objSet = typeof(Utility).GetMethod("SetThreadExecutionState", BindingFlags.Static | BindingFlags.NonPublic);
            object objPrev = objSet.Invoke(null, new object[] { Utility.ExecutionState.Continuous });
            objSet.Invoke(null, new object[] { objPrev });
            return (uint)(Utility.ExecutionState)objPrev;
        }

        private static void PowerModeChanged(MainForm objMain, PowerModes eMode)
        {
            // The handler is called directly with a null sender, so no real power event is needed.
            typeof(MainForm).GetMethod("SystemEvents_PowerModeChanged", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(objMain, new object[] { null, new PowerModeChangedEventArgs(eMode) });
        }

        /// <summary>The program's ini file (it names it with a backslash, which the kernel32 stand-in maps).</summary>
        private static string IniFile()
        {
            return Path.Combine(Application.UserAppDataPath, "u-ApsSpecEvaluation.ini");
        }

        /// <summary>Puts back the ini file's text as it was before a test (null: none).</summary>
        private static void RestoreIni(string strKept)
        {
            // Deleting the file when none existed before keeps the test from leaving an ini file
            // behind.
            if (strKept == null) { File.Delete(IniFile()); }
            else { File.WriteAllText(IniFile(), strKept); }
        }

        [Fact]
        public void Start_OpensTheDeviceAndStopsAtTheRefusedExposureCycle()
        {
            using (ProgramFixture p = new ProgramFixture())
            {
                // The fixture saw the start close the device again (else its open answers 38)
                // and open no graph window.
                Assert.Same(p.Main, p.Child.MdiParent);
                Assert.True(p.Child.Visible && p.Main.Visible);
                double dblCycle = 0;
                // The exposure-cycle query still fails with the same non-zero code.
                Assert.Equal(12, p.Comm.GetExposureCycle(ref dblCycle));

                DataManager objData = new DataManager();
                // A fresh DataManager stays empty because initialization fails and returns false.
                Assert.False(p.Main.InitializeDataManager(ref objData, true));
                Assert.Null(objData.GetEEPROMData());
                Assert.Null(objData.GetParameterData());
            }
        }

        [Fact]
        public void SavedCsvAndParameterFile_GiveTheMeasurementBack()
        {
            // A GUID-named temporary file keeps parallel or repeated runs apart. The parameter
            // file shares its stem with a .txt extension.
            string strCsv = Path.Combine(Path.GetTempPath(), "ProgramTests_" + Guid.NewGuid().ToString("N") + ".csv");
            string strTxt = Path.ChangeExtension(strCsv, ".txt");
            using (ProgramFixture p = new ProgramFixture())
            {
                try
                {
                    Measure(p, 2);
                    ushort[] arySaved = p.Data.GetImageData().GetAverageData(DataType.MEASURE);
                    // The simulated frame at 20000 us: offset 100 + 0.4 * exposure at the band's top.
                    Assert.Equal(8100, arySaved[150]);

                    // Pixel numbers start at 1; the band's top is the 151st pixel.
                    Assert.True(p.Main.SaveMeasureData(strCsv, p.Data, DataType.MEASURE, false));
                    // Index 0 is the header, so index 151 is the row for pixel 151.
                    Assert.Equal("Pixel,Average,1,2", File.ReadAllLines(strCsv)[0]);
                    Assert.Equal("151,8100.0,8100,8100", File.ReadAllLines(strCsv)[151]);

                    Assert.True(p.Main.SaveMeasureData(strCsv, p.Data, DataType.MEASURE, true));
                    string[] aryLines = File.ReadAllLines(strCsv);
                    ArrayList aryPixel = new ArrayList(), aryWave = new ArrayList();
                    p.Data.GetImageData().GetXaxisData(ref aryPixel, ref aryWave);
                    // The file has one header line plus one line per pixel, 288 in all.
                    Assert.Equal(289, aryLines.Length);
                    Assert.Equal("Wavelength[nm],Average,1,2", aryLines[0]);
                    // With the wavelength axis, the first column is the wavelength to three
                    // decimals, taken from the same axis data the program uses.
                    Assert.Equal(string.Format("{0:F3},8100.0,8100,8100", (double)aryWave[150]), aryLines[151]);

                    ushort[] aryRead = new ushort[288];
                    DateTime dtDate = new DateTime();
                    // Reading the file back fills 288 values that must equal the saved averages.
                    Assert.True(p.Main.ReadFileData(strCsv, ref aryRead, 288, ref dtDate));
                    Assert.Equal(arySaved, aryRead);
                    // A file read can be saved over again.
                    Assert.True(p.Main.SaveMeasureData(strCsv, p.Data, DataType.MEASURE, true));

                    Assert.True(p.Main.SaveParameter(strTxt, p.Data));
                    string strParam = File.ReadAllText(strTxt);
                    // Lines in the parameter file end in CRLF, so each check includes "\r\n".
                    Assert.Contains("Integration = 20000 usec\r\n", strParam);
                    Assert.Contains("CaptureMode = SPECIFIED NUMBER\r\n", strParam);
                    Assert.Contains("A0 = 3.400000000E+002\r\n", strParam);
                    Assert.Contains("TriggerPolarity = FALLING\r\n", strParam);
                    Assert.Contains("TriggerOutput = " + u_ApsSpecEvaluation.Properties.Resources.STR_TRIGGEROUTPUT_OFF + "\r\n", strParam);

                    // File > Save reports a file it could not write (the serial number is cut to 8
                    // characters, so a shorter one fails the parameter file).
                    p.Data.GetEEPROMData().m_stModuleInfo.serial = "1234";
                    // The save dialog asks for the parameter file too. Message boxes are closed,
                    // and the file dialog gets the new CSV name.
                    List<string> aryShown = ProgramFixture.Answering(Field<ToolStripMenuItem>(p, "MenuItemTextDataSave").PerformClick, f =>
                    {
                        if (f is SaveSettingDlg) { ProgramFixture.GetField<CheckBox>(f, "chkParameter").Checked = true; ProgramFixture.Press(f, "OK"); }
                        else if (f.GetType().Name == "MessageBoxForm") { f.Close(); }
                        else { ProgramFixture.AnswerFileDialog(f, strCsv + "2.csv", "Save"); }
                    });
                    // The CSV is still written. Only the last message shown reports the write
                    // error.
                    Assert.True(File.Exists(strCsv + "2.csv"));
                    Assert.Contains(u_ApsSpecEvaluation.Properties.Resources.STR_FILE_WRITE_ERROR, aryShown[aryShown.Count - 1]);
                }
                finally
                {
                    // File.Delete raises no error for a missing file, so the cleanup runs whether
                    // or not each file was made.
                    File.Delete(strCsv);
                    File.Delete(strTxt);
                    File.Delete(strCsv + "2.csv");
                }
            }
        }

        [Fact]
        public void Read_RefusesShortOrMalformedFilesAndShowsTheReadSpectrum()
        {
            string strCsv = Path.Combine(Path.GetTempPath(), "ProgramTests_" + Guid.NewGuid().ToString("N"));
            // The texts are: a single data row; a second row with two fields; a non-numeric
            // average; and a valid file with an extra line beyond the two rows asked for.
            string[] aryTexts = { "h\n1,2,3\n", "h\n1,2,3\n1,2\n", "h\n1,2,3\n1,x,3\n", "h\n400.5,1234.9,1230,1239\n401.0,7.0,7\nextra\n" };
            using (ProgramFixture p = new ProgramFixture())
            {
                try
                {
                    ushort[] aryData = new ushort[2];
                    DateTime dtDate = new DateTime();
                    // A file that does not exist is refused.
                    Assert.False(p.Main.ReadFileData(strCsv + "x.csv", ref aryData, 2, ref dtDate));
                    for (int i = 0; i < aryTexts.Length; i++)
                    {
                        File.WriteAllText(strCsv + i + ".csv", aryTexts[i]);
                        // Only the last text passes. It gives 1234 from 1234.9 and 7 from 7.0, and
                        // the extra line is ignored.
                        Assert.Equal(i == 3, p.Main.ReadFileData(strCsv + i + ".csv", ref aryData, 2, ref dtDate));
                    }
                    Assert.Equal(new ushort[] { 1234, 7 }, aryData);

                    // File > Read on a fresh start shows the file's spectrum as the chosen type;
                    // Save follows the stored Measure data, which a later Dark read keeps.
                    for (int n = 1; n <= 2; n++)
                    {
                        string[] aryRows = new string[289];
                        aryRows[0] = "Pixel,Average,1";
                        // Pixel i holds n * 1000 + i, so pixel 151 reads 1151 on the first pass
                        // and 2151 on the second.
                        for (int i = 1; i <= 288; i++) { aryRows[i] = i + "," + (n * 1000 + i) + ".0," + (n * 1000 + i); }
                        File.WriteAllLines(strCsv + "m.csv", aryRows);
                        Read(p, strCsv + "m.csv", n == 1 ? "rdoMeasure" : "rdoDark");
                        Assert.Equal(n == 1 ? DataType.MEASURE : DataType.DARK, p.Data.GetDataType());
                        // Disp returns the displayed spectrum, where index 150 is pixel 151.
                        Assert.Equal(n * 1000 + 151.0, Prog.Disp(p)[150]);
                        Assert.True(Field<ToolStripMenuItem>(p, "MenuItemTextDataSave").Enabled);
                    }
                }
                finally
                {
                    for (int i = 0; i < aryTexts.Length; i++) { File.Delete(strCsv + i + ".csv"); }
                    File.Delete(strCsv + "m.csv");
                }
            }
        }

        [Fact]
        public void ViewMenu_TurnsTheStatusBarAndEachToolbarOffAndOn()
        {
            using (ProgramFixture p = new ProgramFixture())
            {
                // Each pair is a View menu item and the control it hides or shows.
                string[,] aryPairs = {
                    { "MenuItemDispStatusBar", "statusMeasure" }, { "MenuItemDispMainToolBar", "toolStripMain" },
                    { "MenuItemDispMasuerToolBar", "toolStripMeasure" }, { "MenuItemDispFuncToolBar", "toolStripFunction" },
                    { "MenuItemDispGraphToolBar", "toolStripGraph" } };
                for (int i = 0; i < aryPairs.GetLength(0); i++)
                {
                    ToolStripMenuItem objItem = Field<ToolStripMenuItem>(p, aryPairs[i, 0]);
                    Control objBar = Field<Control>(p, aryPairs[i, 1]);
                    // Every bar starts shown, so the first click hides it and the second shows it
                    // again.
                    foreach (bool bShown in new[] { false, true })
                    {
                        objItem.PerformClick();
                        Assert.Equal(bShown, objBar.Visible);
                        Assert.Equal(bShown, objItem.Checked);
                    }
                }
            }
        }

        [Fact]
        public void SystemInfo_AppliesThePowerSavingSettingOnOkOnly()
        {
            // ES_AWAKE is the continuous flag plus two further bits; ES_CONTINUOUS is that flag
            // alone.
            const uint ES_AWAKE = 0x80000003u;
            const uint ES_CONTINUOUS = 0x80000000u;
            using (ProgramFixture p = new ProgramFixture())
            {
                ToolStripMenuItem objItem = Field<ToolStripMenuItem>(p, "MenuItemSystemInfo");
                // Choose opens the dialog, sets the power-saving check box and presses the given
                // button.
                Action<bool, string> Choose = (bPrevent, strButton) => ProgramFixture.Answering(objItem.PerformClick, f =>
                {
                    ((CheckBox)f.Controls.Find("chkDisablePowerSave", true)[0]).Checked = bPrevent;
                    ProgramFixture.Press(f, strButton);
                });

                // The start prevents power saving whatever the setting.
                Assert.Equal(ES_AWAKE, PowerState());
                Choose(false, "Cancel");
                Assert.Equal(ES_AWAKE, PowerState());
                // Cancel applies nothing: the state and the stored setting stay as they were at
                // start.
                Assert.True(Field<CommonData>(p, "m_pCommonData").m_bDisablePowerSave);

                Choose(false, "OK");
                // OK with the box cleared lets the system save power, leaving only the continuous
                // flag.
                Assert.Equal(ES_CONTINUOUS, PowerState());
                Assert.False(Field<CommonData>(p, "m_pCommonData").m_bDisablePowerSave);

                Choose(true, "OK");
                Assert.Equal(ES_AWAKE, PowerState());
            }
        }

        [Fact]
        public void VersionInfo_ShowsTheProgramAndLibraryFileVersions()
        {
            using (ProgramFixture p = new ProgramFixture())
            {
                // Every shown form is closed, and the version box should be the only one.
                List<string> aryShown = ProgramFixture.Answering(Field<ToolStripMenuItem>(p, "MenuItemVersionInfo").PerformClick, f => f.Close());

                Assert.Single(aryShown);
                Assert.Contains("Program version: " + FileVersionInfo.GetVersionInfo(typeof(MainForm).Assembly.Location).FileVersion, aryShown[0]);
                Assert.Contains("Library version: " + FileVersionInfo.GetVersionInfo(typeof(MICRO_USB2_CLR_DLL.MICRO_USB2_CLR).Assembly.Location).FileVersion, aryShown[0]);
            }
        }

        [Fact]
        public void ClosingTheGraphWindow_CancelKeepsItOpen_DeviceChoiceWritesTheProgramsCoefficients()
        {
            using (ProgramFixture p = new ProgramFixture())
            {
                // The device's own coefficients are kept so the finally block can write them back.
                double[] aryDevice = (double[])p.Data.GetEEPROMData().m_arydblCalibValue.Clone();
                double[] aryProgram = { 341.0, 1.6, -3.0e-4, 1.0e-7, -2.0e-11, 3.0e-15 };
                double[] aryRead = new double[6];
                p.Data.SetAPLCalibValue(aryProgram);
                try
                {
                    // Pressing Cancel in the closing dialog leaves the window open and visible.
                    ProgramFixture.Answering(p.Child.Close, f => ProgramFixture.Press(f, "Cancel"));
                    Assert.True(p.Child.IsOpen() && p.Child.Visible);

                    List<string> aryShown = ProgramFixture.Answering(p.Child.Close, f =>
                    {
                        // The device choice writes the program's coefficients to the device. OK is
                        // pressed later so the success message box that follows is answered too.
                        if (f is CalibCoeffEndDlg) { ((RadioButton)f.Controls.Find("rdoDevice", true)[0]).Checked = true; PressLater(f, "OK"); }
                        else { f.Close(); }
                    });
                    Assert.False(p.Child.IsOpen());
                    Assert.True(ProgramFixture.PumpUntil(() => p.Main.IsDisposed, 3000));
                    // The first text is the closing dialog's own, and the success message comes
                    // second.
                    Assert.Contains(u_ApsSpecEvaluation.Properties.Resources.STR_CALIB_COEFF_EEPROMWRITE_SUCCESS, aryShown[1]);
                }
                finally
                {
                    // Closing the graph window closes the program and with it the device.
                    p.Comm.CommUSBInitialize();
                    // The device has to be opened again, both to read what was written and to
                    // restore the kept coefficients.
                    p.Comm.Open();
                    p.Comm.GetCalibrationCoefficient(0, aryRead);
                    p.Comm.SetCalibrationCoefficient(0, aryDevice);
                }
                // This checks the values read in the finally block: they must be the program's
                // coefficients that the close wrote.
                Assert.Equal(aryProgram, aryRead);
            }
        }

        [Fact]
        public void Close_IsRefusedWhileMeasuring_ThenWritesTheIniAndClosesDeviceAndLibrary()
        {
            // The ini text is kept, or null if there is no file, so RestoreIni can put it back
            // afterwards.
            string strKept = File.Exists(IniFile()) ? File.ReadAllText(IniFile()) : null;
            using (ProgramFixture p = new ProgramFixture())
            {
                try
                {
                    // A monitor measurement runs until it is stopped, so the close below meets a
                    // measurement in progress.
                    ProgramFixture.Answering(() => p.Main.StartMeasure(DataType.MONITOR), f => f.Close());
                    List<string> aryShown = Close(p, f => f.Close());
                    Assert.Contains(u_ApsSpecEvaluation.Properties.Resources.STR_MEASURING_ERRMSG, aryShown[0]);
                    // The refused close leaves the measurement running and the main window shown.
                    Assert.True(p.Child.IsMeasure() && p.Main.Visible);

                    ProgramFixture.Answering(() =>
                    {
                        p.Main.StopMeasure();
                        Assert.True(ProgramFixture.PumpUntil(() => Ended(p), 5000));
                    }, f => f.Close());
                    CommonData objCommon = Field<CommonData>(p, "m_pCommonData");
                    objCommon.m_bSaveWaveLength = false;
                    // The ini file is deleted so that the file read afterwards can only be the one
                    // written by the close.
                    File.Delete(IniFile());
                    // OK is pressed later so that any message box opened by the OK is answered
                    // too.
                    Close(p, f => PressLater(f, "OK"));
                    Assert.True(p.Main.IsDisposed);
                    // p.Errors must be empty, so the close raised none.
                    Assert.Empty(p.Errors);

                    // The ini file keeps the pixel axis.
                    objCommon.m_bSaveWaveLength = true;
                    // The field is set to true first, so reading false proves the close wrote the
                    // pixel setting.
                    p.Main.ReadIniFile();
                    Assert.False(objCommon.m_bSaveWaveLength);
                    // Library uninitialized (else 37) and device closed (else 38).
                    Assert.Equal(0, p.Comm.CommUSBInitialize());
                    Assert.Equal(0, p.Comm.Open());
                }
                finally
                {
                    RestoreIni(strKept);
                }
            }
        }

        [Fact]
        public void ReadIniFile_OnlyPixelInAnyCaseChoosesThePixelAxis()
        {
            string strKept = File.Exists(IniFile()) ? File.ReadAllText(IniFile()) : null;
            using (ProgramFixture p = new ProgramFixture())
            {
                try
                {
                    CommonData objCommon = Field<CommonData>(p, "m_pCommonData");
                    // The values are a mixed-case "pIXEL", a near miss, and no key at all (null).
                    foreach (string strValue in new[] { "pIXEL", "Pixels", null })
                    {
                        File.Delete(IniFile());
                        // The key is written only when there is a value; null leaves the fresh
                        // file without it.
                        if (strValue != null) { Utility.WritePrivateProfileString("UserSetting", "SaveSetting", strValue, IniFile()); }
                        // The field is preset so that the read must change it wherever the
                        // expected result differs, as it does for "pIXEL" and for the missing key.
                        objCommon.m_bSaveWaveLength = strValue != null;
                        p.Main.ReadIniFile();
                        Assert.Equal(strValue != "pIXEL", objCommon.m_bSaveWaveLength);
                    }
                }
                finally
                {
                    RestoreIni(strKept);
                }
            }
        }

        [Fact]
        public void PowerEvents_SuspendStopsTheMeasurement_ResumeClosesWithAMessage()
        {
            using (ProgramFixture p = new ProgramFixture())
            {
                ProgramFixture.Answering(() =>
                {
                    p.Main.StartMeasure(DataType.MONITOR);
                    Assert.True(p.Child.IsMeasure());
                    // A status change leaves the measurement running; only Suspend stops it.
                    PowerModeChanged(p.Main, PowerModes.StatusChange);
                    Assert.True(p.Child.IsMeasure());
                    PowerModeChanged(p.Main, PowerModes.Suspend);
                    Assert.True(ProgramFixture.PumpUntil(() => Ended(p), 5000));
                }, f => f.Close());

                List<string> aryShown = ProgramFixture.Answering(() => PowerModeChanged(p.Main, PowerModes.Resume), f =>
                {
                    // OK is pressed later in the calibration dialog so that the message boxes that
                    // follow are answered.
                    if (f is CalibCoeffEndDlg) { PressLater(f, "OK"); } else { f.Close(); }
                });
                // The first shown text carries the sleep message, and after it the program closes.
                Assert.Contains(u_ApsSpecEvaluation.Properties.Resources.STR_MSG_SLEEP, aryShown[0]);
                Assert.True(p.Main.IsDisposed);
            }
        }
    }
}
