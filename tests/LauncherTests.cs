/*
 * Drives the launcher's FLauncher window, its recent-file dialog, the file association and
 * PluginItems, with a fresh registry and fresh settings for each test. The constructor clears the
 * Sparx Systems and Classes keys, resets Settings.Default and installs a fake EA whose script
 * records its arguments. The tests act on private controls through Helpers.Get and Helpers.Call
 * and answer modal dialogs with Helpers.Answering. They check the registry, the saved settings and
 * the "started" file. Dispose disposes every form still open, so the next test's Answering finds
 * none of them.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using eaLauncher;
using Microsoft.Win32;
using Xunit;
using Settings = eaLauncher.Properties.Settings;

public class LauncherTests : IDisposable
{
    private const string Ea = @"Software\Sparx Systems\EA400\EA";
    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets its own EA folder and repository
    /// file.
    /// </summary>
    private readonly string _ea = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
    private readonly string _project = Helpers.NewRepository();

    /// <summary>
    /// EA installed in _ea as a script that writes its arguments to the file "started"; add-ins a, b and c (Mono's registry keeps subkey names in lower case), with b excluded.
    /// </summary>
    public LauncherTests()
    {
        // With false, a key that is not there raises no exception.
        Registry.CurrentUser.DeleteSubKeyTree(@"Software\Sparx Systems", false);
        Registry.CurrentUser.DeleteSubKeyTree(@"Software\Classes", false);
        // Reset brings back the defaults from Settings.Designer: RememberLastProject and
        // RequiresEAProjectToStart true, LastProject empty, DisplayOnShiftKeyOnly and CloseToTray
        // false.
        Settings.Default.Reset();
        Directory.CreateDirectory(_ea);
        var exe = Path.Combine(_ea, "EA.exe");
        File.WriteAllText(exe, "#!/bin/sh\necho \"$@\" > \"$(dirname \"$0\")/started\"\n");
        // WaitForExit makes sure the script is executable before any test starts it.
        Process.Start("chmod", "+x \"" + exe + "\"").WaitForExit();
        Registry.CurrentUser.CreateSubKey(Ea).SetValue("Install Path", _ea);
        foreach (var addin in new[] { "a", "b", "c" })
        {
            Registry.CurrentUser.CreateSubKey(AccessRegistry.CRegPathAddins + @"\" + addin);
        }

        Registry.CurrentUser.CreateSubKey(AccessRegistry.CRegPathExclude).SetValue(AccessRegistry.CKeyNameExclude, "b");
    }

    public void Dispose()
    {
        // ToList copies the forms first, since disposing a form removes it from
        // Application.OpenForms during the loop.
        foreach (var form in Application.OpenForms.Cast<Form>().ToList())
        {
            form.Dispose();
        }
    }

    private static FLauncher Open(params string[] args)
    {
        var launcher = new FLauncher(args);
        launcher.Show();
        // DoEvents lets the window's pending messages run before the test reads its controls.
        Application.DoEvents();
        return launcher;
    }

    private static string Text(FLauncher launcher, string label)
    {
        return Helpers.Get<Label>(launcher, label).Text;
    }

    private static void Click(FLauncher launcher, string label)
    {
        // Invokes the label's protected OnClick, which raises its Click event as a mouse click
        // would.
        Helpers.Call(Helpers.Get<Label>(launcher, label), "OnClick", EventArgs.Empty);
    }

    private static void Press(FLauncher launcher, Keys key)
    {
        Helpers.Call(launcher, "OnKeyDown", new KeyEventArgs(key));
    }

    /// <summary>
    /// The tests do not rely on registry enumeration order, so items are compared sorted.
    /// </summary>
    private static string[] Sorted(System.Collections.IEnumerable items)
    {
        return items.Cast<object>().Select(i => i.ToString()).OrderBy(i => i).ToArray();
    }

    private static string[] Excluded()
    {
        // Empty entries are dropped, so an empty exclusion string gives an empty array.
        return Sorted(AccessRegistry.ReadRegistryExcluded(RegistryHive.CurrentUser, AccessRegistry.CRegPathExclude, AccessRegistry.CKeyNameExclude).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
    }

    /// <summary>
    /// The arguments that EA was started with, waiting for them a while; null if it was not started.
    /// </summary>
    private string Started(int tries = 100)
    {
        var file = Path.Combine(_ea, "started");
        // Polls up to tries times 100 ms (10 s by default) until the file exists and is not empty,
        // since the shell may create it before echo writes; Trim drops echo's newline.
        for (var i = 0; i < tries && !(File.Exists(file) && new FileInfo(file).Length > 0); i++)
        {
            Thread.Sleep(100);
        }

        return File.Exists(file) ? File.ReadAllText(file).Trim() : null;
    }

    [Fact]
    public void TheWindowShowsProjectEaPathAndAddinsWithTheExcludedUnchecked()
    {
        var launcher = Open(_project);
        Assert.Equal(_project, Text(launcher, "lProject"));
        Assert.Equal(Path.Combine(_ea, "EA.exe"), Text(launcher, "lEAPath"));
        var plugins = Helpers.Get<CheckedListBox>(launcher, "clbPlugins");
        Assert.Equal(new[] { "a (cu)", "b (cu)", "c (cu)" }, Sorted(plugins.Items));
        // b is unchecked because the constructor wrote it as the exclusion value.
        Assert.Equal(new[] { "a (cu)", "c (cu)" }, Sorted(plugins.CheckedItems));
    }

    [Fact]
    public void EnterWritesTheAddinsStartsEaShowsTheSplashAndRemembersTheProject()
    {
        var launcher = Open(_project);
        var plugins = Helpers.Get<CheckedListBox>(launcher, "clbPlugins");
        for (var i = 0; i < plugins.Items.Count; i++)
        {
            // Only b is left checked, so a and c must become the exclusion.
            plugins.SetItemChecked(i, plugins.Items[i].ToString() == "b (cu)");
        }

        string splash = null;
        // The splash is the first modal dialog; its label text is read, and OK closes it.
        Helpers.Answering(() => Press(launcher, Keys.Return), (Action<Form>)(form => { splash = form.Controls[0].Text; form.DialogResult = DialogResult.OK; }));
        Assert.Contains(_project, splash);
        Assert.Equal(new[] { "a", "c" }, Excluded());
        Assert.Equal(_project, Started());
        Assert.True(launcher.IsDisposed);
        // Reload rereads the stored settings, so this shows that LastProject was saved, not only
        // set in memory.
        Settings.Default.Reload();
        Assert.Equal(_project, Settings.Default.LastProject);
        Assert.Equal(_project, Text(Open(), "lProject"));
    }

    [Fact]
    public void StartWithEveryAddinCheckedClearsTheExclusion()
    {
        var launcher = Open(_project);
        var plugins = Helpers.Get<CheckedListBox>(launcher, "clbPlugins");
        // Checking b as well leaves every add-in checked.
        plugins.SetItemChecked(plugins.Items.Cast<object>().ToList().FindIndex(i => i.ToString() == "b (cu)"), true);
        Helpers.Answering(() => Helpers.Get<Button>(launcher, "btnStart").PerformClick(), DialogResult.OK);
        Assert.Empty(Excluded());
    }

    [Fact]
    public void StartWithoutEaOrWithoutProjectSaysWhyAndStartsNothing()
    {
        var launcher = Open(_project);
        Click(launcher, "lClear");
        // With no project, Enter shows a dialog titled "eaLauncher - Select Project", answered
        // Cancel, and then the no-file message, answered OK.
        var shown = Helpers.Answering(() => Press(launcher, Keys.Return), DialogResult.Cancel, DialogResult.OK);
        Assert.Equal(new[] { "eaLauncher - Select Project", eaLauncher.Properties.Resources.msgNoEapFileSelected }, shown);
        // A launcher opened without arguments shows the same two dialogs, because LastProject was
        // reset to empty.
        Assert.Equal(shown, Helpers.Answering(() => Press(Open(), Keys.Return), DialogResult.Cancel, DialogResult.OK));

        // Without the EA key the install path is gone, so the only dialog is the EA-not-found
        // message. Started(1) waits 100 ms once, and the first launcher stays open.
        Registry.CurrentUser.DeleteSubKeyTree(Ea);
        shown = Helpers.Answering(() => Press(Open(_project), Keys.Return), DialogResult.OK);
        Assert.Equal(new[] { eaLauncher.Properties.Resources.msgEaNotFound }, shown);
        Assert.Null(Started(1));
        Assert.False(launcher.IsDisposed);
    }

    [Fact]
    public void RegisterAndUnregisterSwitchTheButtonsAndTheAssociation()
    {
        var launcher = Open(_project);
        var register = Helpers.Get<Button>(launcher, "btnRegisterLauncher");
        var unregister = Helpers.Get<Button>(launcher, "btnUnregisterLauncher");
        Assert.True(register.Enabled && !unregister.Enabled);
        register.PerformClick();
        Assert.True(unregister.Enabled && !register.Enabled);
        Assert.Equal("eaLauncher.eap", Registry.CurrentUser.OpenSubKey(@"Software\Classes\.eap").GetValue(""));
        Assert.Equal("\"" + Application.ExecutablePath + "\" \"%1\"", Registry.CurrentUser.OpenSubKey(@"Software\Classes\eaLauncher.eap\shell\open\command").GetValue(""));
        // A new launcher reads the association from the registry, so it opens with Unregister
        // enabled.
        Assert.True(Helpers.Get<Button>(Open(_project), "btnUnregisterLauncher").Enabled);
        unregister.PerformClick();
        Assert.True(register.Enabled && !unregister.Enabled);
        Assert.Null(Registry.CurrentUser.OpenSubKey(@"Software\Classes\.eap"));
        Assert.Null(Registry.CurrentUser.OpenSubKey(@"Software\Classes\eaLauncher.eap"));
    }

    [Fact]
    public void RegisterLinkKeepsAnotherProgramsEapAssociation()
    {
        Registry.CurrentUser.CreateSubKey(@"Software\Classes\.eap").SetValue("", "Other.eap");
        FileAssociation.RegisterLink("/opt/eaLauncher.exe");
        Assert.Equal("Other.eap", Registry.CurrentUser.OpenSubKey(@"Software\Classes\.eap").GetValue(""));
        // The icon value is the executable path with ",0" appended.
        Assert.Equal("/opt/eaLauncher.exe,0", Registry.CurrentUser.OpenSubKey(@"Software\Classes\eaLauncher.eap\DefaultIcon").GetValue(""));
    }

    [Fact]
    public void ARemovedRecentFileIsGoneAfterSaveAndKeptAfterCancel()
    {
        var recent = Registry.CurrentUser.CreateSubKey(AccessRegistry.CRegPathRecent);
        recent.SetValue("File0", "a.eap");
        recent.SetValue("File1", "b.eap");
        var launcher = Open(_project);
        // Cancel runs first and saves nothing, so the second run lists a.eap again; Save then
        // deletes File0 and leaves File1.
        foreach (var button in new[] { "btnCancel", "btnSave" })
        {
            var shown = Helpers.Answering(() => Helpers.Get<Button>(launcher, "btnRecentFileList").PerformClick(), (Action<Form>)(form =>
            {
                var files = Helpers.Get<ListBox>(form, "lbFiles");
                files.SelectedIndex = files.Items.IndexOf("a.eap");
                Helpers.Get<Button>(form, "btnRemove").PerformClick();
                Helpers.Get<Button>(form, button).PerformClick();
            }));
            Assert.Equal(new[] { "Recent Filelist" }, shown);
        }

        Assert.Equal(new[] { "File1" }, Registry.CurrentUser.OpenSubKey(AccessRegistry.CRegPathRecent).GetValueNames());
    }

    [Fact]
    public void DotsChooseAProjectAndXClearsIt()
    {
        var launcher = Open(_project);
        var other = Helpers.NewRepository();
        // The file dialog is answered by typing the other repository's path and accepting.
        Helpers.Answering(() => Click(launcher, "lOpenFileDialog"), Helpers.ChooseFile(other));
        Assert.Equal(other, Text(launcher, "lProject"));
        Click(launcher, "lClear");
        Assert.Equal("", Text(launcher, "lProject"));
    }

    [Fact]
    public void EscClosesOrGoesToTheTrayWhereShowAndExitWork()
    {
        var launcher = Open(_project);
        Press(launcher, Keys.Escape);
        Assert.True(launcher.IsDisposed);

        Settings.Default.CloseToTray = true;
        launcher = Open(_project);
        var icon = Helpers.Get<NotifyIcon>(launcher, "notifyIcon1");
        // With CloseToTray, Escape hides the window to the tray icon instead of closing it.
        Press(launcher, Keys.Escape);
        Assert.True(icon.Visible && !launcher.ShowInTaskbar && !launcher.IsDisposed);
        Helpers.Get<ToolStripMenuItem>(launcher, "showToolStripMenuItem").PerformClick();
        Assert.True(!icon.Visible && launcher.ShowInTaskbar && launcher.WindowState == FormWindowState.Normal);
        Helpers.Get<ToolStripMenuItem>(launcher, "exitToolStripMenuItem").PerformClick();
        Assert.True(launcher.IsDisposed);
    }

    [Fact]
    public void DisplayOnShiftKeyOnlyStartsAtOnce()
    {
        Settings.Default.DisplayOnShiftKeyOnly = true;
        // With DisplayOnShiftKeyOnly, opening the launcher starts EA without Enter; OK answers the
        // splash.
        Helpers.Answering(() => Open(_project), DialogResult.OK);
        Assert.Equal(_project, Started());
    }

    [Fact]
    public void WithoutRememberLastProjectTheProjectIsNotSaved()
    {
        Settings.Default.RememberLastProject = false;
        Helpers.Answering(() => Press(Open(_project), Keys.Return), DialogResult.OK);
        Assert.Equal(_project, Started());
        Settings.Default.Reload();
        // With RememberLastProject off, the stored LastProject stays at its reset value, empty.
        Assert.Equal("", Settings.Default.LastProject);
    }

    [Fact]
    public void TheExclusionStringIsPerHiveAndCommaJoined()
    {
        var items = new PluginItems();
        items.Add(new[] { "A", "B" }, false, RegistryHive.CurrentUser);
        items.Add(new[] { "B" }, false, RegistryHive.LocalMachine);
        // Exclusions are kept per hive: B is excluded for CurrentUser only, X was never added and
        // does not appear, and LocalMachine's string stays empty.
        items.Exclude("B,X", RegistryHive.CurrentUser);
        Assert.Equal("", items.GetExcludedItems(RegistryHive.LocalMachine));
        items.Exclude("A", RegistryHive.CurrentUser);
        // A second Exclude adds to the first rather than replacing it, giving the comma-joined
        // "A,B".
        Assert.Equal("A,B", items.GetExcludedItems(RegistryHive.CurrentUser));
    }
}
