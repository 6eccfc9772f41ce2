using System;
using System.Windows.Forms;

namespace u_ApsSpecEvaluation
{
    /// <summary>
    /// Shows the system (OS name, display size) and edits the power-saving setting on a copy
    /// of the common data.
    /// </summary>
    public partial class SystemDlg : Form
    {
        private CommonData m_objCommonData = new CommonData();

        public SystemDlg(CommonData objCommonData)
        {
            int nHeight = 0;
            int nWidth = 0;

            InitializeComponent();

            m_objCommonData.m_strDelimiter = objCommonData.m_strDelimiter;
            m_objCommonData.m_bDisablePowerSave = objCommonData.m_bDisablePowerSave;
            m_objCommonData.m_bSaveWaveLength = objCommonData.m_bSaveWaveLength;

            Utility.GetDisplaySize(ref nHeight, ref nWidth);
            lblOS.Text = "OS: " + Utility.GetOSName();
            lblDisplay.Text = string.Format("Display: {0} x {1}", nWidth, nHeight);
            chkDisablePowerSave.Checked = objCommonData.m_bDisablePowerSave;
        }

        /// <summary>
        /// The edited copy; the power-saving choice is taken on OK.
        /// </summary>
        public CommonData GetDlgValue()
        {
            return m_objCommonData;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            m_objCommonData.m_bDisablePowerSave = chkDisablePowerSave.Checked;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
