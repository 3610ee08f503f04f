/*
 * Models the add-ins shown in the launcher. Each PluginItem pairs a registry subkey name with its
 * hive and an Excluded flag. PluginItems loads names in bulk, marks exclusions from a
 * comma-separated string and turns them back into such a string for each hive. Names match only
 * within one hive, so the same add-in under both hives is two separate entries.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace eaLauncher
{
    class PluginItem
    {
        private RegistryHive    _hive;
        private string          _name;
        private bool            _excluded;
        
        public RegistryHive Hive {
            get { return _hive;     }
            set { _hive = value;    }
        }
        public string Name {
            get { return _name;     }
            set { _name = value;    }
        }
        public bool Excluded {
            get { return _excluded; }
            set { _excluded = value;}
        }
        
        /// <summary>
        /// The list box displays this text, for example "MyAddin (lm)" for a local-machine entry;
        /// any other hive gets " (cu)".
        /// </summary>
        public override string ToString()
        {
            string hs = " (cu)";
            if (Hive == RegistryHive.LocalMachine){
                hs = " (lm)";
            }
            return string.Format("{0}{1}", _name, hs);
        }
    }
    
    class PluginItems : List<PluginItem>
    {
        /// <summary>
        /// adds plugins
        /// </summary>
        /// <param name="items">list of items</param>
        /// <param name="excluded">the exluded state</param>
        /// <param name="hive">the regsitry hive</param>
        public void Add(string[] items, bool excluded, RegistryHive hive)
        {
            if (items != null && items.Length > 0) {
                foreach (string plugin in items)
                {
                    PluginItem pi       = new PluginItem();
                    pi.Excluded         = excluded;
                    pi.Hive             = hive;
                    pi.Name             = plugin;
                    base.Add(pi);
                }
            }
        }
        /// <summary>
        /// excludes items
        /// </summary>
        /// <param name="itemstring">list of excluded items</param>
        /// <param name="hive">the hive</param>
        public void Exclude(string itemstring, RegistryHive hive)
        {
            if (!string.IsNullOrEmpty(itemstring))
            {
                // Split keeps spaces and empty parts, and matching is exact and case-sensitive, so
                // "A, B" marks A but looks for " B"; names not in the list are ignored.
                string[] exclude    = itemstring.Split(new char[]{','});
                foreach (string excl in exclude) {
                    PluginItem pi   = GetByName(excl, hive);
                    if (pi != null) {
                        pi.Excluded = true;
                    }
                }
            }
        }
        /// <summary>
        /// gets the item by name
        /// </summary>
        /// <param name="name"></param>
        /// <param name="hive"></param>
        /// <returns></returns>
        public PluginItem GetByName(string name, RegistryHive hive)
        {
            foreach (PluginItem pi in this) {
                if (pi.Name.Equals(name) && pi.Hive == hive) {
                    return pi;
                }
            }
            return null;
        }
        /// <summary>
        /// gets the excluded items
        /// </summary>
        /// <param name="hive">the hive</param>
        /// <returns></returns>
        public string GetExcludedItems(RegistryHive hive)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (PluginItem pi in this) {
                if (pi.Hive == hive && pi.Excluded) {
                    // Commas go only between names, so excluded A and B give "A,B" and none gives
                    // "", which Exclude reads back the same way.
                    if (sb.Length == 0) {
                        sb.Append(pi.Name);
                    } else {
                        sb.Append("," + pi.Name);
                    }
                }
            }
            return sb.ToString();
        }
    }
}
