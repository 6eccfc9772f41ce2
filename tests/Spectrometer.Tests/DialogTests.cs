/*
 * Drives the program's dialogs without a modal loop. Shown makes each form visible, Set changes a
 * control only where a user could, and ClickOK presses OK through ProgramFixture.Answering so that
 * any window the click opens gets handled. The results are read back through the getters and
 * fields the callers use. Because Set skips disabled controls, each test can try to tick
 * everything and then check which choices the dialog let through.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using u_ApsSpecEvaluation;
using Xunit;

namespace Spectrometer.Tests
{
    /// <summary>
    /// The program's dialogs driven as a user would (shown without a modal loop, controls set, OK
    /// clicked), checked by what their callers read back.
    /// </summary>
    public class DialogTests
    {
        private static Control Find(Form dlg, string strName)
        {
            // The true argument searches nested containers too. Indexing [0] throws when no
            // control has that name, so a renamed control fails at lookup.
            return dlg.Controls.Find(strName, true)[0];
        }

        /// <summary>A user can change only an enabled box or option.</summary>
        private static void Set(Form dlg, string strName, bool bChecked)
        {
            Control ctl = Find(dlg, strName);
            // A disabled control is left as it is, the same as a click on it would.
            if (!ctl.Enabled) { return; }
            // Any control that is not a CheckBox is cast to RadioButton, so passing another kind
            // of control throws InvalidCastException.
            if (ctl is CheckBox) { ((CheckBox)ctl).Checked = bChecked; }
            else { ((RadioButton)ctl).Checked = bChecked; }
        }

        /// <summary>Clicks OK; a message box it opens is closed.</summary>
        private static void ClickOK(Form dlg)
        {
            ProgramFixture.Answering(((Button)Find(dlg, "btnOK")).PerformClick, f => f.Close());
        }

        private static T Shown<T>(T dlg) where T : Form
        {
            // Show returns at once, unlike ShowDialog, so the test keeps control. The form being
            // visible also matters, because Button.PerformClick raises Click only on a control
            // that can be selected.
            dlg.Show();
            return dlg;
        }

        [Fact]
        public void ReadSettingDlg_ReturnsTheChosenDataType()
        {
            ReadSettingDlg dlg = Shown(new ReadSettingDlg());
            Set(dlg, "rdoReference", true);
            ClickOK(dlg);

            Assert.Equal(DialogResult.OK, dlg.DialogResult);
            Assert.Equal(DataType.REFERENCE, dlg.GetDataType());
        }

        [Fact]
        public void SaveSettingDlg_OffersOnlyDataThatExists()
        {
            // No dark data and no wavelength axis: ticking everything cannot save dark data or
            // choose the wavelength axis.
            SaveSettingDlg dlg = Shown(new SaveSettingDlg());
            dlg.Initialize(false, true, true, false);
            // The list includes options that should be unavailable. The false asserts below show
            // that the dark and wavelength ticks had no effect.
            foreach (string strName in new[] { "chkParameter", "chkMeasure", "chkDark", "chkReference", "rdoWaveLength" })
            {
                Set(dlg, strName, true);
            }
            ClickOK(dlg);
            Assert.True(dlg.m_bSaveMesureParam && dlg.m_bSaveMesureData && dlg.m_bSaveRefData);
            Assert.False(dlg.m_bSaveDarkData);
            Assert.False(dlg.m_bXAxisWaveLength);

            // Where it can be shown, the last axis choice is kept; existing data is offered ticked.
            dlg = Shown(new SaveSettingDlg());
            dlg.Initialize(true, false, true, true);
            ClickOK(dlg);
            Assert.True(dlg.m_bXAxisWaveLength && dlg.m_bSaveDarkData);
            Assert.False(dlg.m_bSaveRefData);
        }

        [Fact]
        public void CalcSettingDlg_ReturnsTheTickedFlags()
        {
            CalcSetting objSetting = new CalcSetting { m_bRatioRefData = true };
            CalcSettingDlg dlg = Shown(new CalcSettingDlg());
            dlg.Initialize(objSetting);
            // The control state is set after Initialize and before the ticking, so the ticks meet
            // the enabled state the dialog chose.
            dlg.SetControlState(true, false, true);
            foreach (string strName in new[] { "chkDarkSub", "chkDispRef", "chkRatio", "chkGaussFit" })
            {
                Set(dlg, strName, true);
            }
            ClickOK(dlg);

            // Without reference data, reference display and ratio are off.
            CalcSetting objResult = dlg.GetCalcSetting();
            Assert.True(objResult.m_bDarkSub && objResult.m_bDispGaussFitData);
            // The ratio flag was true in the input CalcSetting, yet it comes back false.
            Assert.False(objResult.m_bDispRefData || objResult.m_bRatioRefData);
        }

        [Fact]
        public void SystemDlg_ReturnsAnEditedCopy()
        {
            // Only the delimiter is set. The m_bDisablePowerSave default has to be true for the
            // last assert to hold.
            CommonData objData = new CommonData { m_strDelimiter = "\t" };
            SystemDlg dlg = Shown(new SystemDlg(objData));
            Set(dlg, "chkDisablePowerSave", false);
            ClickOK(dlg);

            CommonData objResult = dlg.GetDlgValue();
            Assert.False(objResult.m_bDisablePowerSave);
            Assert.Equal("\t", objResult.m_strDelimiter);
            // The source object still has its value, so GetDlgValue returns a separate edited
            // object rather than changing objData.
            Assert.True(objData.m_bDisablePowerSave);
        }

        [Fact]
        public void VersionDlg_ShowsBothVersions()
        {
            // Not shown: Initialize alone has to put both versions into control texts.
            VersionDlg dlg = new VersionDlg();
            dlg.Initialize("1.2.3.4", "5.6.7.8");

            // Only the form's direct child controls are read, so both version texts must sit on
            // controls placed directly on the form.
            string strTexts = string.Join("|", dlg.Controls.Cast<Control>().Select(c => c.Text));
            Assert.Contains("1.2.3.4", strTexts);
            Assert.Contains("5.6.7.8", strTexts);
        }

        [Fact]
        public void CalibCoeffStartDlg_ReturnsACopyOfTheDeviceValues()
        {
            double[] arydblDevice = { 300.0, 0.5, 1e-4, 2e-7, 3e-10, 4e-13 };
            CommUSB objUSB = null;
            CalibCoeffStartDlg dlg = Shown(new CalibCoeffStartDlg());
            dlg.Initialize(ref objUSB, arydblDevice);
            ClickOK(dlg);

            double[] arydblResult = dlg.GetCalibValue();
            Assert.Equal(arydblDevice, arydblResult);
            // Changing the returned array leaves the input array as it was, which proves the
            // dialog returns a copy.
            arydblResult[0] = 1.0;
            Assert.Equal(300.0, arydblDevice[0]);

            // A .wc file's values replace them; a file with a key that is not a number or is
            // missing keeps the dialog open and the device's values.
            string strWc = Path.Combine(Path.GetTempPath(), "DialogTests_" + Guid.NewGuid().ToString("N") + ".wc");
            try
            {
                // Three B5 cases: not a number, missing, and valid. Only "B5=4.5e-13" starts with
                // "B5=4", so bRead is false, false, true.
                foreach (string strB5 in new[] { "B5=x\r\n", "", "B5=4.5e-13\r\n" })
                {
                    // A0 is 301 rather than the device's 300, so a successful read can be told
                    // apart from the device values.
                    File.WriteAllText(strWc, "[Setting]\r\nA0=301\r\nB1=0.5\r\nB2=1e-4\r\nB3=2e-7\r\nB4=3e-10\r\n" + strB5);
                    dlg = Shown(new CalibCoeffStartDlg());
                    dlg.Initialize(ref objUSB, arydblDevice);
                    Set(dlg, "rdoFile", true);
                    ProgramFixture.Answering(((Button)Find(dlg, "btnOK")).PerformClick, f => ProgramFixture.AnswerFileDialog(f, strWc, "Open"));
                    bool bRead = strB5.StartsWith("B5=4");
                    Assert.Equal(bRead, dlg.DialogResult == DialogResult.OK);
                    Assert.Equal(bRead ? new[] { 301.0, 0.5, 1e-4, 2e-7, 3e-10, 4.5e-13 } : arydblDevice, dlg.GetCalibValue());
                    // Each round closes its dialog, because a non-modal form stays open after OK
                    // is refused.
                    dlg.Close();
                }
            }
            finally
            {
                File.Delete(strWc);
            }
        }

        [Fact]
        public void CalibCoeffEndDlg_WritesToTheDevice()
        {
            CommUSB objUSB = new CommUSB();
            // The original coefficients are read first so the finally block can write them back to
            // the device.
            double[] arydblOrg = new double[6];
            double[] arydblNew = { 310.0, 0.75, -2e-4, 1e-7, -5e-11, 6e-14 };
            double[] arydblRead = new double[6];

            Assert.Equal(0, objUSB.CommUSBInitialize());
            Assert.Equal(0, objUSB.Open());
            try
            {
                Assert.Equal(0, objUSB.GetCalibrationCoefficient(0, arydblOrg));
                CalibCoeffEndDlg dlg = Shown(new CalibCoeffEndDlg());
                dlg.Initialize(ref objUSB, arydblNew);
                Set(dlg, "rdoDevice", true);
                ClickOK(dlg);
                Assert.Equal(DialogResult.OK, dlg.DialogResult);
                Assert.Equal(0, objUSB.GetCalibrationCoefficient(0, arydblRead));
                // Exact double equality shows that the values survive the write and read through
                // the device unchanged.
                Assert.Equal(arydblNew, arydblRead);

                // A refused write (the device is capturing) keeps the dialog, and the window, open.
                Assert.Equal(0, objUSB.CaptureStart());
                dlg = Shown(new CalibCoeffEndDlg());
                dlg.Initialize(ref objUSB, arydblOrg);
                Set(dlg, "rdoDevice", true);
                ClickOK(dlg);
                // Capture is stopped before the asserts, so a failing assert cannot leave the
                // device capturing when the finally block writes back the originals.
                objUSB.CaptureStop();
                Assert.NotEqual(DialogResult.OK, dlg.DialogResult);
                Assert.True(dlg.Visible);
                dlg.Close();
            }
            finally
            {
                // Puts back the coefficients that were read at the start, since the device keeps
                // whatever was written last.
                objUSB.SetCalibrationCoefficient(0, arydblOrg);
                objUSB.Close();
                objUSB.Uninitialize();
            }
        }
    }
}
