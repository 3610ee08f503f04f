/*
 * Gives EA's t_template table a typed in-memory form and reads and writes it by SQL. The adapter
 * builds each command in Command, binding values to the question marks in the order given. It then
 * either lets OleDbDataAdapter load the result into a t_templateDataTable or, for
 * UpdateTemplateByID, runs the command straight against the database. The table creates its rows
 * as t_templateRow, so the indexer and the string properties are typed views over the four
 * columns. Connection has to be set before any query method is called.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace SELDAZO.EAAddin.IntegrationArchitect.Plugin.ScriptPro
{
    ///<summary>
    /// Typed data of EA's t_template table.
    ///</summary>
    public class dtTemplate : DataSet
    {
        public class t_templateDataTable : DataTable
        {
            /// <summary>
            /// The four columns match the SELECT list by name, which is how the data adapter places
            /// each result column.
            /// </summary>
            public t_templateDataTable() : base("t_template")
            {
                Columns.Add("TemplateID", typeof(string));
                Columns.Add("TemplateName", typeof(string));
                Columns.Add("TemplateType", typeof(string));
                Columns.Add("Template", typeof(string));
            }

            /// <summary>
            /// The cast holds because every row of this table is made by NewRowFromBuilder; an
            /// index out of range throws.
            /// </summary>
            public t_templateRow this[int index]
            {
                get { return (t_templateRow)Rows[index]; }
            }

            protected override Type GetRowType()
            {
                return typeof(t_templateRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new t_templateRow(builder);
            }
        }

        public class t_templateRow : DataRow
        {
            internal t_templateRow(DataRowBuilder builder) : base(builder)
            {
            }

            /// <summary>
            /// A DBNull cell makes the string cast in this getter, and in the three below, throw
            /// InvalidCastException.
            /// </summary>
            public string TemplateID
            {
                get { return (string)this["TemplateID"]; }
                set { this["TemplateID"] = value; }
            }

            public string TemplateName
            {
                get { return (string)this["TemplateName"]; }
                set { this["TemplateName"] = value; }
            }

            public string TemplateType
            {
                get { return (string)this["TemplateType"]; }
                set { this["TemplateType"] = value; }
            }

            public string Template
            {
                get { return (string)this["Template"]; }
                set { this["Template"] = value; }
            }
        }
    }
}

namespace SELDAZO.EAAddin.IntegrationArchitect.Plugin.ScriptPro.dtTemplateTableAdapters
{
    ///<summary>
    /// Reads and updates t_template on the OLE DB connection that the layer hands in.
    ///</summary>
    public class t_templateTableAdapter
    {
        private const string SqlSelect = "SELECT TemplateID, TemplateName, TemplateType, Template FROM t_template";

        /// <summary>
        /// DbDataAdapter.Fill opens a closed connection and closes it again, but the
        /// ExecuteNonQuery in UpdateTemplateByID needs it already open.
        /// </summary>
        internal OleDbConnection Connection { get; set; }

        /// <summary>
        /// No primary key is set on the table, so filling the same table twice appends every row a
        /// second time; the return is the number of rows added.
        /// </summary>
        public int Fill(dtTemplate.t_templateDataTable dataTable)
        {
            return Fill(dataTable, SqlSelect);
        }

        public int FillByTemplateType(dtTemplate.t_templateDataTable dataTable, string templateType)
        {
            return Fill(dataTable, SqlSelect + " WHERE TemplateType = ?", templateType);
        }

        public dtTemplate.t_templateDataTable GetDataByTemplateType(string templateType)
        {
            var dataTable = new dtTemplate.t_templateDataTable();
            FillByTemplateType(dataTable, templateType);
            return dataTable;
        }

        public dtTemplate.t_templateDataTable GetDataByTemplateName(string templateType, string templateName)
        {
            var dataTable = new dtTemplate.t_templateDataTable();
            Fill(dataTable, SqlSelect + " WHERE TemplateType = ? AND TemplateName = ?", templateType, templateName);
            return dataTable;
        }

        ///<summary>
        /// Returns the number of rows changed.
        ///</summary>
        public int UpdateTemplateByID(string template, string templateID)
        {
            // The arguments bind in the order template, then ID, matching SET before WHERE; a
            // TemplateID with no row gives 0.
            using (var command = Command("UPDATE t_template SET Template = ? WHERE TemplateID = ?", template, templateID))
            {
                return command.ExecuteNonQuery();
            }
        }

        private int Fill(dtTemplate.t_templateDataTable dataTable, string sql, params string[] values)
        {
            using (var command = Command(sql, values))
            {
                return new OleDbDataAdapter(command).Fill(dataTable);
            }
        }

        private OleDbCommand Command(string sql, params string[] values)
        {
            var command = new OleDbCommand(sql, Connection);
            foreach (var value in values)
            {
                // OLE DB matches parameters by position, not by the name "?", so the values must
                // come in the order of the question marks.
                command.Parameters.Add(new OleDbParameter("?", value));
            }

            return command;
        }
    }
}
