/*
 * Stand-in for LL.UserInfo, which no registry serves: error messages and a small progress window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LL.UserInfo
{
    public static class Messages
    {
        public static void ErrorMemo(string message, Exception exception)
        {
            MessageBox.Show(message + Environment.NewLine + Environment.NewLine + exception, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    public static class ProgressInfo
    {
        private static Form _form;
        private static ProgressBar _bar;

        public static void Show(string title, string text)
        {
            Close();
            _bar = new ProgressBar { Dock = DockStyle.Bottom, Step = 1 };
            _form = new Form { Text = title, ClientSize = new Size(320, 60), FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterScreen };
            _form.Controls.Add(new Label { Text = text, Dock = DockStyle.Top });
            _form.Controls.Add(_bar);
            _form.Show();
            Application.DoEvents();
        }

        public static int Maximum
        {
            get { return _bar.Maximum; }
            set { _bar.Maximum = value; }
        }

        public static bool StayOnTop
        {
            get { return _form.TopMost; }
            set { _form.TopMost = value; }
        }

        public static void Next()
        {
            _bar.PerformStep();
            Application.DoEvents();
        }

        /// <summary>
        /// Closes the window; a second call does nothing.
        /// </summary>
        public static void Close()
        {
            _form?.Close();
            _form = null;
        }
    }
}
