/*
 * Tests VersionControlPlugin through its menu items, with Helpers.Answering supplying dialog
 * results in order and returning the texts that were shown. Init opens the repository file,
 * attaches an IAHost and calls PluginInit, which has to run before MenuItem is read. The effects
 * on the repository are then checked with Helpers.Scalar queries against its tables.
 */
using System.Linq;
using System.Windows.Forms;
using EA;
using SELDAZO.EAAddin;
using SELDAZO.EAAddin.IntegrationArchitect.Plugin.VersionControl;
using Xunit;

public class VersionControlPluginTests
{
    private static VersionControlPlugin Init(string file)
    {
        var repository = new Repository();
        repository.OpenFile(file);
        var plugin = new VersionControlPlugin { IAHost = new IAHost(repository) };
        plugin.PluginInit();
        return plugin;
    }

    [Fact]
    public void PluginInitBuildsTheMenu()
    {
        var plugin = Init(Helpers.NewRepository());
        Assert.Equal("Version Control", plugin.MenuItem.Name);
        // The second entry keeps its German name "Editieren".
        Assert.Equal(new[] { "Remove Version Control", "Editieren" }, plugin.MenuItem.SubItems.Select(i => i.Name));
    }

    [Fact]
    public void RemoveClearsControlledPackagesAndTheConfigOnYes()
    {
        var file = Helpers.NewRepository();
        // Removal asks twice, and both answers are Yes, so two dialogs are expected.
        var shown = Helpers.Answering(() => Init(file).MenuItem.SubItems[0].PerformClick(), DialogResult.Yes, DialogResult.Yes);
        Assert.Equal(2, shown.Count);
        Assert.Equal("0", Helpers.Scalar(file, "SELECT COUNT(*) FROM t_package WHERE IsControlled <> 0 OR XMLPath <> ''"));
        // These are the expected flags of every package above ID 1 after removal, joined with "|".
        Assert.Equal("isModel=0;|LCK=1;|CRC=5;", Helpers.Scalar(file, "SELECT group_concat(PackageFlags, '|') FROM t_package WHERE Package_ID > 1"));
        // Object locks are not cleared; one locked object remains.
        Assert.Equal("1", Helpers.Scalar(file, "SELECT sum(Locked) FROM t_object"));
        Assert.Equal("<VCConfigs/>", Helpers.Scalar(file, "SELECT [Option] FROM t_genopt WHERE AppliesTo = 'VCConfigs'"));
    }

    [Fact]
    public void NoLeavesTheRepositoryAsItIs()
    {
        var file = Helpers.NewRepository();
        // Answering No to the first question keeps both controlled packages at IsControlled = -1.
        Helpers.Answering(() => Init(file).MenuItem.SubItems[0].PerformClick(), DialogResult.No);
        Assert.Equal("2", Helpers.Scalar(file, "SELECT COUNT(*) FROM t_package WHERE IsControlled = -1"));
    }

    [Fact]
    public void AnErrorIsReportedThroughErrorMemo()
    {
        var file = Helpers.NewRepository();
        // Dropping t_package makes the removal fail, and the database error becomes the last text
        // shown, answered with OK.
        Helpers.Scalar(file, "DROP TABLE t_package");
        var shown = Helpers.Answering(() => Init(file).MenuItem.SubItems[0].PerformClick(), DialogResult.Yes, DialogResult.OK);
        Assert.Contains("no such table", shown.Last());
    }

    [Fact]
    public void EditierenOpensTheRecentFileList()
    {
        var shown = Helpers.Answering(() => Init(Helpers.NewRepository()).MenuItem.SubItems[1].PerformClick(), DialogResult.Cancel);
        Assert.Equal(new[] { "Recent Filelist" }, shown);
    }
}
