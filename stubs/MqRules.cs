// Stand-in for the Census library MqRules: rules, their conditions and possible values, read from
// and saved to the current project's database (tblRule, tblRuleCondition, tblPossibleValue and the
// tables given by name, such as tblRuleToMigrate).
using System.Collections.Generic;
using MqCenUtilsNET;
using VNDBUtils;

namespace MqRules
{
    public interface IMqRule
    {
        int ID { get; }
    }

    public class MqRule : IMqRule
    {
        public int ID { get; set; }
        public int ParentID { get; set; }
        public string Name { get; set; }
        public string Caption { get; set; }
        public int Type { get; set; }
        public string ConditionsTableName { get; set; } = "tblRuleCondition";
        public string PossibleValuesTableName { get; set; } = "tblPossibleValue";

        public MqRuleCollection GetGroupRules(string tableName)
        {
            var rules = new List<MqRule>();
            SessionResources.CensusSession.CurrentProject.Read("SELECT nId, nParentId, tName, tCaption, nType FROM " + MqCenUtils.BracketString(tableName) + " WHERE nParentId = " + ID + " ORDER BY nId",
                reader => rules.Add(new MqRule { ID = reader.GetInt32(0), ParentID = reader.GetInt32(1), Name = reader.GetString(2), Caption = reader.GetString(3), Type = reader.GetInt32(4) }));
            return new MqRuleCollection(rules.ToArray());
        }

        public MqRuleConditionCollection GetConditions()
        {
            var conditions = new List<MqRuleCondition>();
            SessionResources.CensusSession.CurrentProject.Read("SELECT nRuleId, nFieldId, tValue FROM " + MqCenUtils.BracketString(ConditionsTableName) + " WHERE nRuleId = " + ID + " ORDER BY nId",
                reader => conditions.Add(new MqRuleCondition { RuleID = reader.GetInt32(0), FieldID = reader.GetInt32(1), Value = reader.GetString(2) }));
            return new MqRuleConditionCollection(conditions.ToArray());
        }

        public MqRulePossValCollection GetPossibleVals()
        {
            var possibleValues = new List<MqRulePossibleValue>();
            SessionResources.CensusSession.CurrentProject.Read("SELECT nRuleId, nFieldId, nActionType, tValue FROM " + MqCenUtils.BracketString(PossibleValuesTableName) + " WHERE nRuleId = " + ID + " ORDER BY nId",
                reader => possibleValues.Add(new MqRulePossibleValue { RuleID = reader.GetInt32(0), FieldID = reader.GetInt32(1), ActionType = reader.GetInt32(2), Value = reader.GetString(3) }));
            return new MqRulePossValCollection(possibleValues.ToArray());
        }
    }

    public class MqRuleMgr
    {
        public MqRule AddRuleToMigrate(string name, int type, MqRule rule)
        {
            var id = SessionResources.CensusSession.CurrentProject.Insert("INSERT INTO tblRule (nParentId, tName, tCaption, nType) VALUES ($1, $2, $3, $4)", rule.ParentID, name, rule.Caption, type);
            return new MqRule { ID = id, ParentID = rule.ParentID, Name = name, Caption = rule.Caption, Type = type };
        }
    }

    public class MqRuleCondition
    {
        public int RuleID { get; set; }
        public int FieldID { get; set; }
        public string Value { get; set; }

        public void AddConditionToMigrate()
        {
            SessionResources.CensusSession.CurrentProject.Insert("INSERT INTO tblRuleCondition (nRuleId, nFieldId, tValue) VALUES ($1, $2, $3)", RuleID, FieldID, Value);
        }
    }

    public class MqRulePossibleValue
    {
        public int RuleID { get; set; }
        public int FieldID { get; set; }
        public int ActionType { get; set; }
        public string Value { get; set; }

        public void SavePossValToMigrate()
        {
            SessionResources.CensusSession.CurrentProject.Insert("INSERT INTO tblPossibleValue (nRuleId, nFieldId, nActionType, tValue) VALUES ($1, $2, $3, $4)", RuleID, FieldID, ActionType, Value);
        }
    }

    public class MqItemCollection<T>
    {
        private readonly T[] _items;

        public MqItemCollection(T[] items)
        {
            _items = items;
        }

        public T[] Items()
        {
            return _items;
        }
    }

    public class MqRuleCollection : MqItemCollection<MqRule>
    {
        public MqRuleCollection(MqRule[] items) : base(items) { }
    }

    public class MqRuleConditionCollection : MqItemCollection<MqRuleCondition>
    {
        public MqRuleConditionCollection(MqRuleCondition[] items) : base(items) { }
    }

    public class MqRulePossValCollection : MqItemCollection<MqRulePossibleValue>
    {
        public MqRulePossValCollection(MqRulePossibleValue[] items) : base(items) { }
    }
}
