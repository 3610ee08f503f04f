/*
 * Stand-in for System.Data.OleDb, which Mono does not implement: the connection, command, data adapter and
 * parameter as far as TemplateDBLayer's table adapter uses them. It takes an OLE DB connection string
 * ("Provider=...; Data Source=<repository file>") and hands the work on to SQLite on that file, the
 * repository file of the EA stand-in (stubs/schema.sql). Compiled into the library, in place of System.Data's.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    internal class OleDbConnection : IDisposable
    {
        internal readonly SqliteConnection Sqlite;

        public OleDbConnection(string connectionString)
        {
            var dataSource = new DbConnectionStringBuilder { ConnectionString = connectionString }["Data Source"];
            Sqlite = new SqliteConnection("Data Source=" + dataSource + ";FailIfMissing=True");
        }

        public ConnectionState State => Sqlite.State;

        public void Open() => Sqlite.Open();

        public void Close() => Sqlite.Close();

        public void Dispose() => Sqlite.Dispose();
    }

    internal class OleDbParameter
    {
        public OleDbParameter(string name, object value)
        {
            ParameterName = name;
            Value = value;
        }

        public string ParameterName { get; }

        public object Value { get; }
    }

    /// <summary>
    /// Parameters are positional, as the question marks of OLE DB's SQL are.
    /// </summary>
    internal class OleDbCommand : IDisposable
    {
        internal readonly SqliteCommand Sqlite;

        public OleDbCommand(string sql, OleDbConnection connection)
        {
            Sqlite = new SqliteCommand(sql, connection.Sqlite);
        }

        public List<OleDbParameter> Parameters { get; } = new List<OleDbParameter>();

        public int ExecuteNonQuery() => Prepared().ExecuteNonQuery();

        internal SqliteCommand Prepared()
        {
            Sqlite.Parameters.Clear();
            foreach (var parameter in Parameters)
            {
                Sqlite.Parameters.Add(new SqliteParameter { Value = parameter.Value });
            }

            return Sqlite;
        }

        public void Dispose() => Sqlite.Dispose();
    }

    internal class OleDbDataAdapter
    {
        private readonly OleDbCommand _selectCommand;

        public OleDbDataAdapter(OleDbCommand selectCommand)
        {
            _selectCommand = selectCommand;
        }

        public int Fill(DataTable dataTable)
        {
            using (var adapter = new SqliteDataAdapter(_selectCommand.Prepared()))
            {
                return adapter.Fill(dataTable);
            }
        }
    }
}
