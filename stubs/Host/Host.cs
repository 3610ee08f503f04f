/*
 * Stand-in for the host add-in that loads plug-ins such as VersionControlPlugin; no registry serves it.
 * It holds only the members that the plug-in calls, checks no licence and grants none.
 */
using System;
using System.Collections.Generic;
using SELDAZO.EAAddin.IntegrationArchitect.Foundation.Menu;
using SELDAZO.EAAddin.IntegrationArchitect.Foundation.Options;

namespace SELDAZO.EAAddin
{
    /// <summary>
    /// The host as a plug-in sees it: the open repository.
    /// </summary>
    public class IAHost
    {
        public IAHost(EA.Repository repository)
        {
            Repository = repository;
        }

        public EA.Repository Repository { get; }
    }
}

namespace SELDAZO.EAAddin.IntegrationArchitect.Foundation
{
    public abstract class IntegrationArchitectPluginBase
    {
        /// <summary>
        /// Handed in by the host before it calls PluginInit.
        /// </summary>
        public IAHost IAHost { get; set; }

        /// <summary>
        /// The plug-in's menu, which the host shows.
        /// </summary>
        public EAMenuItem MenuItem { get; set; }
    }
}

namespace SELDAZO.EAAddin.IntegrationArchitect.Foundation.Options
{
    public enum MenuLocation
    {
        Sidebar
    }
}

namespace SELDAZO.EAAddin.IntegrationArchitect.Foundation.Menu
{
    public class EAMenuItem
    {
        public EAMenuItem(IAHost host, string name, MenuLocation location)
        {
            Name = name;
            Location = location;
        }

        public EAMenuItem(EAMenuItem parent, string name, MenuLocation location)
        {
            Name = name;
            Location = location;
        }

        public string Name { get; }

        public MenuLocation Location { get; }

        public List<EAMenuItem> SubItems { get; } = new List<EAMenuItem>();

        public event EventHandler Click;

        /// <summary>
        /// Raised by the host when the user chooses the item.
        /// </summary>
        public void PerformClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace LL.Plugin.PluginInterface
{
    public interface IIntegrationArchitectPlugin
    {
        void PluginInit();

        string FunctionGroupDescription { get; }

        string FunctionGroupGUID { get; }

        string GUID { get; }

        string PluginLicenseKey { get; }

        string NeededHostGUID { get; }
    }
}
