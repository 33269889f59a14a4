-- The origin project's users database.
CREATE TABLE tblUser (nId INTEGER PRIMARY KEY, tUserName TEXT, tName TEXT, tEmailName TEXT);
CREATE TABLE tblWorkTeam (nId INTEGER PRIMARY KEY, tName TEXT);
INSERT INTO tblUser VALUES (1, 'jdoe', 'John Doe', 'jdoe@example.com'), (2, 'asmith', 'Ann Smith', NULL), (3, 'old', 'Old User', NULL);
INSERT INTO tblWorkTeam VALUES (1, 'Support'), (2, 'Field');
