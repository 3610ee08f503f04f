/*
 * Lets the user drop entries from the recent-file values under AccessRegistry.CRegPathRecent.
 * Remove takes the selected entry out of the list box and out of _names at the same index. Save
 * deletes from the registry each value whose name is no longer in _names, then closes with OK,
 * while Cancel writes nothing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace eaLauncher
{
	/// <summary>
	/// edits the list of recent project files that EA keeps in the registry
	/// </summary>
	public class RecentFileList : Form
	{
		private readonly ListBox lbFiles     = new ListBox();
		private readonly Button btnRemove    = new Button();
		private readonly Button btnSave      = new Button();
		private readonly Button btnCancel    = new Button();
		/// <summary>
		/// registry value names of the listed files, in the order of lbFiles
		/// </summary>
		private readonly List<string> _names = new List<string>();
		
		public RecentFileList()
		{
			InitializeComponent();
			ReadFiles();
		}
		
		private void ReadFiles()
		{
			using (RegistryKey rk = Registry.CurrentUser.OpenSubKey(AccessRegistry.CRegPathRecent)) {
				// A missing key leaves the list empty.
				if (rk == null) {
					return;
				}
				foreach (string name in rk.GetValueNames()) {
					_names.Add(name);
					lbFiles.Items.Add(rk.GetValue(name, "").ToString());
				}
			}
		}
		
		void BtnRemoveClick(object sender, EventArgs e)
		{
			int index = lbFiles.SelectedIndex;
			if (index >= 0) {
				lbFiles.Items.RemoveAt(index);
				_names.RemoveAt(index);
			}
		}
		
		void BtnSaveClick(object sender, EventArgs e)
		{
			// Values added to the key after the dialog read it are not in _names, so Save deletes
			// them too.
			using (RegistryKey rk = Registry.CurrentUser.OpenSubKey(AccessRegistry.CRegPathRecent, true)) {
				if (rk != null) {
					foreach (string name in rk.GetValueNames()) {
						if (!_names.Contains(name)) {
							rk.DeleteValue(name);
						}
					}
				}
			}
			DialogResult = DialogResult.OK;
		}
		
		private void InitializeComponent()
		{
			lbFiles.Anchor      = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			lbFiles.Location    = new Point(12, 12);
			lbFiles.Size        = new Size(400, 160);
			lbFiles.Name        = "lbFiles";
			btnRemove.Anchor    = AnchorStyles.Top | AnchorStyles.Right;
			btnRemove.Location  = new Point(421, 12);
			btnRemove.Size      = new Size(90, 23);
			btnRemove.Name      = "btnRemove";
			btnRemove.Text      = "&Remove";
			btnRemove.Click    += BtnRemoveClick;
			btnSave.Anchor      = AnchorStyles.Bottom | AnchorStyles.Right;
			btnSave.Location    = new Point(421, 120);
			btnSave.Size        = new Size(90, 23);
			btnSave.Name        = "btnSave";
			btnSave.Text        = "&Save";
			btnSave.Click      += BtnSaveClick;
			btnCancel.Anchor    = AnchorStyles.Bottom | AnchorStyles.Right;
			btnCancel.Location  = new Point(421, 149);
			btnCancel.Size      = new Size(90, 23);
			btnCancel.Name      = "btnCancel";
			btnCancel.Text      = "&Cancel";
			btnCancel.DialogResult = DialogResult.Cancel;
			ClientSize          = new Size(523, 184);
			Controls.AddRange(new Control[] { lbFiles, btnRemove, btnSave, btnCancel });
			AcceptButton        = btnSave;
			CancelButton        = btnCancel;
			StartPosition       = FormStartPosition.CenterParent;
			Text                = "Recent Filelist";
		}
	}
}
