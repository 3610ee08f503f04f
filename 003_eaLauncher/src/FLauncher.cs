/*
 * Builds the launcher window. On load it shows whether the .eap association is registered, fills
 * in the install path from the registry and lists the add-ins found under the add-in key, checking
 * each one that is not in the comma-separated exclusion value. Checking or unchecking a box sets
 * Excluded on the PluginItem objects shared with _pluginList, and Start writes those states back
 * to the exclusion value before starting the executable with the chosen project. The form stays at
 * zero opacity from Load until Shown, which may start the program at once without ever showing the
 * window. After a start the form either closes or hides in the tray, and the tray's "show" item
 * rereads the add-ins.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Microsoft.Win32;

namespace eaLauncher
{
	public class FLauncher : Form
	{
		private IContainer components;
		private GroupBox 	groupBox1;
		private CheckedListBox clbPlugins;
		private Button btnStart;
		private Button btnCancel;
		private Button btnUnregisterLauncher;
		private Button btnRegisterLauncher;
		private Label label1;
		private Label label2;
		private Label lProject;
		private Label lEAPath;
		private Button btnRecentFileList;
		private OpenFileDialog openFileDialog;
		private NotifyIcon notifyIcon1;
		private ContextMenuStrip contextMenuStrip1;
		private ToolStripMenuItem showToolStripMenuItem;
		private ToolStripMenuItem exitToolStripMenuItem;
		private Label lOpenFileDialog;
		private Label lClear;
		
		/// <summary>
		/// Holds the same PluginItem instances that are added to clbPlugins, so edits made through
		/// the list box land here and WritePlugins reads them back.
		/// </summary>
		private readonly PluginItems _pluginList = new PluginItems();
		/// <summary>
		/// A path passed on the command line, as the file association does with "%1", takes
		/// precedence over the remembered last project; without either, lProject stays empty.
		/// </summary>
		public FLauncher(string[] args)
		{
			InitializeComponent();
            if (args != null && args.Length > 0)
            {
                lProject.Text = args[0];
            }
            else
            {
                if (Properties.Settings.Default.RememberLastProject && !string.IsNullOrEmpty(Properties.Settings.Default.LastProject)) {
                    lProject.Text = Properties.Settings.Default.LastProject;
                }
            }
		}
		
		void FLauncherLoad(object sender, EventArgs e)
		{
		    // The form is also created with Opacity 0 in InitializeComponent; FLauncherShown
		    // decides whether it becomes visible or starts the program directly.
		    Opacity = 0; // hide while starting
			lEAPath.Text = "";
		    // Register is enabled only while the eaLauncher.eap key is missing under the current
		    // user's classes, and Unregister only while that key exists.
		    SwitchRegisterButtons(AccessRegistry.LauncherIsRegistered());
            ReadInstallPath();
            ReadPlugins();
		}
        
		/// <summary>
		/// Register Button must Switch
		/// </summary>
		/// <param name="enable">Switch Value</param>
		private void SwitchRegisterButtons(bool enable)
		{
			btnUnregisterLauncher.Enabled = enable;
			btnRegisterLauncher.Enabled   = !enable;
		}
        
       	private void ReadInstallPath()
        {
        	try {
            	// An empty result, returned when the install key is missing, later makes Start
            	// show the not-found message instead of launching.
            	lEAPath.Text = AccessRegistry.ReadInstallPath();
			} catch (Exception ex) {
				Console.WriteLine(ex.ToString());
			}
        }
        
		private void ReadPlugins()
        {
        	// Both the list box and the model are cleared first, so a reread from the tray menu
        	// does not duplicate entries.
        	clbPlugins.Items.Clear();
        	_pluginList.Clear();
            try {
				// ReadRegistryInstalled returns null when the key cannot be opened, and Add
				// ignores a null array.
				string[] installedItems  = AccessRegistry.ReadRegistryInstalled(RegistryHive.CurrentUser,  AccessRegistry.CRegPathAddins);
				
				_pluginList.Add(installedItems, false, RegistryHive.CurrentUser);
				
				installedItems  = AccessRegistry.ReadRegistryInstalled(RegistryHive.LocalMachine, AccessRegistry.CRegPathAddins);
				
				_pluginList.Add(installedItems, false, RegistryHive.LocalMachine);
				
		        // Exclusions are applied only after both hives are loaded, because Exclude can
		        // only mark items that already exist, and a name matches only within the same
		        // hive.
		        string excludeItems     = AccessRegistry.ReadRegistryExcluded( RegistryHive.CurrentUser,  AccessRegistry.CRegPathExclude, AccessRegistry.CKeyNameExclude);
		        
		        _pluginList.Exclude(excludeItems, RegistryHive.CurrentUser);
		        
		        excludeItems     = AccessRegistry.ReadRegistryExcluded( RegistryHive.LocalMachine, AccessRegistry.CRegPathExclude, AccessRegistry.CKeyNameExclude);
		        
		        _pluginList.Exclude(excludeItems, RegistryHive.LocalMachine);
		        
		        foreach (PluginItem pluginItem in _pluginList) {
		        	// A checked box means the add-in stays enabled, so each box gets the inverse
		        	// of Excluded.
		        	clbPlugins.Items.Add(pluginItem, !(pluginItem.Excluded));
		        }
            } catch (Exception exc) {
				Console.WriteLine(exc.ToString());
	        }
        }
        
		void BtnStartClick(object sender, EventArgs e)
		{
		    try {
                // Exclusion changes are written before any check, so they are saved even when the
                // program path is missing and nothing is started.
                WritePlugins();
				if (string.IsNullOrEmpty(lEAPath.Text)) {
					MessageBox.Show(eaLauncher.Properties.Resources.msgEaNotFound);
					return;
				}
                
                Splash splash;
                // When a project is required and none is set, the file dialog is shown; cancelling
                // it ends with the no-file message and the launcher stays open.
                if (Properties.Settings.Default.RequiresEAProjectToStart) {
                    if (string.IsNullOrEmpty(lProject.Text)) {
                        // need to select one
                        if (openFileDialog.ShowDialog() == DialogResult.OK) {
                            lProject.Text = openFileDialog.FileName;
                        }
                    }
                    if (!string.IsNullOrEmpty(lProject.Text)) {
                                splash = new Splash(lProject.Text, 5000);
                        RememberLastProject();
                        ShellExecute();
                        // The launcher turns transparent after the process starts and before the
                        // modal splash, whose ShowDialog blocks until it closes; only then does
                        // CloseHandler run.
                        Opacity = 0;
                        splash.ShowDialog();
                    } else {
                        MessageBox.Show(eaLauncher.Properties.Resources.msgNoEapFileSelected);
                        return;
                    }
                } else {
                        // Without that requirement an empty project is allowed, and ShellExecute
                        // then starts the program with no argument.
                        splash = new Splash(lProject.Text, 5000);
            		RememberLastProject();
            		ShellExecute();
            		Opacity = 0; // Hide my Launcher until splash goes down
                    splash.ShowDialog();
                }
		        CloseHandler();
			} catch (Exception exc) {
				Console.WriteLine(exc.ToString());
                MessageBox.Show(exc.ToString());
			}
		}

		void WritePlugins()
		{
			// The current-user value is written when there is something to exclude or an old value
			// exists, so unchecking every excluded add-in overwrites a non-empty value with "";
			// when both are empty the key is not created.
			string excludeItems  = _pluginList.GetExcludedItems(RegistryHive.CurrentUser);
			if (excludeItems.Length > 0 || AccessRegistry.ReadRegistryExcluded(RegistryHive.CurrentUser, AccessRegistry.CRegPathExclude, AccessRegistry.CKeyNameExclude).Length > 0) {
				using (RegistryKey opts  = Registry.CurrentUser.CreateSubKey(AccessRegistry.CRegPathExclude)) {
					if (opts != null) {
		                // Stored as an expandable string; excluded add-ins A and B give "A,B".
		                opts.SetValue(AccessRegistry.CKeyNameExclude, excludeItems, RegistryValueKind.ExpandString);
					}
				}
            }
			// The local-machine value is written only when it is non-empty; an exception from
			// CreateSubKey here aborts the start and is shown by BtnStartClick.
			excludeItems  = _pluginList.GetExcludedItems(RegistryHive.LocalMachine);
			if (excludeItems.Length > 0) {
				using (RegistryKey opts  = Registry.LocalMachine.CreateSubKey(AccessRegistry.CRegPathExclude)) {
					if (opts != null) {
		                opts.SetValue(AccessRegistry.CKeyNameExclude, excludeItems, RegistryValueKind.ExpandString);
					}
				}
			}
		}
		
		private void ShellExecute()
		{
            // now shell our Executable
            ShowInTaskbar = false;
            ProcessStartInfo processInfo    = new ProcessStartInfo();
            processInfo.FileName            = lEAPath.Text;
            
            // Quotes inside the path are removed and the whole path is wrapped in one pair, so
            // C:\My Models\a.eap arrives as one argument despite the space.
            if (lProject.Text.Length > 0)
                processInfo.Arguments       = "\"" + lProject.Text.Replace("\"", "") + "\"";
			processInfo.CreateNoWindow      = true;
			// With UseShellExecute false, FileName must name the executable itself, which
			// ReadInstallPath builds as the install folder plus the executable name.
			processInfo.UseShellExecute     = false;
            Process.Start(processInfo);
		}
		
        void FLauncherKeyDown(object sender, KeyEventArgs e)
        {
            // This works while any control has focus because KeyPreview is set in
            // InitializeComponent.
            if (e.KeyData == Keys.Return) {
                btnStart.PerformClick();
            }
            else {
                if (e.KeyData == Keys.Escape) {
                    btnCancel.PerformClick();
                }
            }
        }
        
        void BtnRegisterLauncherClick(object sender, EventArgs e)
        {
            try {
                FileAssociation.RegisterLink(Application.ExecutablePath);
                SwitchRegisterButtons(true);
            } catch (Exception exc) {
                MessageBox.Show(exc.ToString());
            }
        }
        
        void BtnUnregisterLauncherClick(object sender, EventArgs e)
        {
            try {
                // DeleteSubKeyTree throws when a key is missing, so if .eap is already gone the
                // second key is not deleted, the buttons do not switch and the error is shown.
                Registry.CurrentUser.DeleteSubKeyTree(@"Software\Classes\.eap");
                Registry.CurrentUser.DeleteSubKeyTree(@"Software\Classes\eaLauncher.eap");
                SwitchRegisterButtons(false);
            } catch (Exception exc) {
				MessageBox.Show(exc.ToString());
		    }
        }
        
        void BtnCancelClick(object sender, EventArgs e)
        {
            CloseHandler();
        }
        
        void FLauncherShown(object sender, EventArgs e)
        {
            // With DisplayOnShiftKeyOnly set, a known project is launched at once unless Shift is
            // held when the form is shown; holding Shift, or having no project, shows the form
            // instead.
            if (!Properties.Settings.Default.DisplayOnShiftKeyOnly) {
                Opacity = 100; // now really shown
                Activate();
            } else {
                if ((ModifierKeys & Keys.Shift) != Keys.Shift) { // autostart by pressing shift
                    if (!string.IsNullOrEmpty(lProject.Text)) {
                        // Null sender and arguments are passed because BtnStartClick uses neither.
                        BtnStartClick(null, null);
                        return;
                    }
                }
                Opacity = 100; // now really shown
                Activate();
            }
        }
        
        void BtnRecentFileListClick(object sender, EventArgs e)
        {
			try {
		        RecentFileList rfl = new RecentFileList();
		        rfl.ShowDialog();
			} catch (Exception exc) {
				MessageBox.Show(exc.ToString());
		    }
        }
        
        /// <summary>
        /// close or put to tray
        /// </summary>
        private void CloseHandler()
        {
            // Tray mode keeps the process running with its icon visible; the "show" item or a
            // double-click brings the form back, and "exit" closes it.
            if (Properties.Settings.Default.CloseToTray) {
                ShowInTaskbar           = false;
                notifyIcon1.Visible     = true;
                this.WindowState        = FormWindowState.Minimized;
            } else {
                Close();
            }
        }
        
        /// <summary>
        /// take care by storing last project file
        /// </summary>
        private void RememberLastProject()
        {
            // An empty project is never stored, so clearing the label does not erase the
            // remembered path.
            if (Properties.Settings.Default.RememberLastProject && lProject.Text.Length>0) {
                Properties.Settings.Default.LastProject  = lProject.Text;
                Properties.Settings.Default.Save();
            }
        }
		void ExitToolStripMenuItemClick(object sender, EventArgs e)
		{
			Close();
		}
		void ShowToolStripMenuItemClick(object sender, EventArgs e)
		{
			// The plugins are reread so the list matches the registry as it is now, not as it was
			// before the last start.
			ReadPlugins();
			notifyIcon1.Visible   = false;
			ShowInTaskbar         = true;
		    WindowState           = FormWindowState.Normal;
            Opacity               = 100; // now really shown
		}
        void LOpenFileDialogClick(object sender, EventArgs e)
        {
            // The current project preselects the file in the dialog; cancelling keeps the old
            // value.
            if (lProject.Text.Length > 0)
            {
                openFileDialog.FileName = lProject.Text;
            }
            if( openFileDialog.ShowDialog() == DialogResult.OK)
            {
                lProject.Text = openFileDialog.FileName;
            }
        }
        void LClearClick(object sender, EventArgs e)
        {
            // Only the label is cleared; the remembered LastProject setting stays until a start
            // with another project.
            lProject.Text = "";
        }
		void FLauncherPaint(object sender, PaintEventArgs e)
		{
			// One less than the width and height keeps the rectangle inside the form; the gradient
			// runs left to right from light grey to white.
			Rectangle area                              = new Rectangle(0, 0, Width - 1, Height - 1);
			using (Brush backBrush                      = new LinearGradientBrush(area, Color.FromArgb(224, 224, 224), Color.FromArgb(255, 255, 255), LinearGradientMode.Horizontal )) {
				e.Graphics.FillRectangle(backBrush, area);
			}
		}
		void ClbPluginsItemCheck(object sender, ItemCheckEventArgs e)
		{
		    PluginItem pluginItem = clbPlugins.Items[e.Index] as PluginItem;
			if (pluginItem != null) {
				// ItemCheck fires before the check state changes, so the new state comes from
				// e.NewValue and not from the list box.
				pluginItem.Excluded  = (e.NewValue == CheckState.Unchecked);
			}
		}
		
		/// <summary>
		/// Disposes resources used by this form.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// components owns notifyIcon1 and contextMenuStrip1, so disposing it also removes the
			// tray icon.
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager 	resources                = new System.ComponentModel.ComponentResourceManager(typeof(FLauncher));
			groupBox1 								= new GroupBox();
			clbPlugins 								= new CheckedListBox();
			btnStart 								= new Button();
			btnCancel 								= new Button();
			btnUnregisterLauncher 					= new Button();
			btnRegisterLauncher 					= new Button();
			label1 									= new Label();
			label2 									= new Label();
			lProject 								= new Label();
			lEAPath 								= new Label();
			btnRecentFileList 						= new Button();
			openFileDialog 							= new OpenFileDialog();
			notifyIcon1 							= new NotifyIcon(this.components);
			contextMenuStrip1 						= new ContextMenuStrip(this.components);
            showToolStripMenuItem                   = new ToolStripMenuItem();
            exitToolStripMenuItem                   = new ToolStripMenuItem();
            lOpenFileDialog                         = new Label();
            lClear                                  = new Label();
            groupBox1.SuspendLayout();
            contextMenuStrip1.SuspendLayout();
            SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBox1.BackColor = Color.Transparent;
            this.groupBox1.Controls.Add(this.clbPlugins);
            this.groupBox1.Location = new System.Drawing.Point(12, 61);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(200, 176);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Available Plugins";
            // 
            // clbPlugins
            // 
            this.clbPlugins.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.clbPlugins.CheckOnClick = true;
            this.clbPlugins.FormattingEnabled = true;
            this.clbPlugins.IntegralHeight = false;
            this.clbPlugins.Location = new System.Drawing.Point(7, 20);
            this.clbPlugins.Name = "clbPlugins";
            this.clbPlugins.Size = new System.Drawing.Size(187, 150);
            this.clbPlugins.TabIndex = 0;
            this.clbPlugins.ItemCheck += new ItemCheckEventHandler(this.ClbPluginsItemCheck);
            // 
            // btnStart
            // 
            this.btnStart.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnStart.Location = new System.Drawing.Point(221, 80);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(120, 23);
            this.btnStart.TabIndex = 5;
            this.btnStart.Text = "&Start";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new EventHandler(this.BtnStartClick);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnCancel.Location = new System.Drawing.Point(221, 109);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(120, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.BtnCancelClick);
            // 
            // btnUnregisterLauncher
            // 
            this.btnUnregisterLauncher.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnUnregisterLauncher.Location = new System.Drawing.Point(221, 212);
            this.btnUnregisterLauncher.Name = "btnUnregisterLauncher";
            this.btnUnregisterLauncher.Size = new System.Drawing.Size(120, 23);
            this.btnUnregisterLauncher.TabIndex = 3;
            this.btnUnregisterLauncher.TabStop = false;
            this.btnUnregisterLauncher.Text = "&Unregister Launcher";
            this.btnUnregisterLauncher.UseVisualStyleBackColor = true;
            this.btnUnregisterLauncher.Click += new EventHandler(this.BtnUnregisterLauncherClick);
            // 
            // btnRegisterLauncher
            // 
            this.btnRegisterLauncher.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnRegisterLauncher.Location = new System.Drawing.Point(221, 183);
            this.btnRegisterLauncher.Name = "btnRegisterLauncher";
            this.btnRegisterLauncher.Size = new System.Drawing.Size(120, 23);
            this.btnRegisterLauncher.TabIndex = 4;
            this.btnRegisterLauncher.TabStop = false;
            this.btnRegisterLauncher.Text = "&Register Launcher";
            this.btnRegisterLauncher.UseVisualStyleBackColor = true;
            this.btnRegisterLauncher.Click += new EventHandler(this.BtnRegisterLauncherClick);
            // 
            // label1
            // 
            this.label1.BackColor = Color.Transparent;
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(78, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Project to start:";
            // 
            // label2
            // 
            this.label2.BackColor = Color.Transparent;
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 31);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(75, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "EA Installpath:";
            // 
            // lProject
            // 
            this.lProject.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lProject.BackColor = Color.Transparent;
            this.lProject.Location = new System.Drawing.Point(104, 9);
            this.lProject.Name = "lProject";
            this.lProject.Size = new System.Drawing.Size(200, 13);
            this.lProject.TabIndex = 1;
            this.lProject.Text = "";
            // 
            // lEAPath
            // 
            this.lEAPath.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lEAPath.BackColor = Color.Transparent;
            this.lEAPath.Location = new System.Drawing.Point(104, 31);
            this.lEAPath.Name = "lEAPath";
            this.lEAPath.Size = new System.Drawing.Size(200, 13);
            this.lEAPath.TabIndex = 3;
            this.lEAPath.Text = "...";
            // 
            // btnRecentFileList
            // 
            this.btnRecentFileList.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnRecentFileList.Location = new System.Drawing.Point(221, 154);
            this.btnRecentFileList.Name = "btnRecentFileList";
            this.btnRecentFileList.Size = new System.Drawing.Size(120, 23);
            this.btnRecentFileList.TabIndex = 7;
            this.btnRecentFileList.TabStop = false;
            this.btnRecentFileList.Text = "Recent &Filelist";
            this.btnRecentFileList.UseVisualStyleBackColor = true;
            this.btnRecentFileList.Click += new EventHandler(this.BtnRecentFileListClick);
            // 
            // openFileDialog
            // 
            this.openFileDialog.Filter = "EA projects (*.eap)|*.eap|All files (*.*)|*.*";
            this.openFileDialog.Title = "eaLauncher - Select Project";
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.ContextMenuStrip = this.contextMenuStrip1;
            this.notifyIcon1.Icon = ((Icon)(resources.GetObject("notifyIcon1.Icon")));
            this.notifyIcon1.Text = "eaLauncher";
            this.notifyIcon1.DoubleClick += new EventHandler(this.ShowToolStripMenuItemClick);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] {showToolStripMenuItem, exitToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(103, 48);
            // 
            // showToolStripMenuItem
            // 
            this.showToolStripMenuItem.Name = "showToolStripMenuItem";
            this.showToolStripMenuItem.Size = new System.Drawing.Size(102, 22);
            this.showToolStripMenuItem.Text = "show";
            this.showToolStripMenuItem.Click += new EventHandler(this.ShowToolStripMenuItemClick);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(102, 22);
            this.exitToolStripMenuItem.Text = "exit";
            this.exitToolStripMenuItem.Click += new EventHandler(this.ExitToolStripMenuItemClick);
            // 
            // lOpenFileDialog
            // 
            this.lOpenFileDialog.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lOpenFileDialog.BackColor = Color.Transparent;
            this.lOpenFileDialog.BorderStyle = BorderStyle.FixedSingle;
            this.lOpenFileDialog.AutoSize = true;
            this.lOpenFileDialog.Location = new System.Drawing.Point(310, 9);
            this.lOpenFileDialog.Name = "lOpenFileDialog";
            this.lOpenFileDialog.Size = new System.Drawing.Size(15, 15);
            this.lOpenFileDialog.TabIndex = 8;
            this.lOpenFileDialog.Text = "..";
            this.lOpenFileDialog.Click += new EventHandler(this.LOpenFileDialogClick);
            // 
            // lClear
            // 
            this.lClear.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lClear.BackColor = Color.Transparent;
            this.lClear.BorderStyle = BorderStyle.FixedSingle;
            this.lClear.AutoSize = true;
            this.lClear.Location = new System.Drawing.Point(326, 9);
            this.lClear.Name = "lClear";
            this.lClear.Size = new System.Drawing.Size(14, 15);
            this.lClear.TabIndex = 9;
            this.lClear.Text = "x";
            this.lClear.Click += new EventHandler(this.LClearClick);
            // 
            // FLauncher
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(353, 249);
            this.Controls.Add(this.lClear);
            this.Controls.Add(this.lOpenFileDialog);
            this.Controls.Add(this.btnRecentFileList);
            this.Controls.Add(this.lEAPath);
            this.Controls.Add(this.lProject);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnRegisterLauncher);
            this.Controls.Add(this.btnUnregisterLauncher);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnStart);
            this.Controls.Add(this.groupBox1);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(369, 287);
            this.Name = "FLauncher";
            this.Opacity = 0;
            this.Text = "EA Launcher";
            this.Load += new EventHandler(this.FLauncherLoad);
            this.Paint += new PaintEventHandler(this.FLauncherPaint);
            this.Shown += new EventHandler(this.FLauncherShown);
            this.KeyDown += new KeyEventHandler(this.FLauncherKeyDown);
            this.groupBox1.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            ResumeLayout(false);
            this.PerformLayout();
        }
	}
}
