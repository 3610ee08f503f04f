-- Sample content for a repository file made from schema.sql: packages under version control, and templates.
INSERT INTO t_package VALUES (1, 'Model', 0, 0, NULL, 'isModel=1;');
INSERT INTO t_package VALUES (2, 'Domain', 1, -1, 'vc/Domain.xml', 'VCCFG=svn;CRC=1a2b;isModel=0;');
INSERT INTO t_package VALUES (3, 'Orders', 2, -1, 'vc/Orders.xml', 'CRC=77;VCCFG=svn;LCK=1;');
INSERT INTO t_package VALUES (4, 'Drafts', 1, 0, NULL, 'CRC=5;');
INSERT INTO t_object VALUES (11, 'Package', 'Domain', 1, '2', 1);
INSERT INTO t_object VALUES (12, 'Package', 'Orders', 2, '3', 1);
INSERT INTO t_object VALUES (13, 'Package', 'Drafts', 1, '4', 1);
INSERT INTO t_genopt VALUES ('VCConfigs', '<VCConfigs><VCConfig id="svn"/></VCConfigs>');
INSERT INTO t_genopt VALUES ('Other', 'kept');
INSERT INTO t_template VALUES ('{T-1}', 'Code Templates', 'Class Body', 'class $name { }');
INSERT INTO t_template VALUES ('{T-2}', 'Document Templates', 'Model Report', 'Report of $package');
INSERT INTO t_template VALUES ('{T-3}', 'Code Templates', 'File Header', '// generated $date');
INSERT INTO t_template VALUES ('{T-4}', 'Transformation Templates', 'Class', 'Class { name = $name }');
