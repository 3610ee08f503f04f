/*
 * Host example, the host add-in's part only (a stand-in): opens the repository file named on the command line,
 * hands the host to the real VersionControlPlugin, calls PluginInit, lists the menu it got and raises the
 * item that the user chooses (asked for, or given as the second argument).
 */
using System;
using SELDAZO.EAAddin;
using SELDAZO.EAAddin.IntegrationArchitect.Plugin.VersionControl;
using LL.Plugin.PluginInterface;

static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        var repository = new EA.Repository();
        repository.OpenFile(args[0]);
        var plugin = new VersionControlPlugin { IAHost = new IAHost(repository) };
        ((IIntegrationArchitectPlugin)plugin).PluginInit();

        var items = plugin.MenuItem.SubItems;
        Console.WriteLine(plugin.MenuItem.Name);
        for (var i = 0; i < items.Count; i++)
        {
            Console.WriteLine("  {0}: {1}", i + 1, items[i].Name);
        }

        Console.Write("Item to raise (empty to quit): ");
        int choice;
        if (int.TryParse(args.Length > 1 ? args[1] : Console.ReadLine(), out choice) && choice >= 1 && choice <= items.Count)
        {
            items[choice - 1].PerformClick();
        }
    }
}
