using System;
using System.Windows.Forms;

namespace u_ApsSpecEvaluation
{
    /// <summary>
    /// Asks which data type (measure, dark or reference) a file is read into.
    /// </summary>
    public partial class ReadSettingDlg : Form
    {
        private DataType m_eDataType = DataType.NONE;

        public ReadSettingDlg()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The data type chosen on OK; NONE until then.
        /// </summary>
        public DataType GetDataType()
        {
            return m_eDataType;
        }

        public void SetTitle(String strTitle)
        {
            this.Text = strTitle;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (rdoDark.Checked)
            {
                m_eDataType = DataType.DARK;
            }
            else if (rdoReference.Checked)
            {
                m_eDataType = DataType.REFERENCE;
            }
            else
            {
                m_eDataType = DataType.MEASURE;
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
