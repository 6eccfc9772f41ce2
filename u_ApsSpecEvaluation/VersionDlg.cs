using System;
using System.Windows.Forms;

namespace u_ApsSpecEvaluation
{
    /// <summary>
    /// Shows the program and library versions.
    /// </summary>
    public partial class VersionDlg : Form
    {
        public VersionDlg()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets the program (EXE) and library (DLL) file versions to show.
        /// </summary>
        public void Initialize(string strEXEVersion, string strDllVersion)
        {
            lblEXEVersion.Text = "Program version: " + strEXEVersion;
            lblDllVersion.Text = "Library version: " + strDllVersion;
        }
    }
}
