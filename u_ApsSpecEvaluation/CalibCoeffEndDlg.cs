using System;
using System.Windows.Forms;

namespace u_ApsSpecEvaluation
{
    /// <summary>
    /// When the graph window closes: keeps the program's calibration coefficients, saves them to
    /// a .wc file or writes them to the device.
    /// </summary>
    public partial class CalibCoeffEndDlg : Form
    {
        private const long ERR_SUCCESS = 0;

        private CommUSB m_objCommUSB;
        private double[] m_arydblCalib;

        public CalibCoeffEndDlg()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets the device and the program's six coefficients to keep, save or write.
        /// </summary>
        public void Initialize(ref CommUSB pCommUSB, double[] arydblCalib)
        {
            m_objCommUSB = pCommUSB;
            m_arydblCalib = arydblCalib;
            // null where the start stopped before the coefficients were read
            if (arydblCalib != null)
            {
                lblCoeff.Text = string.Join(Environment.NewLine, Array.ConvertAll(arydblCalib, Utility.FormatCoeffDoubleToString));
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            long lRtn = ERR_SUCCESS;

            if (rdoFile.Checked)
            {
                // It shows its own success or error message.
                Utility.WriteFileCalibCoefficient(m_arydblCalib);
            }
            else if (rdoDevice.Checked)
            {
                lRtn = m_objCommUSB.SetCalibrationCoefficient(0, m_arydblCalib);
                if (lRtn != ERR_SUCCESS)
                {
                    // A failed write keeps the dialog, and so the graph window, open.
                    MessageBox.Show(Properties.Resources.STR_CALIB_COEFF_EEPROMWRITE_ERROR + "\n" + string.Format("Error Code = {0}", lRtn));
                    return;
                }
                MessageBox.Show(Properties.Resources.STR_CALIB_COEFF_EEPROMWRITE_SUCCESS);
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
