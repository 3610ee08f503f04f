namespace SELDAZO.EAAddin.IntegrationArchitect.Plugin.VersionControl
{
    using System;
    using System.IO;

    internal class EaSql
    {
        internal static string GetOleConnectionString(string EAConnectionString)
        {
            if (EAConnectionString.ToLower().Contains(".eap") && File.Exists(EAConnectionString))
            {
                return string.Format("Provider=Microsoft.Jet.OLEDB.4.0; Data Source={0}", EAConnectionString);
            }

            var index = EAConnectionString.IndexOf("Connect=");
            return EAConnectionString.Substring(index + 8);
        }

        internal static string GetODBCConnectionString(string EAConnectionString)
        {
            var result = string.Empty;

            var index = EAConnectionString.IndexOf("Connect=");
            var x = EAConnectionString.Substring(index + 8);

            var r = x.Split(';');
            foreach (var s in r)
            {
                if (s.StartsWith("Data Source="))
                {
                    result = result + "DSN=" + s.Substring(12) + ";";
                }
                else if (s.StartsWith("Password="))
                {
                    result = result + "PWD=" + s.Substring(9) + ";";
                }
                else if (s.StartsWith("User ID="))
                {
                    result = result + "UID=" + s.Substring(8) + ";";
                }
            }

            return result;
        }
    }
}
