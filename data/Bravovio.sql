-- The destination and current project: its own ids, its rules, and the rules pending migration.
CREATE TABLE tblDtsFields (nId INTEGER PRIMARY KEY, tName TEXT, tCaption TEXT, nValueTableDSType INTEGER, tFieldValuesTable TEXT);
CREATE TABLE tblTabs (nId INTEGER PRIMARY KEY, tTabName TEXT, tSubFormName TEXT);
CREATE TABLE tblRule (nId INTEGER PRIMARY KEY, nParentId INTEGER, tName TEXT, tCaption TEXT, nType INTEGER);
CREATE TABLE tblRuleToMigrate (nId INTEGER PRIMARY KEY, nParentId INTEGER, tName TEXT, tCaption TEXT, nType INTEGER);
CREATE TABLE tblRuleCondition (nId INTEGER PRIMARY KEY, nRuleId INTEGER, nFieldId INTEGER, tValue TEXT);
CREATE TABLE tblRuleConditionToMigrate (nId INTEGER PRIMARY KEY, nRuleId INTEGER, nFieldId INTEGER, tValue TEXT);
CREATE TABLE tblPossibleValue (nId INTEGER PRIMARY KEY, nRuleId INTEGER, nFieldId INTEGER, nActionType INTEGER, tValue TEXT);
CREATE TABLE tblPossibleValuetoMigrate (nId INTEGER PRIMARY KEY, nRuleId INTEGER, nFieldId INTEGER, nActionType INTEGER, tValue TEXT);
INSERT INTO tblDtsFields VALUES
    (110, 'tSerial', 'Serial number', NULL, NULL),
    (111, 'nTeam', 'Work team', 16, 'tblWorkTeam'),
    (112, 'nOwner', 'Owner', 16, 'tblUser'),
    (113, 'tStatus', 'Status', NULL, NULL);
INSERT INTO tblTabs VALUES (5, 'Location', 'frmLocation'), (6, 'General', 'frmGeneral');
INSERT INTO tblRule VALUES (1, 0, 'Existing', 'Existing rule', 1);
INSERT INTO tblRuleToMigrate VALUES (1, 0, 'AssignOwner', 'Assign owner', 1), (2, 1, 'AssignTeam', 'Assign team', 2);
INSERT INTO tblRuleConditionToMigrate VALUES (1, 1, 10, 'SN-1'), (2, 2, 11, '1'), (3, 2, 14, 'red');
INSERT INTO tblPossibleValuetoMigrate VALUES
    (1, 1, 12, 0, '1;3'),
    (2, 1, 11, 1, '2'),
    (3, 1, 0, 2, '10;13'),
    (4, 2, 0, 4, '1;2'),
    (5, 2, 12, 1, ''),
    (6, 2, 14, 3, ''),
    (7, 2, 99, 0, 'x');
