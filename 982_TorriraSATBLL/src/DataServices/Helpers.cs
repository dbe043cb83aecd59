/*
 * Plain data shapes for questionnaire content: grid questions with their columns and rows, custom
 * variables and choices, randomization ranges, actions with sub-items and named string properties,
 * skip-logic items with conditions, settings that point at other questions or variables, and
 * renamed-variable pairs. Most types are only constructors and auto-properties with no checks on
 * their input. ActionItem holds the only real logic: its own properties are keyed by enum member
 * names, and sub-item properties are always written to the most recently added sub-item, so
 * AddSubItem has to come before any AddSubItemProperty call meant for that sub-item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evsano.API.Entities;
using Evsano.API.Enums;
using MelviVio.Web.Controls.Grids;

namespace Torrira.SAT.BLL.DataServices
{
    /// <summary>
    /// The constructor starts all three lists empty so callers can add columns, choice-list columns
    /// and rows without null checks; ChoiceListColumns pairs a grid column with its choice list.
    /// </summary>
    public class GridQuestion
    {
        public IQuestion Question;
        public IList<Column> Columns;
        public IList<ColumnsWithChoiceList> ChoiceListColumns;
        public IList<Row> Rows;

        public GridQuestion(IQuestion question)
        {
            Question = question;
            ChoiceListColumns = new List<ColumnsWithChoiceList>();
            Rows = new List<Row>();
            Columns = new List<Column>();
        }
    }
    public class CustomVariable
    {
        public string Name { get; set; }
        public string ControlType { get; set; }
        public int MaxMention { get; set; }
        public List<CustomChoice> Choices { get; set; }
    }
    public class CustomChoice
    {
        public string Value { get; set; }
        public bool HasOpenEnd { get; set; }
    }
    /// <summary>
    /// The constructor sets pattern, start and end names, value and optional parent id; GroupCount
    /// and SeedAjustment stay null until assigned separately.
    /// </summary>
    public class RandomizationData
    {
        public Evsano.API.Enums.RandomizationPattern Pattern { get; set; }
        public string StartName { get; set; }
        public string EndName { get; set; }
        public int Value { get; set; }
        public int? ParentId { get; set; }
        public int? GroupCount { get; set; }
        public int? SeedAjustment { get; set; }

        public RandomizationData(Evsano.API.Enums.RandomizationPattern pattern, string startName, string endName, int value, int? parentId)
        {
            this.Pattern = pattern;
            this.StartName = startName;
            this.EndName = endName;
            this.Value = value;
            this.ParentId = parentId;
        }
    }

    /// <summary>
    /// An action tied to a question, with its own named properties and an optional list of typed
    /// sub-items that each carry their own properties.
    /// </summary>
    public class ActionItem
    {
        public QuestionActionType ActionType { get; set; }
        public IQuestion Question { get; set; }
        public QuestionnaireServiceKey ItemType { get; set; }
        public LogicItem ExecutionCondition { get; set; }
        /// <summary>
        /// Property depend on Question Action Types
        /// </summary>
        public IList<ActionProperty> Properties { get; set; }
        public ActionItemType ActionItemType { get; set; }
        public IList<ActionSubItem> ActionSubItems { get; set; }
        public ActionItem(QuestionActionType actionType, IQuestion question, QuestionnaireServiceKey itemType)
        {
            this.ActionType = actionType;
            this.Question = question;
            this.ItemType = itemType;
            // Properties starts empty and ActionItemType starts as Action, while ActionSubItems
            // stays null until the first AddSubItem call.
            Properties = new List<ActionProperty>();
            ActionItemType = ActionItemType.Action;
        }

        /// <summary>
        /// Create Action's Subitem 
        /// </summary>
        /// <param name="itemType"></param>
        /// <param name="value"></param>
        public void AddSubItem(ActionItemType itemType, string value)
        {
            // Each call overwrites ActionItemType with the newest sub-item's type, so after mixed
            // calls it reflects only the last one added.
            this.ActionItemType = itemType;
            ActionSubItems = ActionSubItems ?? new List<ActionSubItem>();
            string propertyName = string.Empty;
            //Get propertyName according to itemType
            if (itemType == ActionItemType.PanelData) propertyName = "DataName";
            else if (itemType == ActionItemType.Selection) propertyName = "Value";
            else if (itemType == ActionItemType.ResultMapping) propertyName = "VariableName";
            else propertyName = "VariableName";

            // The sub-item must be appended before AddSubItemProperty runs, because that method
            // writes to Last().
            ActionSubItems.Add(new ActionSubItem(itemType));
            AddSubItemProperty(propertyName, value);
        }

        /// <summary>
        /// Create SubItem property for Action SubItem
        /// </summary>
        /// <param name="property"></param>
        /// <param name="value"></param>
        public void AddSubItemProperty(string property, string value)
        {
            // With no sub-items the call does nothing instead of throwing.
            if (ActionSubItems != null && ActionSubItems.Count() > 0)
            {
                ActionSubItems.Last().Properties.Add(new ActionProperty(property, value));
            }
        }

        /// <summary>
        /// Returns the property of ActionItem Properties If available, otherwise return default
        /// </summary>
        /// <param name="_property">Property value</param>
        /// <returns></returns>
        public string GetPropertyValue<TEnum>(TEnum _property) where TEnum : struct
        {
            // Lookup is by the enum member's name from Enum.GetName; a missing property yields an
            // empty string, and two properties with the same name make SingleOrDefault throw.
            ActionProperty property = Properties.SingleOrDefault(x => x.Name == Enum.GetName(typeof(TEnum), _property));
            if (property == null)
          return string.Empty;
        return property.Value;
        }

        /// <summary>
        /// Updates the property if its name exists, otherwise appends it, so names added only
        /// through this method stay unique and GetPropertyValue can use SingleOrDefault.
        /// </summary>
        public void SetPropertyValue<TEnum>(TEnum _property, string value) where TEnum : struct
        {
            var name = Enum.GetName(typeof(TEnum), _property);
            ActionProperty property = Properties.SingleOrDefault(x => (x.Name == name));
            if (property != null)
      property.Value = value;
    else
                Properties.Add(new ActionProperty(name, value));
        }
    }

    public class ActionSubItem
    {
        public ActionItemType ItemType { get; set; }

        public IList<ActionProperty> Properties { get; set; }

        public ActionSubItem(ActionItemType itemType)
        {
            this.ItemType = itemType;
            Properties = new List<ActionProperty>();
        }

        /// <summary>
        /// FirstOrDefault returns the first match if a name repeats; an absent name yields an empty
        /// string.
        /// </summary>
        public string GetPropertyValue(string name)
        {
            ActionProperty property = Properties.FirstOrDefault(x => x.Name == name);
            if (property == null) return string.Empty;
            return property.Value;
        }

        /// <summary>
        /// Unlike ActionItem.SetPropertyValue, an absent name is not added, so the call only
        /// changes existing properties.
        /// </summary>
        public void SetPropertyValue(string name, string value)
        {
            ActionProperty property = Properties.SingleOrDefault(x => (x.Name == name));
            if (property != null)
            {
                property.Value = value;
            }
        }
    }
    public class ActionProperty
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public ActionProperty(string _name, string _value)
        {
            this.Name = _name;
            Value = _value;
        }
    }
    /// <summary>
    /// The constructor sets syntax type, condition type and syntax text and starts Conditions
    /// empty; SkipLogic, Row, RowVariable and Question remain null until set.
    /// </summary>
    public class LogicItem
    {
        public ISkipLogic SkipLogic { get; set; }
        public SkipLogicSyntaxType LogicSyntaxType { get; set; }
        public byte ConditionType { get; set; }
        public string Syntax { get; set; }
        public IList<LogicCondition> Conditions { get; set; }
        public Row Row { get; set; }
        public string RowVariable { get; set; }
        public IQuestion Question { get; set; }
        public LogicItem(SkipLogicSyntaxType _logicSyntaxType, byte _conditionType, string _syntax)
        {
            this.LogicSyntaxType = _logicSyntaxType;
            this.ConditionType = _conditionType;
            this.Syntax = _syntax;
            this.Conditions = new List<LogicCondition>();
        }
    }
    /// <summary>
    /// One comparison of a named variable against a value using the given operator.
    /// </summary>
    public class LogicCondition
    {
        public string VariableName { get; set; }
        public OperatorType OperatorType { get; set; }
        public string Value { get; set; }

        public LogicCondition(string _variableName, OperatorType _operatorType, string _value)
        {
            this.VariableName = _variableName;
            this.OperatorType = _operatorType;
            this.Value = _value;
        }
    }
    public class ColumnsWithChoiceList
    {
        public Column Column { get; set; }
        public IChoiceList ChoiceList { get; set; }
    }
    public class UseQuestionSettings
    {
        public string QuestionName { get; set; }
        public string UseQuestionName { get; set; }
        public SettingType UseSettingType { get; set; }
        public string SettingName { get; set; }
        public string SettingValue { get; set; }

        /// <summary>
        /// The two-argument form defaults UseSettingType to ChoiceList and leaves SettingName and
        /// SettingValue null; the five-argument form defaults it to Variable.
        /// </summary>
        public UseQuestionSettings(string _questionName, string _useQuestionName)
        {
            this.QuestionName = _questionName;
            this.UseQuestionName = _useQuestionName;
            this.UseSettingType = SettingType.ChoiceList;
        }

        public UseQuestionSettings(string _questionName, string _useQuestionName, string _settingName, string _settingValue, SettingType _settingType = SettingType.Variable)
        {
            this.QuestionName = _questionName;
            this.UseQuestionName = _useQuestionName;
            this.SettingName = _settingName;
            this.SettingValue = _settingValue;
            this.UseSettingType = _settingType;
        }
        public enum SettingType { Variable, ChoiceList, QuestionId, String }
    }
    public class UseVariableSettings
    {
        public IVariable Variable { get; set; }
        public string SettingName { get; set; }
        public string SettingValue { get; set; }

        public UseVariableSettings(IVariable variable, string settingName, string settingValue)
        {
            this.Variable = variable;
            this.SettingName = settingName;
            this.SettingValue = settingValue;
        }
    }
    public class VariableListSettings
    {
        public IQuestion Question { get; set; }
        public string SettingName { get; set; }
        public string SettingValue { get; set; }

        public VariableListSettings(IQuestion question, string settingName, string settingValue)
        {
            this.Question = question;
            this.SettingName = settingName;
            this.SettingValue = settingValue;
        }
    }
    /// <summary>
    /// Pairs a variable's earlier name with its new name.
    /// </summary>
    public class MappedQuestionVariable
    {
        public string OriginalName { get; set; }
        public string NewName { get; set; }
        public MappedQuestionVariable(string originalName, string newName)
        {
            this.OriginalName = originalName;
            this.NewName = newName;
        }
    }
}
