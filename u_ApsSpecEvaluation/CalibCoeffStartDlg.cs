using System;
using System.Windows.Forms;

namespace u_ApsSpecEvaluation
{
    /// <summary>
    /// At start: chooses the wavelength calibration coefficients the program uses, the device's
    /// or those of a .wc file.
    /// </summary>
    public partial class CalibCoeffStartDlg : Form
    {
        private double[] m_arydblCalib;

        public CalibCoeffStartDlg()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the device's six coefficients. The dialog works on a copy, so the given array
        /// (the EEPROM data) keeps the device's values; the coefficients need no further device
        /// call.
        /// </summary>
        public void Initialize(ref CommUSB pCommUSB, double[] arydblCalib)
        {
            m_arydblCalib = (double[])arydblCalib.Clone();
            lblCoeff.Text = string.Join(Environment.NewLine, Array.ConvertAll(arydblCalib, Utility.FormatCoeffDoubleToString));
        }

        /// <summary>
        /// The coefficients the program uses: the device's, unless a .wc file was read on OK.
        /// </summary>
        public double[] GetCalibValue()
        {
            return m_arydblCalib;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            double[] arydblFile = (double[])m_arydblCalib.Clone();

            if (rdoFile.Checked)
            {
                // A file not chosen or not readable keeps the dialog open and the values as they
                // were.
                if (!Utility.ReadFileCalibCoefficient(ref arydblFile)) { return; }
                m_arydblCalib = arydblFile;
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
