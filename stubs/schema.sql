-- Schema of a repository file for the EA and OLE DB stand-ins (SQLite): the tables and columns
-- of the modelling tool's repository that this project uses.
CREATE TABLE t_package (Package_ID INTEGER PRIMARY KEY, Name TEXT, Parent_ID INTEGER NOT NULL DEFAULT 0, IsControlled INTEGER NOT NULL DEFAULT 0, XMLPath TEXT, PackageFlags TEXT);
CREATE TABLE t_object (Object_ID INTEGER PRIMARY KEY, Object_Type TEXT, Name TEXT, Package_ID INTEGER, PDATA1 TEXT, Locked INTEGER NOT NULL DEFAULT 0);
CREATE TABLE t_genopt (AppliesTo TEXT, [Option] TEXT);
CREATE TABLE t_template (TemplateID TEXT PRIMARY KEY, TemplateType TEXT, TemplateName TEXT, Template TEXT);
