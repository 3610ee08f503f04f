using System;
using Microsoft.Win32;

namespace eaLauncher
{
    static class AccessRegistry
    {
        internal const string CRegPathExclude = "Software\\Sparx Systems\\EA400\\EA\\OPTIONS";
        internal const string CKeyNameExclude = "ExcludeAddins";
        /// <summary>
        /// the path for addins
        /// </summary>
        internal const string CRegPathAddins  = "Software\\Sparx Systems\\EAAddins";
        /// <summary>
        /// the path of the recent project files
        /// </summary>
        internal const string CRegPathRecent  = "Software\\Sparx Systems\\EA400\\EA\\Recent";
        /// <summary>
        /// test for registered eap file extension
        /// </summary>
        /// <returns>true - if extension registered, otherwise false</returns>
        internal static bool LauncherIsRegistered()
        {
        	const string regStr = @"Software\Classes\eaLauncher.eap";
        	try {
        		using (RegistryKey rkEA    = Registry.CurrentUser.OpenSubKey(regStr)) {
                	return !(null == rkEA);
        		}
			} catch (Exception ex) {
				Console.WriteLine(ex.ToString());
			}
        	return false;
        }
        /// <summary>
        /// read the installation directory of ea
        /// </summary>
        /// <returns></returns>
        internal static string ReadInstallPath()
        {
        	const string regStr = @"Software\Sparx Systems\EA400\EA";
        	try {
        		using (RegistryKey rkEA  = Registry.CurrentUser.OpenSubKey(regStr)) {
	                if (rkEA != null)
	                {
	                    string  path = rkEA.GetValue("Install Path", "").ToString();
	                    return  System.IO.Path.Combine(path, "EA.exe");
	                }
	        	}
			} catch (Exception exc) {
				Console.WriteLine(exc.ToString());
			}
            return "";
        }
        /// <summary>
        /// read the excluded addins
        /// </summary>
        /// <param name="hive">the hive</param>
        /// <param name="regPathEx">the reg path</param>
        /// <param name="keyNameEx">the key name</param>
        /// <returns></returns>
        internal static string ReadRegistryExcluded(RegistryHive hive, string regPathEx, string keyNameEx)
        {
            try
            {
                if (hive == RegistryHive.CurrentUser) {
                	using (RegistryKey rkEA    = Registry.CurrentUser.OpenSubKey(regPathEx)) {
                        if (rkEA != null)
                        {
                            return rkEA.GetValue(keyNameEx, "").ToString();
                        }
                    }
                }
            }
            catch (Exception exc)
            {
            	Console.WriteLine(exc.ToString());
            }
            return "";
        }
		/// <summary>
		/// reads the installed addins
		/// </summary>
		/// <param name="hive">hive whicxh should be handled</param>
		/// <param name="regPathEx">path</param>
		/// <returns></returns>
		internal static string[] ReadRegistryInstalled(RegistryHive hive, string regPathEx)
		{
			try
		    {
		        if (hive == RegistryHive.CurrentUser) {
		        	using (RegistryKey rkEA    = Registry.CurrentUser.OpenSubKey(regPathEx)) {
		                if (rkEA != null)
		                {
		                    return rkEA.GetSubKeyNames();
		                }
		            }
		        }
		    }
		    catch (Exception exc)
		    {
		    	Console.WriteLine(exc.ToString());
		    }
		    return null;
		}
    }
}
