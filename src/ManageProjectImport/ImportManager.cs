/*
 * Copies rules, with their child rules, conditions and possible values, from the "ToMigrate"
 * tables into the current project's rule tables. Along the way it rewrites every field, tab, user
 * and work team id from the origin databases to the matching destination id. The constructor opens
 * the session and Initialize fills the lookup lists (origin field metadata, origin and destination
 * tabs, users and work teams); every mapping helper reads those lists. GetTblRules therefore only
 * works after construction. Matching is by name or caption, and any id that cannot be matched is
 * kept as it was.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using MqCenCore;
using MqCenUtilsNET;
using System.Reflection;
using MqRulesNET;
using VNDBUtils;
using MqRules;
using ProjectImportManager.Entity;

namespace ProjectImportManager
{
    public partial class ImportManager
    {
        /// <summary>
        /// Destination user database is fixed; only the origin user database comes from the caller.
        /// </summary>
        private const string dbUsersDest = "Users_mdb";


        private string _currentProject;

        private string _dbOrigin;
        private string _dbDest;
        private string _dbUsersOrigin;
        private MqRuleCondition _mqRuleCondition;
        private CMqRuleCollection _cMqRuleCollection;
        /// <summary>
        /// Rows of the origin tblDtsFields, the only bridge from an origin field id to a name or
        /// caption that can be looked up in the current project.
        /// </summary>
        private List<MqDBTools404.CMqField> cMqFields;
        private List<Tab> _tabsDestination;
        private List<Tab> _tabsOrigin;
        /// <summary>
        /// Origin users; GetMappedUser pairs them with _vNUsersDestination by Name.
        /// </summary>
        private List<User> _vNUsers;
        private List<User> _vNUsersDestination;
        /// <summary>
        /// Origin work teams; GetNewWorkTeamID pairs them with _workTeamsBravovio by Name.
        /// </summary>
        private List<WorkTeam> _workTeamsVIT;
        private List<WorkTeam> _workTeamsBravovio;
        private MqRuleMgr _mqRuleMgr;
        private MqRule _mqRule;
        private MqRule _mqRuleToMigrate;
        /// <summary>
        /// Order matters: the desktop session must exist before Initialize, because every query
        /// takes its connection from the session's current project data stores.
        /// </summary>
        public ImportManager(string currentProject, string dbOrigin, string dbDest, string dbUsersOrigin)
        {
            _currentProject = currentProject;
            _dbOrigin = dbOrigin;
            _dbDest = dbDest;
            _dbUsersOrigin = dbUsersOrigin;
            _mqRuleMgr = new MqRuleMgr();
            _mqRule = new MqRule();
            _mqRuleCondition = new MqRuleCondition();
            _mqRuleToMigrate = new MqRule();
            var path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            SessionResources.GetDesktopSession("admin", path);
            Initialize();
        }

        private void Initialize()
        {
            // Opened first because GetFieldsToImport and the other loaders read
            // CurrentProject.DataStores, and the mapping helpers later read CurrentProject.Fields.
            SessionResources.CensusSession.OpenProject(_currentProject);
            GetFieldsToImport();
            _tabsOrigin = GetTabsCollection(_dbOrigin);
            _tabsDestination = GetTabsCollection(_dbDest);
            _vNUsers = GetUsers(_dbUsersOrigin);
            _vNUsersDestination = GetUsers(dbUsersDest);
            _workTeamsVIT = GetWorkTeam(_dbUsersOrigin, "tblWorkTeam");
            _workTeamsBravovio = GetWorkTeam(dbUsersDest, "tblWorkTeam");
        }

        /// <summary>
        /// For each source rule with a positive ID, in ascending ID order, it adds a migrated rule
        /// and saves its possible values and conditions under the new rule's ID. It then does the
        /// same for each child, setting the child's ParentID to the new parent ID first.
        /// </summary>
        public void GetTblRules()
        {
            _mqRule.GetGroupRules("tblRule");
            var rulesToMigrate = (MqRuleCollection)_mqRuleToMigrate.GetGroupRules("tblRuleToMigrate");

            List<MqRule> rulesOrdered = new List<MqRule>();
            foreach (MqRule r in (Array)rulesToMigrate.Items())
            {
                r.Caption = r.Caption + " VIT";
                // Points the rule at the migrate tables so that GetConditions and GetPossibleVals
                // below read the rows being migrated.
                r.ConditionsTableName = "tblRuleConditionToMigrate";
                r.PossibleValuesTableName = "tblPossibleValuetoMigrate";
                rulesOrdered.Add(r);
            }

            var rules = rulesOrdered.Where(r => r.ID > 0).OrderBy(x => x.ID);

            foreach (MqRule rule in rules)
            {
                Array childrenRules = (Array)rule.GetGroupRules("tblRuleToMigrate").Items();
                MqRuleConditionCollection conditions = (MqRuleConditionCollection)rule.GetConditions();
                MqRulePossValCollection possVal = (MqRulePossValCollection)rule.GetPossibleVals();
                // The returned rule carries the new ID that children, conditions and possible
                // values are linked to.
                var ruleToMigrate = _mqRuleMgr.AddRuleToMigrate(rule.Name, (int)rule.Type, rule);
                SavePossVal(possVal, ruleToMigrate);
                SaveCondition(conditions, ruleToMigrate);
                foreach (MqRule child in childrenRules)
                {
                    child.ConditionsTableName = "tblRuleConditionToMigrate";
                    child.PossibleValuesTableName = "tblPossibleValuetoMigrate";
                    MqRuleConditionCollection child_conditions = (MqRuleConditionCollection)child.GetConditions();
                    MqRulePossValCollection child_possVal = (MqRulePossValCollection)child.GetPossibleVals();
                    // Set before AddRuleToMigrate so that the child is stored under the migrated
                    // parent, not the source one.
                    child.ParentID = ruleToMigrate.ID;
                    var childRuleToMigrate = _mqRuleMgr.AddRuleToMigrate(child.Name, (int)child.Type, child);
                    SavePossVal(child_possVal, childRuleToMigrate);
                    SaveCondition(child_conditions, childRuleToMigrate);
                }
            }
        }

        private void SaveCondition(MqRuleConditionCollection conditionsRules, IMqRule mqRule)
        {
            // Each condition is remapped, then relinked to the new rule's ID, then saved.
            foreach (MqRuleCondition child in (Array)conditionsRules.Items())
            {
                ProcessCondition(child);
                child.RuleID = mqRule.ID;
                child.AddConditionToMigrate();
            }
        }



        /// <summary>
        /// The work team value is remapped before FieldID is replaced, because the cMqFields lookup
        /// relies on the origin FieldID. A condition whose field is unknown or unnamed keeps its
        /// FieldID and Value unchanged.
        /// </summary>
        private void ProcessCondition(MqRuleCondition condition)
        {
            var fieldInfo = cMqFields.Where(f => f.FieldID == condition.FieldID).FirstOrDefault();
            if (fieldInfo != null && !string.IsNullOrEmpty(fieldInfo.FieldName))
            {
                if (fieldInfo.FieldValueTable == "tblWorkTeam" || fieldInfo.FieldValueTable == "WorkTeam")
                {
                    condition.Value = GetNewWorkTeamID(condition.Value);
                }
                var curField = SessionResources.CensusSession.CurrentProject.Fields.GetFieldByNameNoType(fieldInfo.FieldName);
                if (curField != null)
                    condition.FieldID = (int)curField.FieldID;
            }

        }

        /// <summary>
        /// Example: value "12", origin team 12 named "North", destination team "North" with ID 5,
        /// gives "5". Non-numeric values, unknown ids and names with no destination match come back
        /// unchanged.
        /// </summary>
        private string GetNewWorkTeamID(string value)
        {

            if (int.TryParse(value, out int wtID))
            {
                var wtVIT = _workTeamsVIT.Where(w => w.ID == wtID).FirstOrDefault();
                if (wtVIT != null)
                {
                    var wtBravovio = _workTeamsBravovio.Where(wt => wt.Name == wtVIT.Name).FirstOrDefault();
                    value = wtBravovio != null ? wtBravovio.ID.ToString() : value;
                }
            }
            return value;
        }

        /// <summary>
        /// Rewrites each value according to its ActionType. For 2, 3 and 5 the value is a ';' list
        /// of field ids; for 4 it is a list of tab ids. For 0 and 1 it is a user or work team value
        /// when the field's values come from the users data store. FieldID is mapped last and
        /// RuleID is set just before saving.
        /// </summary>
        private void SavePossVal(MqRulePossValCollection possValCollection, IMqRule mqRule)
        {
            foreach (MqRulePossibleValue possVal in (Array)possValCollection.Items())
            {
                if (possVal.ActionType == 2 || possVal.ActionType == 3 || possVal.ActionType == 5)
                {
                    // Empty values skip mapping because Split would yield one empty segment, and
                    // Convert.ToInt32 throws on an empty string.
                    possVal.Value = string.IsNullOrEmpty(possVal.Value) ? string.Empty : MapValueFieldId(possVal.Value);
                }
                if (possVal.ActionType == 4)
                {
                    possVal.Value = string.IsNullOrEmpty(possVal.Value) ? string.Empty : MapTabIds(possVal.Value);
                }
                if (possVal.ActionType == 0 || possVal.ActionType == 1)
                {
                    // This lookup needs the origin FieldID, which is why FieldID is only remapped
                    // further down.
                    var field = cMqFields.Where(f => f.FieldID == possVal.FieldID).FirstOrDefault();

                    if (field != null && field.ValueTableDSType == MqDBTools404.cenDataStoreType.cenUsers)
                    {

                        if (field.FieldValueTable == "tblUser")
                        {
                            possVal.Value = string.IsNullOrEmpty(possVal.Value) ? string.Empty : GetMappedUser(possVal.Value);
                        }
                        if (field.FieldValueTable == "tblWorkTeam" || field.FieldValueTable == "WorkTeam")
                        {
                            // No empty guard is needed here: TryParse fails on empty text and the
                            // value comes back untouched.
                            possVal.Value = GetNewWorkTeamID(possVal.Value);
                        }
                    }
                }

                possVal.FieldID = FindNewFieldID(possVal.FieldID);

                possVal.RuleID = mqRule.ID;
                possVal.SavePossValToMigrate();
            }
        }

        /// <summary>
        /// Ids of zero or below, and ids whose field has no name or no same-named field in the
        /// current project, are returned as given.
        /// </summary>
        private int FindNewFieldID(int Id)
        {
            if (Id > 0)
            {
                var fieldInfo = cMqFields.Where(f => f.FieldID == Id).FirstOrDefault();
                if (fieldInfo != null && !string.IsNullOrEmpty(fieldInfo.FieldName))
                {
                    var curField = SessionResources.CensusSession.CurrentProject.Fields.GetFieldByNameNoType(fieldInfo.FieldName);
                    if (curField != null)
                        return (int)curField.FieldID;
                }
            }
            return Id;
        }

        private string FindNewWorkTeamID(string value, int FieldID)
        {
            if (int.TryParse(value, out int Id) && Id > 0)
            {
                var fieldInfo = cMqFields.Where(f => f.FieldID == Id).FirstOrDefault();
                if (fieldInfo != null && !string.IsNullOrEmpty(fieldInfo.FieldValueTable))
                {

                    if (fieldInfo.FieldValueTable == "tblWorkTeam" || fieldInfo.FieldValueTable == "WorkTeam")
                    {

                        return _workTeamsBravovio.Where(wt => wt.Name == _workTeamsVIT.Where(w => w.ID == Id).FirstOrDefault().Name).FirstOrDefault().ID.ToString();



                    }
                }
            }
            return Id.ToString();
        }


        /// <summary>
        /// Loads every row of the origin tblDtsFields over the current project's default
        /// connection, using a three-part name with the database bracketed.
        /// </summary>
        private void GetFieldsToImport()
        {
            cMqFields = new List<MqDBTools404.CMqField>();
            var dbConnection = MqCenUtils.GetDefConnection(SessionResources.CensusSession.CurrentProject.DataStores);

            var sql = "SELECT *  FROM " + MqCenUtilsNET.MqCenUtils.BracketString(_dbOrigin) + ".[dbo].[tblDtsFields] ";

            ADODB.Recordset rsFields = new ADODB.Recordset();
            rsFields.Open(sql, dbConnection, ADODB.CursorTypeEnum.adOpenKeyset,
                      ADODB.LockTypeEnum.adLockOptimistic, 1);

            while (!rsFields.EOF)
            {
                var field = new MqDBTools404.CMqField
                {
                    FieldID = rsFields.Fields["nId"].Value,
                    FieldName = rsFields.Fields["tName"].Value,
                    FieldCaption = rsFields.Fields["tCaption"].Value


                };
                // Nullable columns are copied only when they are not DBNull, so ValueTableDSType
                // and FieldValueTable keep their defaults for null columns.
                if (!(rsFields.Fields["nValueTableDSType"].Value is System.DBNull))
                {
                    field.ValueTableDSType = (MqDBTools404.cenDataStoreType)rsFields.Fields["nValueTableDSType"].Value;
                }
                if (!(rsFields.Fields["tFieldValuesTable"].Value is System.DBNull))
                {
                    field.FieldValueTable = rsFields.Fields["tFieldValuesTable"].Value;
                }

                cMqFields.Add(field);
                rsFields.MoveNext();

            }
            MqCenUtils.CloseRecordsetADO(rsFields);
        }



        /// <summary>
        /// Origin and destination tabs are both loaded this way, and MapTabIds pairs them by
        /// TabName.
        /// </summary>
        private List<Tab> GetTabsCollection(string dbName)
        {
            var tabs = new List<Tab>();
            var dbConnection = MqCenUtils.GetDefConnection(SessionResources.CensusSession.CurrentProject.DataStores);

            var sql = "SELECT *  FROM " + MqCenUtilsNET.MqCenUtils.BracketString(dbName) + ".[dbo].[tblTabs] ";

            ADODB.Recordset rsTabs = new ADODB.Recordset();
            rsTabs.Open(sql, dbConnection, ADODB.CursorTypeEnum.adOpenKeyset,
                      ADODB.LockTypeEnum.adLockOptimistic, 1);

            while (!rsTabs.EOF)
            {
                var tab = new Tab
                {
                    Id = rsTabs.Fields["nId"].Value,
                    TabName = rsTabs.Fields["tTabName"].Value.ToString(),
                    SubFormName = rsTabs.Fields["tSubFormName"].Value.ToString()

                };

                tabs.Add(tab);
                rsTabs.MoveNext();

            }
            MqCenUtils.CloseRecordsetADO(rsTabs);

            return tabs;
        }
        /// <summary>
        /// Returns every tblUser row of the named database; ID stays the raw column value while the
        /// text columns go through ToString.
        /// </summary>
        private List<User> GetUsers(string dbName)
        {
            var users = new List<User>();
            var dbConnection = MqCenUtils.GetDefConnection(SessionResources.CensusSession.CurrentProject.DataStores);

            var sql = "SELECT *  FROM " + MqCenUtilsNET.MqCenUtils.BracketString(dbName) + ".[dbo].[tblUser] ";

            ADODB.Recordset rsUser = new ADODB.Recordset();
            rsUser.Open(sql, dbConnection, ADODB.CursorTypeEnum.adOpenKeyset,
                      ADODB.LockTypeEnum.adLockOptimistic, 1);

            while (!rsUser.EOF)
            {
                var user = new User
                {
                    ID = rsUser.Fields["nId"].Value,
                    UserName = rsUser.Fields["tUserName"].Value.ToString(),
                    Name = rsUser.Fields["tName"].Value.ToString(),
                    EmailName = rsUser.Fields["tEmailName"].Value.ToString(),

                };

                users.Add(user);
                rsUser.MoveNext();

            }
            MqCenUtils.CloseRecordsetADO(rsUser);

            return users;
        }
        /// <summary>
        /// Lists the projects with non-negative ids from the Licenses_mdb database; nothing else in
        /// the import uses it.
        /// </summary>
        public List<BravovioProject> GetProjectList()
        {
            var projects = new List<BravovioProject>();
            var dbConnection = MqCenUtils.GetDefConnection(SessionResources.CensusSession.CurrentProject.DataStores);

            var sql = "SELECT *  FROM " + MqCenUtilsNET.MqCenUtils.BracketString("Licenses_mdb") + ".[dbo].[tblProjects] WHERE nId >= 0";

            ADODB.Recordset rsProjects = new ADODB.Recordset();
            rsProjects.Open(sql, dbConnection, ADODB.CursorTypeEnum.adOpenKeyset,
                      ADODB.LockTypeEnum.adLockOptimistic, 1);

            while (!rsProjects.EOF)
            {
                var project = new BravovioProject
                {
                    nId = (int)rsProjects.Fields["nId"].Value,
                    tName = rsProjects.Fields["tName"].Value.ToString(),

                };

                projects.Add(project);
                rsProjects.MoveNext();

            }
            MqCenUtils.CloseRecordsetADO(rsProjects);

            return projects;
        }
        /// <summary>
        /// The table name is bracketed as well, so it can be passed in like the database name.
        /// </summary>
        private List<WorkTeam> GetWorkTeam(string dbName, string table)
        {
            var workTeams = new List<WorkTeam>();
            var dbConnection = MqCenUtils.GetDefConnection(SessionResources.CensusSession.CurrentProject.DataStores);

            var sql = "SELECT *  FROM " + MqCenUtilsNET.MqCenUtils.BracketString(dbName) + ".[dbo]." + MqCenUtilsNET.MqCenUtils.BracketString(table);

            ADODB.Recordset rsWt = new ADODB.Recordset();
            rsWt.Open(sql, dbConnection, ADODB.CursorTypeEnum.adOpenKeyset,
                      ADODB.LockTypeEnum.adLockOptimistic, 1);

            while (!rsWt.EOF)
            {
                var workTeam = new WorkTeam
                {

                    ID = rsWt.Fields["nId"].Value,
                    Name = rsWt.Fields["tName"].Value.ToString(),


                };
                workTeams.Add(workTeam);
                rsWt.MoveNext();

            }
            MqCenUtils.CloseRecordsetADO(rsWt);

            return workTeams;
        }

        /// <summary>
        /// Unlike FindNewFieldID, this matches on FieldCaption rather than FieldName. Example:
        /// "10;11", where origin field 10 has caption "Status" and the current project's "Status"
        /// field is 42, while field 11 is unknown, gives "42;11".
        /// </summary>
        private string MapValueFieldId(string value)
        {
            var values = value.Split(new char[] { ';' });
            var sb = new StringBuilder();
            foreach (var id in values)
            {
                // Adds a separator before every segment except the first; each appended id is
                // non-empty, so the check on the builder is enough.
                if (!string.IsNullOrEmpty(sb.ToString()))
                {
                    sb.Append(";");

                }
                // Every segment must be an integer; a non-numeric or empty segment (for example
                // from a trailing ';') makes Convert.ToInt32 throw FormatException.
                var field = cMqFields.Where(f => f.FieldID == Convert.ToInt32(id)).FirstOrDefault();
                if (field != null && !string.IsNullOrEmpty(field.FieldName))
                {

                    var curField = SessionResources.CensusSession.CurrentProject.Fields.GetFieldByCaption(field.FieldCaption);
                    if (curField != null)
                    {
                        sb.Append(curField.FieldID.ToString());
                    }
                    else
                    {
                        sb.Append(id);
                    }
                }
                else
                {
                    sb.Append(id);
                }

            }

            return sb.ToString();
        }

        /// <summary>
        /// Example: "3;8", where origin tab 3 is named "Main" and the destination "Main" tab is 17,
        /// while tab 8 is unknown, gives "17;8".
        /// </summary>
        private string MapTabIds(string value)
        {
            var values = value.Split(new char[] { ';' });
            var sb = new StringBuilder();
            foreach (var id in values)
            {

                if (!string.IsNullOrEmpty(sb.ToString()))
                {
                    sb.Append(";");
                }
                var tabOrig = _tabsOrigin.Where(t => t.Id == Convert.ToInt32(id)).FirstOrDefault();
                if (tabOrig != null)
                {
                    var tab = _tabsDestination.Where(t => t.TabName == tabOrig.TabName).FirstOrDefault();
                    if (tab != null)
                    {
                        sb.Append(tab.Id.ToString());

                    }
                    else
                    {
                        sb.Append(id);
                    }
                }
                else
                {
                    sb.Append(id);

                }

            }

            return sb.ToString();
        }

        /// <summary>
        /// Users are paired by display Name rather than UserName, so two destination users with the
        /// same Name resolve to the first one found.
        /// </summary>
        private string GetMappedUser(string value)
        {
            var values = value.Split(new char[] { ';' });
            var sb = new StringBuilder();
            foreach (var id in values)
            {
                if (!string.IsNullOrEmpty(sb.ToString()))
                {
                    sb.Append(";");

                }

                var vitUser = _vNUsers.Where(u => u.ID == Convert.ToInt32(id)).FirstOrDefault();

                if (vitUser != null)
                {
                    var user = _vNUsersDestination.Where(u => u.Name == vitUser.Name).FirstOrDefault();
                    if (user != null)
                    {
                        sb.Append(user.ID.ToString());
                    }
                    else
                    {
                        sb.Append(id);
                    }
                }
                else
                {
                    sb.Append(id);
                }

            }

            return sb.ToString();
        }

    }
}
