-- The origin project: the ids its rules were written with.
CREATE TABLE tblDtsFields (nId INTEGER PRIMARY KEY, tName TEXT, tCaption TEXT, nValueTableDSType INTEGER, tFieldValuesTable TEXT);
CREATE TABLE tblTabs (nId INTEGER PRIMARY KEY, tTabName TEXT, tSubFormName TEXT);
INSERT INTO tblDtsFields VALUES
    (10, 'tSerial', 'Serial number', NULL, NULL),
    (11, 'nTeam', 'Work team', 16, 'tblWorkTeam'),
    (12, 'nOwner', 'Owner', 16, 'tblUser'),
    (13, 'tStatus', 'Status', NULL, NULL),
    (14, 'tColour', 'Colour', NULL, NULL);
INSERT INTO tblTabs VALUES (1, 'General', 'frmGeneral'), (2, 'Location', 'frmLocation');
