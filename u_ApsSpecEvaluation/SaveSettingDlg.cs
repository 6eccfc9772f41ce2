using System;
using System.Windows.Forms;

namespace u_ApsSpecEvaluation
{
    /// <summary>
    /// Asks what SaveTextData writes: the parameter file, the measure, dark and reference data,
    /// and whether the x axis is wavelength or pixel.
    /// </summary>
    public partial class SaveSettingDlg : Form
    {
        /// <summary>
        /// The choices read back by the caller; set on OK.
        /// </summary>
        public bool m_bXAxisWaveLength = false;
        public bool m_bSaveMesureParam = false;
        public bool m_bSaveMesureData = false;
        public bool m_bSaveDarkData = false;
        public bool m_bSaveRefData = false;

        public SaveSettingDlg()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Dark and reference are offered (and ticked) only where that data exists, and the
        /// wavelength axis only where it can be shown; bSaveWave is the last axis choice.
        /// </summary>
        public void Initialize(bool bDark, bool bRef, bool bSaveWave, bool bDispWave)
        {
            chkDark.Enabled = chkDark.Checked = bDark;
            chkReference.Enabled = chkReference.Checked = bRef;
            rdoWaveLength.Enabled = bDispWave;
            rdoWaveLength.Checked = bSaveWave && bDispWave;
            rdoPixel.Checked = !rdoWaveLength.Checked;
        }

        public void SetTitle(String strTitle)
        {
            this.Text = strTitle;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            m_bXAxisWaveLength = rdoWaveLength.Checked;
            m_bSaveMesureParam = chkParameter.Checked;
            m_bSaveMesureData = chkMeasure.Checked;
            m_bSaveDarkData = chkDark.Checked;
            m_bSaveRefData = chkReference.Checked;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
