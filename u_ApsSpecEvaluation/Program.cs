using System;
using System.Windows.Forms;

namespace u_ApsSpecEvaluation
{
    /// <summary>
    /// アプリケーションのエントリ ポイント
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The program runs on one thread in a single-threaded apartment, as Windows Forms needs.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // An error in an event handler is shown and the program goes on, as on Windows
            // (Mono, seeing no interactive session, would end the program instead).
            Application.ThreadException += delegate(object sender, System.Threading.ThreadExceptionEventArgs e)
            {
                if (new ThreadExceptionDialog(e.Exception).ShowDialog() == DialogResult.Abort) { Application.Exit(); }
            };
            Application.Run(new MainForm());
        }
    }
}
