/*
 * A modal dialog that edits one device's acquisition parameters (scan count, averaging,
 * integration time, capture mode, trigger polarity and trigger output) and writes them to the
 * device through CommUSB. The caller builds it with a CommUSB, calls Initialize with the parameter
 * and EEPROM data, and then shows it. Load copies the stored parameters into the controls. The
 * apply button copies the controls back into the stored parameters and sends four settings in a
 * fixed order, stopping at the first failure. The dialog closes with OK only when every sent
 * setting succeeds.
 */
using System;
using System.Windows.Forms;

namespace u_ApsSpecEvaluation
{
    public partial class ParameterDlg : Form
    {
        /// <summary>
        /// Return codes of the CommUSB setters. Only 0 counts as success; any other value aborts
        /// the apply.
        /// </summary>
        private const long ERR_SUCCESS = 0;
        private const long ERR_GENERAL = 1;

        /// <summary>
        /// Device codes for capture mode: combo index 0 maps to 0 and index 1 maps to 2.
        /// </summary>
        private const long NORMAL_CAPTURE_MODE = 0;
        private const long TRIGGER_CAPTURE_MODE = 2;

        /// <summary>
        /// Device codes for polarity: combo index 0 maps to 1 and index 1 maps to 3.
        /// </summary>
        private const long NEG_EDGE_TRIGGER = 1;
        private const long POS_EDGE_TRIGGER = 3;

        /// <summary>
        /// Device codes for trigger output: combo index 0 maps to 1, index 1 maps to 3 and index 2
        /// maps to 0. The code 0 (TRIGGER_INPUT) is never sent to the device.
        /// </summary>
        private const long TRIGGER_INPUT = 0;
        private const long TRIGGER_DEFAULT = 1;
        private const long TRIGGER_OUTPUT2POS_EDGE = 3;

        private ParameterData m_objParamData;
        private EEPROMData m_objEEPROMData;
        private CommUSB m_objCommUSB;
        private int m_nIndex = -1;
        

        public ParameterDlg(ref CommUSB pCommUSB, int nIndex)
        {
            InitializeComponent();
            m_objCommUSB = pCommUSB;
            m_nIndex = nIndex;
        }

        /// <summary>
        /// Must run before the dialog is shown, because Load reads m_objParamData. The
        /// integration-time range comes from the EEPROM lowertime and uppertime values.
        /// </summary>
        public void Initialize(ParameterData objParamData, EEPROMData objEEPROMData)
        {
            m_objParamData = objParamData;
            m_objEEPROMData = objEEPROMData;

            numedtScanCount.Minimum = 1;
            numedtScanCount.Maximum = 5000;
            numedtAverageCount.Minimum = 1;
            numedtAverageCount.Maximum = 255;
            numedtIntegTime.Minimum = (decimal)objEEPROMData.m_stExpProperty.lowertime;
            numedtIntegTime.Maximum = (decimal)objEEPROMData.m_stExpProperty.uppertime;

            // These only put each control at a legal value; Load overwrites them.
            numedtScanCount.Value = 1;
            numedtAverageCount.Value = 1;
            numedtIntegTime.Value = numedtIntegTime.Minimum;

           
            
        }


        private void ParameterDlg_Load(object sender, EventArgs e)
        {

            // NumericUpDown.Value throws ArgumentOutOfRangeException outside Minimum..Maximum.
            // Stored values must therefore fit the ranges set in Initialize; a scan count of 0,
            // for example, would throw here.
            numedtScanCount.Value = m_objParamData.m_unScanCount;
            numedtAverageCount.Value = m_objParamData.m_unAverageCount;
            numedtIntegTime.Value = (decimal)m_objParamData.m_dblExposureTime;

            // Setting SelectedIndex here raises cmbCaptureMode_SelectedIndexChanged, which may
            // disable the trigger-output combo before its own switch runs. Unknown codes fall back
            // to index 0.
            switch (m_objParamData.m_lCaputureMode)
            {
                case NORMAL_CAPTURE_MODE:
                    cmbCaptureMode.SelectedIndex = 0;
                    break;
                case TRIGGER_CAPTURE_MODE:
                    cmbCaptureMode.SelectedIndex = 1;
                    break;
                default:
                    cmbCaptureMode.SelectedIndex = 0;
                    break;
            }

            switch (m_objParamData.m_lTriggerPolarity)
            {
                case NEG_EDGE_TRIGGER:
                    cmbTriggerPolarity.SelectedIndex = 0;
                    break;
                case POS_EDGE_TRIGGER:
                    cmbTriggerPolarity.SelectedIndex = 1;
                    break;
                default:
                    cmbTriggerPolarity.SelectedIndex = 0;
                    break;
            }

            // The third entry is removed unless the stored output is TRIGGER_INPUT, so the user
            // can only pick it when it was already selected. In that case the combo stays
            // disabled. An unknown code keeps all three entries and selects index 0.
            switch (m_objParamData.m_lTriggerOutput)
            {
                case TRIGGER_DEFAULT:
                    cmbTriggerOutput.SelectedIndex = 0;
                    // The selection is made before RemoveAt(2), so it stays valid after the list
                    // shrinks.
                    cmbTriggerOutput.Items.RemoveAt(2);
                    break;
                case TRIGGER_OUTPUT2POS_EDGE:
                    cmbTriggerOutput.SelectedIndex = 1;
                    cmbTriggerOutput.Items.RemoveAt(2);
                    break;
                case TRIGGER_INPUT:
                    cmbTriggerOutput.SelectedIndex = 2;
                    cmbTriggerOutput.Enabled = false;
                    break;
                default:
                    cmbTriggerOutput.SelectedIndex = 0;
                    break;
            }
        }

        public ParameterData GetDlgValue()
        {
            return m_objParamData;
        }
        
        private void btnReflection_Click(object sender, EventArgs e)
        {
            long lRtn = ERR_GENERAL;
            string strMsg = "";
            string strTemp = "";

            // The ranges set in Initialize keep these values non-negative, so the uint casts fit.
            m_objParamData.m_unScanCount = (uint)numedtScanCount.Value;
            m_objParamData.m_unAverageCount = (uint)numedtAverageCount.Value;
            m_objParamData.m_dblExposureTime = (double)numedtIntegTime.Value;

            // The cycle is always the exposure time plus 2000; for example, 10.0 gives 2010.0.
            m_objParamData.m_dblExposureCycle = m_objParamData.m_dblExposureTime + 2000.0;

            int nIndex = cmbCaptureMode.SelectedIndex;
            switch (nIndex)
            {
                case 0:
                    m_objParamData.m_lCaputureMode = NORMAL_CAPTURE_MODE;
                    break;
                case 1:
                    m_objParamData.m_lCaputureMode = TRIGGER_CAPTURE_MODE;
                    break;
                default:
                    m_objParamData.m_lCaputureMode = NORMAL_CAPTURE_MODE;
                    break;
            }

            nIndex = cmbTriggerPolarity.SelectedIndex;
            switch (nIndex)
            {
                case 0:
                    m_objParamData.m_lTriggerPolarity = NEG_EDGE_TRIGGER;
                    break;
                case 1:
                    m_objParamData.m_lTriggerPolarity = POS_EDGE_TRIGGER;
                    break;
                default:
                    m_objParamData.m_lTriggerPolarity = NEG_EDGE_TRIGGER;
                    break;
            }

            // Index 2 exists only when Load found TRIGGER_INPUT.
            nIndex = cmbTriggerOutput.SelectedIndex;
            switch (nIndex)
            {
                case 0:
                    m_objParamData.m_lTriggerOutput = TRIGGER_DEFAULT;
                    break;
                case 1:
                    m_objParamData.m_lTriggerOutput = TRIGGER_OUTPUT2POS_EDGE;
                    break;
                case 2:
                    m_objParamData.m_lTriggerOutput = TRIGGER_INPUT;
                    break;
                default:
                    m_objParamData.m_lTriggerOutput = TRIGGER_DEFAULT;
                    break;
            }

            //integration time 
            lRtn = m_objCommUSB.SetExposureTime(m_objParamData.m_dblExposureTime);
            // On failure the offending control gets focus, the resource message and the error code
            // are shown, and the dialog stays open. Settings already sent stay on the device, and
            // m_objParamData already holds all the new values.
            if (lRtn != ERR_SUCCESS)
            {
                numedtIntegTime.Focus();

                strMsg = Properties.Resources.STR_ERR_SET_EXPOSURETIME;
                strTemp = string.Format("Error Code = {0}", lRtn);
                strMsg = strMsg + "\n" + strTemp;
                MessageBox.Show(strMsg);
                return;
            }

            //CaptureMode
            lRtn = m_objCommUSB.SetCaptureMode(m_objParamData.m_lCaputureMode);
            if (lRtn != ERR_SUCCESS)
            {
                cmbCaptureMode.Focus();

                strMsg = Properties.Resources.STR_ERR_SET_CAPTUREMODE;

                strTemp = string.Format("Error Code = {0}", lRtn);
                strMsg = strMsg + "\n" + strTemp;
                MessageBox.Show(strMsg);
                return;
            }

            //TriggerPolarity
            lRtn = m_objCommUSB.SetTriggerPolarity(m_objParamData.m_lTriggerPolarity);
            if (lRtn != ERR_SUCCESS)
            {
                cmbTriggerPolarity.Focus();

                strMsg = Properties.Resources.STR_ERR_SET_TRIGGERPOLARITY;

                strTemp = string.Format("Error Code = {0}", lRtn);
                strMsg = strMsg + "\n" + strTemp;
                MessageBox.Show(strMsg);
                return;
            }

            // With TRIGGER_INPUT selected, no trigger-output setting is sent.
            if (m_objParamData.m_lTriggerOutput != TRIGGER_INPUT)
            {
                lRtn = m_objCommUSB.SetTriggerOutput(m_objParamData.m_lTriggerOutput);
                if (lRtn != ERR_SUCCESS)
                {
                    cmbTriggerOutput.Focus();

                    strMsg = Properties.Resources.STR_ERR_SET_TRIGGEROUTPUT;

                    strTemp = string.Format("Error Code = {0}", lRtn);
                    strMsg = strMsg + "\n" + strTemp;
                    MessageBox.Show(strMsg);
                    return;
                }
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel does not restore m_objParamData or device settings changed by an earlier
            // failed apply.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Enter moves focus to the apply button, so the typed text leaves the numeric box before
        /// the user clicks.
        /// </summary>
        private void numedtIntegTime_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                btnReflection.Focus();
            }
        }

        public void SetTitle(String strTitle)
        {
            this.Text = strTitle;
        }

        /// <summary>
        /// Trigger capture mode (index 1) disables the output combo. Leaving it re-enables the
        /// combo unless it shows the input entry (index 2), which stays disabled.
        /// </summary>
        private void cmbCaptureMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbCaptureMode.SelectedIndex == 1)
            {
                cmbTriggerOutput.Enabled = false;
            }
            else
            {
                if (cmbTriggerOutput.SelectedIndex != 2)
                {
                    cmbTriggerOutput.Enabled = true;
                }


            }
        }
    }
}
