/*
 * Strips version control from every controlled package after the user confirms. It first reads the
 * IDs of controlled packages by SQL, then clears the flag for all of them in one SQL update, then
 * visits each package through the object model to remove its version-control flag entries, clear
 * its XML path and unlock its element. A progress dialog counts the steps. Afterwards the user may
 * also reset the stored version-control configuration. The IDs must be collected before the bulk
 * update, because that update leaves no rows with IsControlled = -1 to find.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using EA;
using SELDAZO.EAAddin.IntegrationArchitect.Plugin.VersionControl.Properties;
using LL.UserInfo;
using MessageBox = System.Windows.Forms.MessageBox;

namespace SELDAZO.EAAddin.IntegrationArchitect.Plugin.VersionControl
{
    public class RemoveVersionControl
    {
        private const string SqlFindPackages = "SELECT Package_ID FROM t_package WHERE IsControlled = -1 ORDER BY Parent_ID DESC";
        private const string SqlUpdatePackages = "UPDATE t_package SET IsControlled = 0, 	XMLPath = NULL WHERE IsControlled = -1";
        private const string SqlDeleteVcConfig = "UPDATE t_genopt SET [Option] = '<VCConfigs/>' WHERE AppliesTo='VCConfigs'";

        /// <summary>
        /// The confirmation comes before the null check, so the question is shown even without a
        /// repository; answering anything but Yes does nothing.
        /// </summary>
        internal void RemoveForAllPackages(Repository repository)
        {
            if (MessageBox.Show(Resources.RemoveVersionControl_Remove_Question, Resources.RemoveVersionControl_Remove_Title, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes)
            {
                return;
            }

            if (repository == null)
            {
                return;
            }

            // Holds the package being processed so an error message can name it; it stays 0 if the
            // failure happens before the loop.
            var id = 0;
            try
            {
                var packages = CollectPackages(repository);

                ProgressInfo.Show(Resources.RemoveVersionControl_Remove_Title, "processing packages");
                // One step is for the bulk update and one for each package, so 3 packages give a
                // maximum of 4.
                ProgressInfo.Maximum = packages.Count + 1;

                ProgressInfo.StayOnTop = false;

                ExecuteSqlUpdate(repository, SqlUpdatePackages);
                ProgressInfo.Next();

                Package p;

                foreach (var packageId in packages)
                {
                    id = packageId;
                    p = repository.GetPackageByID(packageId);

                    if (p != null)
                    {
                        RemoveVcFlags(p);
                        p.XMLPath = "";
                        p.IsControlled = false;
                        if (p.Element != null)
                        {
                            p.Element.Locked = false;
                        }

                        p.Update();
                    }

                    ProgressInfo.Next();
                }

                // Keeps the full progress bar on screen for 750 ms before it closes.
                Thread.Sleep(750);

                ProgressInfo.Close();

                if (MessageBox.Show(string.Format(Resources.RemoveVersionControl_RemoveVCConfig, packages.Count), Resources.RemoveVersionControl_Remove_Title, System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                {
                    ExecuteSqlUpdate(repository, SqlDeleteVcConfig);
                }
            }
            catch (Exception ex)
            {
                Messages.ErrorMemo(string.Format("[{0}] {1}", id, ex.Message), ex);
            }
            finally
            {
                // Closing here also covers the error path, so the dialog never stays open after an
                // exception.
                ProgressInfo.Close();
            }
        }

        /// <summary>
        /// SQLQuery returns XML with one Row element per record. Since only Package_ID is selected,
        /// each row's inner text is the ID; non-numeric text makes Convert throw, and the caller's
        /// catch handles it.
        /// </summary>
        private static List<int> CollectPackages(Repository repository)
        {
            var collection = new List<int>();
            var queryResult = repository.SQLQuery(SqlFindPackages);
            var xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(queryResult);

            var results = xmlDoc.GetElementsByTagName("Row");
            foreach (XmlNode result in results)
            {
                collection.Add(Convert.ToInt32(result.InnerText));
            }

            return collection;
        }

        private static void RemoveVcFlags(Package package)
        {
            if (string.IsNullOrEmpty(package.Flags))
            {
                return;
            }

            var flags = new List<string>();
            flags.AddRange(package.Flags.Split(';'));

            bool isModified = false;

            // The loop runs backwards so RemoveAt does not shift entries that are still to be
            // checked. For example, "VCCFG=a;CRC=1;Other=2" becomes "Other=2".
            for (int i = flags.Count - 1; i > -1; i--)
            {
                if (flags[i].StartsWith("VCCFG") || flags[i].StartsWith("CRC"))
                {
                    flags.RemoveAt(i);
                    isModified = true;
                }
            }

            // Flags is rewritten only when an entry was removed; the caller's Update call persists
            // it.
            if (isModified)
            {
                package.Flags = string.Join(";", flags.ToArray());
            }
        }

        /// <summary>
        /// Errors are reported and swallowed, so a failed bulk update does not stop the per-package
        /// pass. The refresh makes the model view reflect the direct database change.
        /// </summary>
        private static void ExecuteSqlUpdate(Repository repository, string sql)
        {
            try
            {
                repository.Execute(sql);
                repository.RefreshModelView(0);
            }
            catch (Exception ex)
            {
                Messages.ErrorMemo(ex.Message, ex);
            }
        }
    }
}
