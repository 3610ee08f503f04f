/*
 * Loads template rows from the repository's database through a typed table adapter that runs on
 * one lazily created OLE DB connection, and serves name, ID and type lookups, text searches and
 * content updates. The connection string is derived from the repository's own connection string.
 * ReadTemplates fills the cached Templates table, which TemplateNamesByType, EnumerateTypes and
 * TemplateIDByName then filter in memory. GetByTemplateType, GetByTemplate, GetRowByName and
 * UpdateTemplateById query the database directly. Dispose closes the shared connection.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.IO;
using System.Data;
using EA;

namespace SELDAZO.EAAddin.IntegrationArchitect.Plugin.ScriptPro
{

    ///<summary>
    /// Implements the Data Layer for the Script Pro Plugin. Encapsulates the access to the underlying Data. Handles the creation
    /// of the proper data objects, as well as the communication of the UI to the underlying Data structure located in the EA database.
    ///</summary>
	public class TemplateDBLayer
	{
        protected bool disposed = false;
        /// <summary>
        /// Supplies the connection string that OpenConnection converts for OLE DB.
        /// </summary>
        EA.Repository repository;

        public TemplateDBLayer(Repository repo)
        {
            this.repository = repo;
        }

        /// <summary>
        /// Passes false, so the finalizer only sets the disposed flag and leaves the connection
        /// untouched.
        /// </summary>
        ~TemplateDBLayer()
        {
            // Finalizer calls Dispose(false)
            Dispose(false);
        }

        public void Dispose()
        {
            // Dispose of unmanaged resources.
            Dispose(true);
            // Suppress finalization.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The connection is closed only on the disposing path, and the flag is set to true on
        /// every call, repeated ones included.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (!this.disposed)
            {
                // If disposing equals true, dispose all managed
                // and unmanaged resources.
                if (disposing)
                {
                    // Dispose managed resources.
                    if (_sqlConnection != null)
                    {
                        if (_sqlConnection.State == ConnectionState.Open)
                            _sqlConnection.Close();
                    }

                    // With the field cleared, a later OpenConnection builds a fresh connection and
                    // rebinds the adapter to it.
                    _sqlConnection = null;
                }
            }
            disposed = true;
        }

        protected EA.Repository Repository
        {
            get { return this.repository; }
            set { this.repository = value; }
        }

        ///<summary>
        /// The typed data of the Templates.
        ///</summary>
        public dtTemplate.t_templateDataTable Templates
        {
            get { return this._templates; }
            set
            {
                this._templates = value;
            }
        }

        ///<summary>
        /// A helper lookup table of the types of templates contained in the database. 
        ///</summary>
        public List<string> Ttypes
        {
            get { return this._ttypes; }
            set { this._ttypes = value; }
        }

        ///<summary>
        /// Returns whether the connection to the database is currently opens. 
        ///</summary>
        public bool IsConnected
        {
            get
            {
                // False while no connection has been created by OpenConnection, or after Dispose
                // has cleared it.
                if (_sqlConnection != null && _sqlConnection.State == ConnectionState.Open)
                    return true;
                else
                    return false;
            }
        }


        ///<summary>
        /// Opens the connection, based on the current database.
        ///</summary>
        private bool OpenConnection()
        {
            if (repository == null)
                throw new ArgumentNullException("Repository is null");

            // The connection is created once and bound to the adapter, so every adapter query
            // after this runs on it.
            if (_sqlConnection == null)
            {
                 _sqlConnection = new OleDbConnection(this.GetOleConnectionString(repository.ConnectionString));
                _adapter.Connection = _sqlConnection;
            }

            // Only Closed or Broken connections are reopened; an already open connection is reused
            // as is.
            if (_sqlConnection.State == ConnectionState.Closed || _sqlConnection.State == ConnectionState.Broken)
                _sqlConnection.Open();

            return IsConnected;
        }


        ///<summary>
        /// Converts the EA Connectionstring into a proper OLEDB connectionstring for the ADO.NET data adapter 
        ///</summary>
        ///<param name="EAConnectionString">The Connection string of the EA Repository.</param>
        private string GetOleConnectionString(string EAConnectionString)
        {
            string cString;
            string nonOleModifier;

            // The check ignores case and requires the file to exist. For example, an existing
            // "C:\models\a.eap" yields "Provider=Microsoft.Jet.OLEDB.4.0; Data
            // Source=C:\models\a.eap".
            if (EAConnectionString.ToLower().Contains(".eap") && File.Exists(EAConnectionString))
            {
                cString = string.Format("Provider=Microsoft.Jet.OLEDB.4.0; Data Source={0}", EAConnectionString);
            }
            else
            {
                nonOleModifier = "Connect=";
                // For "DB --- Connect=Provider=SQLOLEDB;..." IndexOf returns 7, and adding the 8
                // characters of "Connect=" gives 15, so the substring is "Provider=SQLOLEDB;...".
                // If "Connect=" is absent, the whole string is passed on.
                int startIndex = EAConnectionString.IndexOf(nonOleModifier);
                startIndex = startIndex < 0 ? 0 : startIndex + nonOleModifier.Length;

                //Attention the EA connectionstring contains 8 character constant preceeding the actual connectionstring
                cString = EAConnectionString.Substring(startIndex);
            }

            return cString;
        }

        ///<summary>
        /// Escapes single quotes for use inside a DataTable filter expression
        ///</summary>
        private static string EscapeFilterValue(string value)
        {
            // Null passes through unchanged. Otherwise "it's" becomes "it''s", so the quoted
            // filter expression stays well formed.
            return value == null ? value : value.Replace("'", "''");
        }


        ///<summary>
        /// Returns a List filled with the templates, identified by name, of the given template type
        ///</summary>
        /// <param name="byType">The type of the template to return</param>
        /// <param name="trim">True, if the full template name should be trimmed </param>
        public List<string> TemplateNamesByType(string byType, bool trim)
        {
            List<string> retVal = new List<string>();

            // Filters the cached table, so ReadTemplates must have filled it. Rows appear in the
            // order Select returns them.
            DataRow[] dr = _templates.Select("TemplateType = '" + EscapeFilterValue(byType) + "'");
            dtTemplate.t_templateRow tr;

            foreach (DataRow row in dr)
            {
                tr = row as dtTemplate.t_templateRow;

                // Removes every space, not only the leading and trailing ones: "My Template"
                // becomes "MyTemplate".
                if (trim == true)
                {
                    // trim off spaces
                    retVal.Add(tr.TemplateName.Replace(" ", ""));
                }
                else
                {
                    retVal.Add(tr.TemplateName);
                }
            }

            return retVal;
        }

        ///<summary>
        /// Goes through the entire template Database and finds all the unique types of templates. Stores this
        /// information in the list Ttypes
        ///</summary>
        public void EnumerateTypes()
        {
            // Clearing first keeps repeated calls from accumulating types. The list is left empty
            // when the exception below is thrown.
            _ttypes.Clear();

            if (_templates == null || _templates.Rows.Count == 0)
                throw new ApplicationException("Could not find any modified template in DB!");

            // Types are kept in order of first appearance, and each type is added once.
            foreach (dtTemplate.t_templateRow pRow in _templates.Rows)
            {
                string type = pRow.TemplateType;

                if (!_ttypes.Contains(type))
                {
                    _ttypes.Add(type);
                }
            }
        }


        ///<summary>
        /// Returns the TemplateId of the Template that belongs to the given template type  and name 
        ///</summary>
        ///<param name="name">The name of the Template in question</param>
        ///<param name="byType">The type of template</param>
        public string TemplateIDByName(string byType, string name)
        {
            DataRow[] dr = _templates.Select("TemplateType = '" + EscapeFilterValue(byType) + "'");
            dtTemplate.t_templateRow tr;

            foreach (DataRow row in dr)
            {
                tr = row as dtTemplate.t_templateRow;

                // The match is exact and case-sensitive, and the first matching row wins. When
                // nothing matches, string.Empty is returned.
                if (tr.TemplateName.Equals(name))
                {
                    return tr.TemplateID;
                }
            }

            return string.Empty;

        }

        ///<summary>
        /// Reads the templates from the database and places them into the typed data structure called Templates
        ///</summary>
        ///<param name="byType">An optional Parameter that can be used to restrict the read action to only the templates of one type of templates. </param>
        public void ReadTemplates(string byType)
        {
            // Any previously cached rows are discarded, so Templates reflects only this read.
            if (_templates != null)
            {
                _templates.Clear();
                _templates = null;
            }


            _templates = new dtTemplate.t_templateDataTable();

            if (!OpenConnection())
                throw new DataException("Could not connect to database");

            // An empty string loads every template and any other value restricts the load to that
            // type. byType must not be null, because its Length is read here.
            if (byType.Length == 0)
            {
                _adapter.Fill(_templates);
            }
            else
            {
                _adapter.FillByTemplateType(_templates, byType);
            }
        }

        ///<summary>
        /// Returns the template data types, based on the TemplateType
        ///</summary>
        ///<param name="byType">The templateType</param>
        public dtTemplate.t_templateDataTable GetByTemplateType(string byType)
        {
            if (!OpenConnection())
                throw new DataException("Could not connect to database");

            // Returns a new table from the database; the cached Templates table is not touched.
            return _adapter.GetDataByTemplateType(byType);
        }

        ///<summary>
        /// Returns the TemplateData of all templates of the given type that contain the SearchTerm
        ///</summary>
        ///<param name="byType">The templateType</param>
        ///<param name="searchTerm">The term to look for</param>
        public dtTemplate.t_templateDataTable GetByTemplate(string byType, string searchTerm)
        {
            dtTemplate.t_templateDataTable retVal = null;

            if (!OpenConnection())
                throw new DataException("Could not connect to database");

            retVal = _adapter.GetDataByTemplateType(byType);

            // Walks backwards because RemoveAt shifts later rows down, which would skip rows in a
            // forward loop. The Contains test is ordinal and case-sensitive, so searching "Foo"
            // drops rows that contain only "foo".
            for (int i = retVal.Rows.Count - 1; i >= 0; i--)
            {
                if (retVal[i].Template.Contains(searchTerm) == false)
                {
                    retVal.Rows.RemoveAt(i);
                }
            }

            return retVal;
        }

        ///<summary>
        /// Returns the DBrow of a given template identified by type and name
        ///</summary>
        /// <param name="byType">The templateType</param>
        /// <param name="templateName">The template Name</param>
        public dtTemplate.t_templateRow GetRowByName(string byType, string templateName)
        {
            dtTemplate.t_templateRow retval = null;

            if (!OpenConnection())
                throw new DataException("Could not connect to database");

            // Only the first returned row is used. The method returns null when the query yields
            // no table or no rows.
            dtTemplate.t_templateDataTable td = _adapter.GetDataByTemplateName(byType, templateName);

            if (td != null)
            {
                if (td.Rows.Count > 0)
                {
                    retval = td.Rows[0] as dtTemplate.t_templateRow;
                }
            }

            return retval;
        }


        ///<summary>
        /// Updates the content of a template selected by ID
        ///</summary>
        ///<param name="templateID">The ID of the template to update</param>
        ///<param name="content">The new content of the template</param>
        public bool UpdateTemplateById(string templateID, string content)
        {
            if (!OpenConnection())
                throw new DataException("Could not connect to database");

            // Arguments are passed content first and ID second, matching the adapter method's
            // parameter order. The result is true when at least one row was changed, and false
            // when no template has that ID.
            return (_adapter.UpdateTemplateByID(content, templateID) > 0);
        }


        /// <summary>
        /// Null until ReadTemplates runs, and replaced with a new table on each read.
        /// </summary>
        private dtTemplate.t_templateDataTable _templates;

        /// <summary>
        /// Created together with the layer; OpenConnection replaces its connection with the shared
        /// one before any query runs.
        /// </summary>
        private dtTemplateTableAdapters.t_templateTableAdapter _adapter = new dtTemplateTableAdapters.t_templateTableAdapter();

        private OleDbConnection _sqlConnection = null;
 
        /// <summary>
        /// Filled by EnumerateTypes with distinct template types.
        /// </summary>
        private List<string> _ttypes = new List<string>();
	}
}
