using System;
using System.Windows.Forms;

namespace u_ApsSpecEvaluation
{
    /// <summary>
    /// Edits the calc setting: dark subtraction, reference display, ratio and Gauss fit.
    /// </summary>
    public partial class CalcSettingDlg : Form
    {
        private CalcSetting m_objCalcSetting;

        public CalcSettingDlg()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the given setting. It is changed only on OK.
        /// </summary>
        public void Initialize(CalcSetting objCalcSetting)
        {
            m_objCalcSetting = objCalcSetting;

            chkDarkSub.Checked = objCalcSetting.m_bDarkSub;
            chkDispRef.Checked = objCalcSetting.m_bDispRefData;
            chkRatio.Checked = objCalcSetting.m_bRatioRefData;
            chkGaussFit.Checked = objCalcSetting.m_bDispGaussFitData;
        }

        /// <summary>
        /// Call after Initialize. A calculation is offered only where its data exists (dark for
        /// the subtraction, reference for display and ratio, measure for the Gauss fit); one
        /// that is not offered is switched off.
        /// </summary>
        public void SetControlState(bool bDark, bool bRef, bool bMeasure)
        {
            chkDarkSub.Enabled = bDark;
            chkDarkSub.Checked &= bDark;
            chkDispRef.Enabled = bRef;
            chkDispRef.Checked &= bRef;
            chkRatio.Enabled = bRef;
            chkRatio.Checked &= bRef;
            chkGaussFit.Enabled = bMeasure;
            chkGaussFit.Checked &= bMeasure;
        }

        /// <summary>
        /// The setting given to Initialize, with the choices made on OK.
        /// </summary>
        public CalcSetting GetCalcSetting()
        {
            return m_objCalcSetting;
        }

        public void SetTitle(String strTitle)
        {
            this.Text = strTitle;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            m_objCalcSetting.m_bDarkSub = chkDarkSub.Checked;
            m_objCalcSetting.m_bDispRefData = chkDispRef.Checked;
            m_objCalcSetting.m_bRatioRefData = chkRatio.Checked;
            m_objCalcSetting.m_bDispGaussFitData = chkGaussFit.Checked;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
