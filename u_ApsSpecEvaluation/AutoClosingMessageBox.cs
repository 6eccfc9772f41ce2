/*
 * Shows a text in a small modal window that a WinForms timer closes after nTimeout milliseconds,
 * unless the user closes it first.
 */
using System.Windows.Forms;

namespace u_ApsSpecEvaluation
{
    /// <summary>
    /// 自動で閉じるメッセージボックス
    /// </summary>
    public class AutoClosingMessageBox
    {
        /// <summary>
        /// Shows the message modally and closes it after nTimeout ms (or when the user closes it).
        /// </summary>
        public static void Show(string strText, string strCaption, int nTimeout)
        {
            using (Form objForm = new Form { Text = strCaption, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink,
                                             Padding = new Padding(24), FormBorderStyle = FormBorderStyle.FixedDialog,
                                             MinimizeBox = false, MaximizeBox = false, ShowInTaskbar = false,
                                             StartPosition = FormStartPosition.CenterParent })
            using (Timer objTimer = new Timer { Interval = nTimeout })
            {
                objForm.Controls.Add(new Label { Text = strText, AutoSize = true });
                // Tick runs on the UI thread inside ShowDialog's message loop, so closing the form
                // there ends the dialog.
                objTimer.Tick += delegate { objForm.Close(); };
                objTimer.Start();
                // Leaving the using blocks after this disposes the timer and the form.
                objForm.ShowDialog();
            }
        }
    }
}
