-- The destination's users database.
CREATE TABLE tblUser (nId INTEGER PRIMARY KEY, tUserName TEXT, tName TEXT, tEmailName TEXT);
CREATE TABLE tblWorkTeam (nId INTEGER PRIMARY KEY, tName TEXT);
INSERT INTO tblUser VALUES (201, 'john.doe', 'John Doe', 'john.doe@example.com'), (202, 'ann', 'Ann Smith', NULL);
INSERT INTO tblWorkTeam VALUES (7, 'Field'), (8, 'Support');
