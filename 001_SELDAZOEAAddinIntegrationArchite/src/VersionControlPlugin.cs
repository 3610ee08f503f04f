/*
 * Adds a sidebar menu to the host with two entries: one that removes version control from all
 * packages in the host's repository, and one that opens a recent-file-list dialog. PluginInit must
 * run before either click can fire. Each handler reports exceptions through the error memo instead
 * of letting them reach the host. The remaining properties give the host the plugin's identity and
 * licensing values from resources.
 */
using SELDAZO.EAAddin;
using SELDAZO.EAAddin.IntegrationArchitect.Foundation;
using SELDAZO.EAAddin.IntegrationArchitect.Foundation.Menu;
using SELDAZO.EAAddin.IntegrationArchitect.Foundation.Options;
using SELDAZO.EAAddin.IntegrationArchitect.Plugin.VersionControl.Properties;
using LL.Plugin.PluginInterface;
using LL.UserInfo;

namespace SELDAZO.EAAddin.IntegrationArchitect.Plugin.VersionControl
{
    public class VersionControlPlugin : IntegrationArchitectPluginBase, IIntegrationArchitectPlugin
    {
        private EAMenuItem _removeVersionControl;
        private EAMenuItem _editRecentFilelist;

        public void PluginInit()
        {
            // The top-level item is created first because both sub-items take it as their parent.
            MenuItem = new EAMenuItem(IAHost, Resources.MenuName, MenuLocation.Sidebar);

            _removeVersionControl = new EAMenuItem(MenuItem, Resources.RemoveVersionControl, MenuLocation.Sidebar);
            _removeVersionControl.Click += RemoveVersionControlClick;
            MenuItem.SubItems.Add(_removeVersionControl);

            _editRecentFilelist = new EAMenuItem(MenuItem, Resources.EditRecentFilelist, MenuLocation.Sidebar);
            _editRecentFilelist.Click += EditRecentFilelistClick;
            MenuItem.SubItems.Add(_editRecentFilelist);
        }

        private void RemoveVersionControlClick(object sender, System.EventArgs e)
        {
            try
            {
                var removeVersionControl = new RemoveVersionControl();
                // A null repository is passed through as is; RemoveForAllPackages still asks for
                // confirmation and then returns without changes.
                removeVersionControl.RemoveForAllPackages(IAHost.Repository);
            }
            catch (System.Exception error)
            {
                Messages.ErrorMemo(error.Message, error);
            }
        }

        private void EditRecentFilelistClick(object sender, System.EventArgs e)
        {
            try
            {
                var fileListForm = new eaLauncher.RecentFileList();
                // The dialog is modal, so the handler blocks until the user closes it.
                fileListForm.ShowDialog();
            }
            catch (System.Exception error)
            {
                Messages.ErrorMemo(error.Message, error);
            }
        }

        #region Interface for IntegrationArchitect plugin

        /// <summary>
        /// All identity values come from the resource file, so changing them needs no code change
        /// here.
        /// </summary>
        public string FunctionGroupDescription => Resources.PlugFNCGroupDescription;

        public string FunctionGroupGUID => Resources.PluginFunctionGroupID;

        public string GUID => Resources.PlugGuid;

        public string PluginLicenseKey => Resources.PlugLicense;

        public string NeededHostGUID => Resources.PlugHostGuid;

        #endregion
    }
}
