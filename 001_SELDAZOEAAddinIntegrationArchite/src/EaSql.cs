/*
 * Converts a repository connection string into an OLE DB or ODBC connection string. Both methods
 * read the text after the "Connect=" marker, while the OLE variant first checks for a local .eap
 * file and uses that path as the data source.
 */
namespace SELDAZO.EAAddin.IntegrationArchitect.Plugin.VersionControl
{
    using System;
    using System.IO;

    internal class EaSql
    {
        internal static string GetOleConnectionString(string EAConnectionString)
        {
            // The ".eap" test ignores case, but the file must also exist; otherwise the string is
            // parsed as a database connection.
            if (EAConnectionString.ToLower().Contains(".eap") && File.Exists(EAConnectionString))
            {
                return string.Format("Provider=Microsoft.Jet.OLEDB.4.0; Data Source={0}", EAConnectionString);
            }

            // The 8 skipped characters are the length of "Connect=", so "X;Connect=Provider=P;Data
            // Source=D" yields "Provider=P;Data Source=D".
            var index = EAConnectionString.IndexOf("Connect=");
            return EAConnectionString.Substring(index + 8);
        }

        internal static string GetODBCConnectionString(string EAConnectionString)
        {
            var result = string.Empty;

            var index = EAConnectionString.IndexOf("Connect=");
            var connectString = EAConnectionString.Substring(index + 8);

            // Segments must begin exactly with the key, with no leading space, or they are
            // dropped. For example, "Data Source=Repo;User ID=u;Password=x" becomes
            // "DSN=Repo;UID=u;PWD=x;".
            var parts = connectString.Split(';');
            foreach (var part in parts)
            {
                if (part.StartsWith("Data Source="))
                {
                    result = result + "DSN=" + part.Substring(12) + ";";
                }
                else if (part.StartsWith("Password="))
                {
                    result = result + "PWD=" + part.Substring(9) + ";";
                }
                else if (part.StartsWith("User ID="))
                {
                    result = result + "UID=" + part.Substring(8) + ";";
                }
            }

            return result;
        }
    }
}
