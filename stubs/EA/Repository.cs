/*
 * Stand-in for the modelling tool's EA interop (namespace EA), which no registry serves: a Repository over a
 * SQLite repository file made from stubs/schema.sql, with only the members that this project calls.
 */
using System;
using System.Data.Common;
using System.Xml;
using Mono.Data.Sqlite;

namespace EA
{
    public class Repository
    {
        private SqliteConnection _connection;

        /// <summary>
        /// The repository file's path, or the DBMS connection string that OpenFile was given.
        /// </summary>
        public string ConnectionString { get; private set; }

        /// <summary>
        /// Opens an existing repository file, or a connection string "... Connect=...;Data Source=file".
        /// </summary>
        public bool OpenFile(string filename)
        {
            ConnectionString = filename;
            var file = filename.Contains("Connect=") ? (string)new DbConnectionStringBuilder { ConnectionString = filename }["Data Source"] : filename;
            _connection = new SqliteConnection("Data Source=" + file + ";FailIfMissing=True");
            _connection.Open();
            return true;
        }

        /// <summary>
        /// Runs a query and returns its rows as EADATA/Dataset_0/Data/Row elements, one child element a column.
        /// </summary>
        public string SQLQuery(string sql)
        {
            var xml = new XmlDocument();
            var data = xml.CreateElement("Data");
            xml.AppendChild(xml.CreateElement("EADATA")).AppendChild(xml.CreateElement("Dataset_0")).AppendChild(data);
            using (var command = Command(sql))
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    var row = data.AppendChild(xml.CreateElement("Row"));
                    for (var i = 0; i < reader.FieldCount; i++)
                    {
                        row.AppendChild(xml.CreateElement(reader.GetName(i))).InnerText = Convert.ToString(reader.GetValue(i));
                    }
                }
            }

            return xml.OuterXml;
        }

        public void Execute(string sql)
        {
            Run(sql);
        }

        /// <summary>
        /// The stand-in has no model view to refresh.
        /// </summary>
        public void RefreshModelView(int packageID)
        {
        }

        /// <summary>
        /// Returns the package with its element (the t_object row of type Package whose PDATA1 holds the ID), or null.
        /// </summary>
        public Package GetPackageByID(int packageID)
        {
            Package package = null;
            using (var command = Command("SELECT PackageFlags, XMLPath, IsControlled FROM t_package WHERE Package_ID = ?", packageID))
            using (var reader = command.ExecuteReader())
            {
                if (reader.Read())
                {
                    package = new Package(this, packageID)
                    {
                        Flags = Convert.ToString(reader.GetValue(0)),
                        XMLPath = Convert.ToString(reader.GetValue(1)),
                        IsControlled = Convert.ToInt32(reader.GetValue(2)) != 0
                    };
                }
            }

            if (package != null)
            {
                using (var command = Command("SELECT Object_ID, Locked FROM t_object WHERE Object_Type = 'Package' AND PDATA1 = ?", packageID.ToString()))
                using (var reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        package.Element = new Element(reader.GetInt32(0)) { Locked = Convert.ToInt32(reader.GetValue(1)) != 0 };
                    }
                }
            }

            return package;
        }

        internal int Run(string sql, params object[] values)
        {
            using (var command = Command(sql, values))
            {
                return command.ExecuteNonQuery();
            }
        }

        private SqliteCommand Command(string sql, params object[] values)
        {
            var command = new SqliteCommand(sql, _connection);
            foreach (var value in values)
            {
                command.Parameters.Add(new SqliteParameter { Value = value });
            }

            return command;
        }
    }

    public class Package
    {
        private readonly Repository _repository;
        private readonly int _packageID;

        internal Package(Repository repository, int packageID)
        {
            _repository = repository;
            _packageID = packageID;
        }

        public string Flags { get; set; }

        public string XMLPath { get; set; }

        public bool IsControlled { get; set; }

        public Element Element { get; internal set; }

        /// <summary>
        /// Writes the package's fields and its element's lock back to the repository.
        /// </summary>
        public bool Update()
        {
            _repository.Run("UPDATE t_package SET PackageFlags = ?, XMLPath = ?, IsControlled = ? WHERE Package_ID = ?", Flags, XMLPath, IsControlled ? -1 : 0, _packageID);
            if (Element != null)
            {
                _repository.Run("UPDATE t_object SET Locked = ? WHERE Object_ID = ?", Element.Locked ? 1 : 0, Element.ElementID);
            }

            return true;
        }
    }

    public class Element
    {
        internal Element(int elementID)
        {
            ElementID = elementID;
        }

        public int ElementID { get; }

        public bool Locked { get; set; }
    }
}
