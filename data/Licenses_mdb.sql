CREATE TABLE tblProjects (nId INTEGER PRIMARY KEY, tName TEXT);
INSERT INTO tblProjects VALUES (-1, 'Template'), (1, 'VIT'), (2, 'Bravovio');
