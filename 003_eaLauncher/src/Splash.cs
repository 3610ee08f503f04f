/*
 * Shows a borderless, centred "Opening <project> ..." window that closes itself. The timer starts
 * only once the window is shown, so the delay counts from when it appears, and the first tick
 * stops the timer before closing, so it fires once.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace eaLauncher
{
	/// <summary>
	/// shows the project being opened and closes itself after the given time
	/// </summary>
	public class Splash : Form
	{
		private readonly Timer _timer = new Timer();
		
		public Splash(string project, int milliseconds)
		{
			FormBorderStyle = FormBorderStyle.None;
			StartPosition   = FormStartPosition.CenterScreen;
			ShowInTaskbar   = false;
			ClientSize      = new Size(360, 60);
			Controls.Add(new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Text = "Opening " + project + " ..." });
			_timer.Interval = milliseconds;
			_timer.Tick    += delegate { _timer.Stop(); Close(); };
			Shown          += delegate { _timer.Start(); };
		}
		
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				_timer.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
