/*
 * Registers the launcher under the current user's classes so that .eap files open with it. The
 * .eap key points to the eaLauncher.eap type, whose open command runs the given executable with
 * the clicked file as "%1", and whose icon is the executable's first icon.
 */
using Microsoft.Win32;


namespace eaLauncher
{
	public class FileAssociation
	{
		private const string CEaLink       = "eaLauncher.eap";
		private const string CEaLongLink   = @"Software\Classes\eaLauncher.eap";
		private const string CEapExt       = @"Software\Classes\.eap";
		private const string CShellNew     = "ShellNew";
		private const string CNullFile     = "NullFile";
		private const string CShell        = "shell";
		private const string COpen         = "open";
		
        public static void RegisterLink(string path)
        {
            RegistryKey rk;
            RegistryKey reg  = Registry.CurrentUser;
            RegistryKey rkEA = reg.OpenSubKey(CEapExt);
            // An existing .eap key is left untouched, so its current default type stays; the
            // ShellNew NullFile entry is created only in this branch.
            if (rkEA == null)
            {
                rkEA = reg.CreateSubKey(    CEapExt);
                rkEA.SetValue(              string.Empty, CEaLink);
                rk = rkEA.CreateSubKey(     CShellNew);
                rk.SetValue(                CNullFile, string.Empty);
                rk = rkEA.CreateSubKey(     CEaLink);
                rk.CreateSubKey(            CShellNew);
            }
            
            RegistryKey rkEaShell = reg.OpenSubKey(CEaLongLink,true);
            if (rkEaShell == null)
            {
                rkEaShell = reg.CreateSubKey(     CEaLongLink);
            }

            RegistryKey rkEaShellRoot = rkEaShell.CreateSubKey(       CShell);
            RegistryKey rkEaOpen      = rkEaShellRoot.CreateSubKey(   COpen);
            rkEaOpen.SetValue(          string.Empty, @"&Open Link");
            RegistryKey rkEaCmd       = rkEaOpen.CreateSubKey(        "command");
            // A path of C:\x\l.exe gives the command "C:\x\l.exe" "%1".
            rkEaCmd.SetValue(           string.Empty, "\"" + path + "\" \"%1\"");
            rkEaCmd                   = rkEaShell.CreateSubKey(       "DefaultIcon");
            rkEaCmd.SetValue(           string.Empty, path + ",0");
        }
	}
}
