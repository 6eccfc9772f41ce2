using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using u_ApsSpecEvaluation;
using Xunit;

namespace Spectrometer.Tests
{
    /// <summary>
    /// The evaluation program started as MainForm does, behind the library's authorization check:
    /// the graph window is opened as MainForm.OpenDevice opens it when every device read is
    /// answered (the exposure cycle, refused without the authorization string, keeps its
    /// default). Dispose closes the device and the library.
    /// </summary>
    public sealed class ProgramFixture : IDisposable
    {
        public readonly MainForm Main;
        public readonly ChildForm Child;
        public readonly CommUSB Comm;
        public readonly DataManager Data;
        /// <summary>Errors that reached the program's unhandled-error handler.</summary>
        public readonly List<Exception> Errors = new List<Exception>();

        public ProgramFixture()
        {
            Application.ThreadException += OnThreadException;
            // The program's start: MainForm_Load opens the device, stops at the refused
            // exposure-cycle read, closes the device again and opens no graph window.
            Main = new MainForm();
            Main.Show();
            Assert.Null(GetField<ChildForm>(Main, "m_ChildForm"));
            Comm = GetField<CommUSB>(Main, "m_pCommUSB");

            // From here on as OpenDevice goes on when every read is answered.
            CommUSB objComm = Comm;
            Data = new DataManager();
            DataManager objData = Data;
            Assert.Equal(0, Comm.Open());
            Fill(Data, Comm);
            Child = new ChildForm();
            typeof(MainForm).GetField("m_ChildForm", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Main, Child);
            Child.Initialize(Main, ref objComm, ref objData);
            Child.MdiParent = Main;
            Child.Show();
            Main.ChangeEnableMenu(1);
            Application.DoEvents();
            Errors.Clear();
        }

        /// <summary>
        /// MainForm.InitializeDataManager's reads and settings, with the device's calibration
        /// coefficients kept (CalibCoeffStartDlg's default).
        /// </summary>
        public static void Fill(DataManager pDataManager, CommUSB pCommUSB)
        {
            EEPROMData pEepromData = new EEPROMData();
            ParameterData pParameterData = new ParameterData();
            GraphSetting pGraphSetting = new GraphSetting();

            Assert.Equal(0, pCommUSB.GetModuleInformation(ref pEepromData.m_stModuleInfo));
            Assert.Equal(0, pCommUSB.GetSpectroInformation(ref pEepromData.m_stSpecInfo));
            Assert.Equal(0, pCommUSB.GetModuleProperty(ref pEepromData.m_stModuleProperty));
            pEepromData.m_usPixelSize = (ushort)pEepromData.m_stModuleProperty.pixel;
            Assert.Equal(0, pCommUSB.GetExposureProperty(ref pEepromData.m_stExpProperty));
            Assert.Equal(0, pCommUSB.GetCalibrationCoefficient(0, pEepromData.m_arydblCalibValue));
            Assert.Equal(0, pCommUSB.GetExposureTime(ref pParameterData.m_dblExposureTime));
            Assert.Equal(0, pCommUSB.GetCaptureMode(ref pParameterData.m_lCaputureMode));
            Assert.Equal(0, pCommUSB.GetTriggerPolarity(ref pParameterData.m_lTriggerPolarity));
            Assert.Equal(0, pCommUSB.GetTriggerOutput(ref pParameterData.m_lTriggerOutput));

            double[] pAryDbl = (double[])pEepromData.m_arydblCalibValue.Clone();
            pGraphSetting.m_bWaveLengthGraph = true;
            pGraphSetting.m_strXAxisTitle = u_ApsSpecEvaluation.Properties.Resources.STR_WAVELENGTH;
            pGraphSetting.m_strGraphTitle = u_ApsSpecEvaluation.Properties.Resources.STR_TITLE_WAVELENGTH;
            pGraphSetting.m_strYAxisTitle = u_ApsSpecEvaluation.Properties.Resources.STR_ADCOUNT;
            pGraphSetting.m_aryLineData[0].m_coLineColor = Color.Red;
            pGraphSetting.m_aryLineData[1].m_coLineColor = Color.Blue;
            pGraphSetting.m_aryLineData[2].m_coLineColor = Color.Green;

            pDataManager.SetEEPROMData(pEepromData);
            pDataManager.SetParameterData(pParameterData);
            pDataManager.SetGraphSetting(pGraphSetting);
            pDataManager.SetIndex(pCommUSB.GetID());
            pDataManager.SetIsDispWaveLength(Utility.CheckWaveLength(pAryDbl));
            pDataManager.SetAPLCalibValue(pAryDbl);
        }

        /// <summary>
        /// Runs action; each modal form it opens (dialog or message box) is handed to answer,
        /// which must close it. Returns the titles and texts of the forms answered.
        /// </summary>
        public static List<string> Answering(Action action, Action<Form> answer)
        {
            List<string> aryShown = new List<string>();
            HashSet<Form> objSeen = new HashSet<Form>();
            System.Windows.Forms.Timer objTimer = new System.Windows.Forms.Timer();

            foreach (Form f in Application.OpenForms) { objSeen.Add(f); }
            objTimer.Interval = 100;
            objTimer.Tick += delegate
            {
                foreach (Form f in new List<Form>(EnumerateOpenForms()))
                {
                    if (objSeen.Add(f) && f.Visible && f.Modal)
                    {
                        aryShown.Add(f.Text + "|" + AllText(f));
                        answer(f);
                    }
                }
            };
            objTimer.Start();
            try { action(); }
            finally { objTimer.Stop(); objTimer.Dispose(); }
            return aryShown;
        }

        /// <summary>Answers Mono's file dialog: the file name goes into its one editable combo box.</summary>
        public static void AnswerFileDialog(Form objForm, string strFile, string strButton)
        {
            foreach (ComboBox c in Descendants<ComboBox>(objForm))
            {
                if (c.DropDownStyle == ComboBoxStyle.DropDown) { c.Text = strFile; }
            }
            Press(objForm, strButton);
        }

        /// <summary>Presses a dialog's button by its text (OK, Cancel, ...).</summary>
        public static void Press(Form objForm, string strText)
        {
            foreach (Button b in Descendants<Button>(objForm))
            {
                if (b.Text.Replace("&", "") == strText) { b.PerformClick(); return; }
            }
            throw new InvalidOperationException("no button " + strText + " on " + objForm.Text);
        }

        public static IEnumerable<T> Descendants<T>(Control objParent) where T : Control
        {
            foreach (Control c in objParent.Controls)
            {
                if (c is T) { yield return (T)c; }
                foreach (T d in Descendants<T>(c)) { yield return d; }
            }
        }

        /// <summary>Pumps messages until cond holds, at most ms milliseconds.</summary>
        public static bool PumpUntil(Func<bool> cond, int ms)
        {
            DateTime dtEnd = DateTime.Now.AddMilliseconds(ms);
            while (!cond())
            {
                if (DateTime.Now > dtEnd) { return false; }
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }

        public static T GetField<T>(object obj, string strName)
        {
            return (T)obj.GetType().GetField(strName, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(obj);
        }

        private static IEnumerable<Form> EnumerateOpenForms()
        {
            foreach (Form f in Application.OpenForms) { yield return f; }
        }

        /// <summary>
        /// The texts of a form and its controls; Mono's message box draws its text, so that is read
        /// from the box's field.
        /// </summary>
        private static string AllText(Control c)
        {
            FieldInfo objText = c.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            string s = c.Text + (objText == null ? "" : "|" + objText.GetValue(c));
            foreach (Control d in c.Controls) { s += "|" + AllText(d); }
            return s;
        }

        private void OnThreadException(object sender, ThreadExceptionEventArgs e)
        {
            Errors.Add(e.Exception);
        }

        public void Dispose()
        {
            Child.GetMeasureManager().StopMeasure();
            PumpUntil(() => !Child.IsMeasure(), 5000);
            Child.Dispose();
            Main.Dispose();
            Comm.Close();
            Comm.Uninitialize();
            Application.ThreadException -= OnThreadException;
        }
    }
}
