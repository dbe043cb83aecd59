/*
 * Converts parts of the internal questionnaire model into export DTOs: grid row and column
 * settings, question actions with their properties and selections, choices with their settings,
 * texts and logic, variables, and question type styles. Most settings builders collect name/value
 * pairs, pass many values through FormatWCSValue, drop null values, and return null rather than an
 * empty dictionary. ExportChoices reads choices through context.ChoiceLists and appends them to
 * the caller's lists. It then runs follow-up passes that attach more data to the same Choice
 * objects by internal choice id. The shared state object supplies the export languages and a
 * registry that gives each question style a numeric id.
 */
using System.Collections.Generic;
using System.Linq;
using Evsano.API.Enums;
using Evsano.API.SAT;
using Evsano.API.WebAPI.Definition.Questionnaire;
using Evsano.BLL;
using Evsano.Model;
using System.Text.RegularExpressions;
using Evsano.API.WebAPI.Definition.Questionnaire.DTO;
using MelviVio.Web.Controls.Grids;
using Axis = MelviVio.Web.Controls.Grids.Axis;
using Row = MelviVio.Web.Controls.Grids.Row;
using Evsano.API.Entities;
using Evsano.API.SurveyEngine;
using Aspose.Cells;
using System.Drawing;

namespace Torrira.SAT.BLL.DataServices;

public partial class QuestionnaireJsonService
{
    /// <summary>
    /// Builds the settings of a grid row or column; any other kind of axis yields no settings and
    /// so returns null. A VariableRow or VariableColumn gets AnswerRequired only when it is false,
    /// so true is never written.
    /// </summary>
    private IDictionary<string, object> ExportAxisSettings(Axis axis)
    {
        var settings = new Dictionary<string, object>();

        if (axis is Row)
        {
            if (axis is VariableRow var_row && !var_row.AnswerRequired)
            {
                settings.Add("AnswerRequired", false);
            }
            var _row = (Row)axis;

            // Handle as separate case to match option values
            if (_row.AxisSettings.ContainsKey("RandomizationDisabled"))
            {
                // Any casing of "true" becomes true; every other value becomes null and is removed
                // by the filter at the end, so "Fixed" is either true or absent for rows.
                settings.Add("Fixed", // randomization disabled" -> "Fixed"
                    _row.AxisSettings["RandomizationDisabled"].ToString().ToLower() == "true" ? true : null);
            }

            if (!string.IsNullOrEmpty(_row.WebColor))
            {
                settings.Add("Color", _row.WebColor);
            }

            // TitleRow is checked before TextRow, so only one set of merge settings is added; only
            // TextRow adds UseChoiceTexts.
            if (_row is TitleRow title_row)
            {
                settings.Add("MergeCells", title_row.MergeCells);
                settings.Add("MergeLeftLabel", title_row.MergeLeftLabel);
                settings.Add("MergeRightLabel", title_row.MergeRightLabel);
            }
            else if (_row is TextRow text_row)
            {
                settings.Add("MergeCells", text_row.MergeCells);
                settings.Add("MergeLeftLabel", text_row.MergeLeftLabel);
                settings.Add("MergeRightLabel", text_row.MergeRightLabel);
                settings.Add("UseChoiceTexts", text_row.UseChoiceTexts);
            }

            // Open-end settings are written only for a real open end; a missing open end or type
            // None adds none of these keys.
            if (_row.OpenEnd is not null
                && _row.OpenEnd.TypeEnum != GridOpenEndType.None)
            {
                settings.Add("OpenEndType", _row.OpenEnd.TypeEnum.ToString());
                settings.Add("OpenEndVariable", _row.OpenEnd.VariableName);
                settings.Add("OpenEndAnswerCode", _row.OpenEnd.AnswerCode);
                settings.Add("EnforceOpenEnd", _row.OpenEnd.EnforceOpenEnd);
                settings.Add("OpenEndHeight", _row.OpenEnd.Height);
                settings.Add("OpenEndWidth", _row.OpenEnd.Width);
                settings.Add("MaxOpenEndLength", _row.OpenEnd.MaxLength);
                settings.Add("MinOpenEndLength", _row.OpenEnd.MinLength);
                settings.Add("OpenEndSize", _row.OpenEnd.Size);
                settings.Add("OpenEndLines", _row.OpenEnd.Lines);

                // Only the flag is written here; the DisplayIf logic itself is not put into the
                // row settings.
                if (_row.OpenEnd.DisplayIf is not null)
                {
                    settings.Add("DisplayIfDisableInstead", _row.OpenEnd.DisplayIfDisableInstead);
                }
            }
        }
        else if (axis is Column)
        {
            if (axis is VariableColumn var_col && !var_col.AnswerRequired)
            {
                settings.Add("AnswerRequired", false);
            }

            var col = (Column)axis;

            // Unlike rows, columns add "Fixed" unconditionally from SequentiallyFixed; it survives
            // the final filter unless that value is null.
            settings.Add("Fixed", col.SequentiallyFixed);

            if (!string.IsNullOrEmpty(col.WebColor))
            {
                settings.Add("Color", col.WebColor);
            }

            if (!string.IsNullOrEmpty(col.Width))
            {
                settings.Add("Width", col.Width);
            }

            if (col.TypeSettings is not null)
            {
                // Each non-null type setting is copied under its own key. Dictionary.Add throws on
                // a duplicate key, so these keys must differ from AnswerRequired, Fixed, Color and
                // Width added above.
                foreach (var ts in ((IDictionary<string, object>)col.TypeSettings).Where(ts => ts.Value is not null))
                {
                    settings.Add(ts.Key, FormatWCSValue(ts.Key, ts.Value.ToString()));
                }
            }
        }

        // Removes entries whose value is null, such as a row "Fixed" of null or a FormatWCSValue
        // result of null. The method returns null when no key remains, so an axis with nothing to
        // say exports no settings object.
        settings = settings
            .Where(s => s.Value is not null)
            .ToDictionary(s => s.Key.ToString(), s => s.Value);
        return settings.Keys.Count > 0 ? settings.ToDictionary(p => p.Key, p => p.Value) : null;
    }

    private IEnumerable<QuestionAction> ExportActions(IEnumerable<IQuestionAction> questionActions)
    {
        // Each action is exported as ExportQuestionAction writes it (type, condition, properties,
        // selections), the shape the import reads back. The actions of this model carry no
        // exec-on-select or max-selection-count flags, so options.ExportExecQuestionActions has
        // nothing to leave out.
        var actions = questionActions.Select(ExportQuestionAction);

        // An empty action sequence exports as null instead of an empty list.
        return actions.Any()
            ? actions.ToList()
            : null;
    }

    /// <summary>
    /// Returned lazily: each Selection is built only when the caller enumerates the result. Empty
    /// formulas and priorities become null; non-empty formulas get the advanced-logic prefix, for
    /// example "x &gt; 1" becomes "logic:adv;x &gt; 1".
    /// </summary>
    private IEnumerable<Selection> ExportSelections(SelectionDefinition definition)
    {
        return definition.Selections
            .Select(s => new Selection
            {
                // Add 'logic:adv;' prefix to selection formulae
                Condition = !string.IsNullOrEmpty(s.InclusionFormula) ? $"logic:adv;{s.InclusionFormula}" : null,
                Priority = !string.IsNullOrEmpty(s.Priority) ? s.Priority : null,
                Score = !string.IsNullOrEmpty(s.ScoreFormula) ? $"logic:adv;{s.ScoreFormula}" : null,
                Value = s.Value
            });
    }

    /// <summary>
    /// One SelectionVariable per definition variable, copying name and mention as they are; also
    /// evaluated lazily.
    /// </summary>
    private IEnumerable<SelectionVariable> ExportSelectionVariables(SelectionDefinition definition)
    {
        return definition.Variables
            .Select(v => new SelectionVariable
            {
                Name = v.VariableName,
                Mention = v.Mention
            });
    }

    /// <summary>
    /// Turns action properties into a name/value map. Properties that store internal ids are
    /// replaced by the name of the referenced block, variable or question, under a key without the
    /// "Id" suffix.
    /// </summary>
    private IDictionary<string, object> ExportActionProperties(IQuestionAction action)
    {
        var properties = new Dictionary<string, object>();

        // Look up blocks, variables and questions by their ids
        foreach (var property in action.Properties)
        {
            switch (property.Name)
            {
                case "BlockId":
                    // A value that is not an integer drops the property entirely. An id with no
                    // matching entity gives a null name, which the filter below removes.
                    if (!int.TryParse(property.Value, out var blockId)) break;
                    properties.Add("Block", GetBlockById(blockId)?.Name);
                    break;
                case "VariableId":
                    if (!int.TryParse(property.Value, out var variableId)) break;
                    properties.Add("Variable", GetVariableById(variableId)?.Name);
                    break;
                case "ActionResultVariableId":
                    if (!int.TryParse(property.Value, out var actionResultVariableId)) break;
                    properties.Add("ActionResultVariable", GetVariableById(actionResultVariableId)?.Name);
                    break;
                case "RequestStatusCodeVariableId":
                    if (!int.TryParse(property.Value, out var requestStatusCodeVariableId)) break;
                    properties.Add("RequestStatusCodeVariable", GetVariableById(requestStatusCodeVariableId)?.Name);
                    break;
                case "RequestResponseVariableId":
                    if (!int.TryParse(property.Value, out var requestResponseVariableId)) break;
                    properties.Add("RequestResponseVariable", GetVariableById(requestResponseVariableId)?.Name);
                    break;
                case "RequestDurationVariableId":
                    if (!int.TryParse(property.Value, out var requestDurationVariableId)) break;
                    properties.Add("RequestDurationVariable", GetVariableById(requestDurationVariableId)?.Name);
                    break;
                case "InputVariableId":
                    if (!int.TryParse(property.Value, out var inputVariableId)) break;
                    properties.Add("InputVariable", GetVariableById(inputVariableId)?.Name);
                    break;
                case "TargetVariableId":
                    if (!int.TryParse(property.Value, out var targetVariableId)) break;
                    properties.Add("TargetVariable", GetVariableById(targetVariableId)?.Name);
                    break;
                // Question references are normally copied as stored. They are resolved to a name
                // only when a Relative property containing "Absolute" exists and the value is a
                // plain integer. The regex excludes values such as "+2", which int.TryParse would
                // otherwise accept. Example: Relative "Absolute" and Question "42" give the name
                // of question 42, or "42" when no such question exists.
                case "Question":
                    var qValue = property.Value;
                    // export relative question references with an absolute question name
                    var relative = action.Properties.FirstOrDefault(p => p.Name == "Relative");
                    if (relative is not null
                        && relative.Value.Contains("Absolute")
                        && !Regex.IsMatch(property.Value, "^\\+\\d+$")
                        && int.TryParse(property.Value, out var qId))
                    {
                        qValue = GetQuestionById(qId)?.Name ?? property.Value;
                    }
                    properties.Add(property.Name, qValue);
                    break;
                // These three properties are never copied into the exported map.
                case "JSONDefinition" or "SelectionCount" or "ResultMapping":
                    break;
                default:
                    // All other properties are passed through FormatWCSValue under their own name;
                    // a null result is removed below.
                    properties.Add(property.Name, FormatWCSValue(property.Name, property.Value));
                    break;
            }
        }

        // Drops null values and returns null when nothing is left. Each property name must occur
        // once, because Add throws on a duplicate.
        properties = properties
            .Where(p => p.Value is not null)
            .ToDictionary(p => p.Key, p => p.Value);
        return properties.Keys.Count > 0 ? properties.ToDictionary(p => p.Key, p => p.Value) : null;
    }

    /// <summary>
    /// choiceLists maps an internal choice-list id to the list that receives the exported choices.
    /// Choices from lists not in that map are skipped. The local dictionary maps each exported
    /// choice's internal id to its Choice so later passes can attach data.
    /// </summary>
    private void ExportChoices(IDictionary<int, IList<Choice>> choiceLists, IEnumerable<int> choiceListIds)
    {
        var choices = new Dictionary<int, Choice>();
        var internalChoices = context.ChoiceLists.GetChoices(choiceListIds);
        foreach (var internalChoice in internalChoices)
        {
            if (choiceLists.TryGetValue(internalChoice.ChoiceListId, out IList<Choice> choiceList))
            {
                var choice = new Choice
                {
                    TranslatedTexts = new Dictionary<string, IDictionary<string, string>>(),
                    Value = internalChoice.Value,
                    Position = internalChoice.Position,
                    ParentValue = internalChoice.ParentValue
                };

                // Base open-end settings come from the choice record itself. ExportChoiceSettings
                // runs later and checks OpenEndType before adding its own open-end settings.
                if (internalChoice.OpenEnd != OpenEndType.None)
                {
                    choice.AddSetting("OpenEndType", internalChoice.OpenEnd.ToString());
                    choice.AddSetting("MaxOpenEndLength", internalChoice.OpenEndMaxLength);
                    choice.AddSetting("MinOpenEndLength", internalChoice.OpenEndMinLength);
                    choice.AddSetting("OpenEndHeight", internalChoice.OpenEndHeight);
                    choice.AddSetting("OpenEndWidth", internalChoice.OpenEndWidth);
                    choice.AddSetting("DisplayOpenEndOnlyWhenSelected", internalChoice.OpenEndDisplayWhenSelected);
                    choice.AddSetting("EnforceOpenEnd", internalChoice.EnforceOpenEnd);
                    choice.AddSetting("OpenEndSize", internalChoice.OpenEndSize);
                    choice.AddSetting("OpenEndLines", internalChoice.OpenEndLines);
                }
                // Flags are written only when they differ from the usual defaults: Default, Fixed
                // and Exclusive only when true, Visible only when false.
                if (internalChoice.Default)
                {
                    choice.AddSetting("Default", true);
                }
                if (!internalChoice.Visible)
                {
                    choice.AddSetting("Visible", false);
                }
                if (internalChoice.Fixed)
                {
                    choice.AddSetting("Fixed", true);
                }
                if (internalChoice.Exclusive)
                {
                    choice.AddSetting("Exclusive", true);
                }

                // Throws if the same internal choice id is returned twice.
                choices.Add(internalChoice.Id, choice);
                choiceList.Add(choice);
            }
        }

        // The follow-up passes run only when at least one choice was exported, and they all use
        // the same snapshot of choice ids. Each pass changes the Choice objects already added to
        // the caller's lists.
        if (choices.Count > 0)
        {
            var choiceIds = new int[choices.Keys.Count];
            choices.Keys.CopyTo(choiceIds, 0);

            ExportChoiceSettings(choices, choiceIds);
            ExportChoiceTexts(choices, choiceIds);
            ExportChoiceSkipLogics(choices, choiceIds);
            ExportChoiceDisplayLogics(choices, choiceIds);
        }
    }

    /// <summary>
    /// Adds stored per-choice settings. Settings for choice ids not exported above are ignored.
    /// </summary>
    private void ExportChoiceSettings(IDictionary<int, Choice> choices, IEnumerable<int> choiceIds)
    {
        var internalSettings = context.ChoiceLists.GetChoiceSettings(choiceIds);
        foreach (var internalSetting in internalSettings)
        {
            if (!choices.TryGetValue(internalSetting.ChoiceId, out Choice choice))
            {
                continue;
            }

            // DisableColumns holds a list of ids, written as text such as "3, 5, 8"; a null list
            // writes nothing.
            if (internalSetting.Name == "DisableColumns")
            {
                IEnumerable<int> ids = internalSetting.GetValue<IEnumerable<int>>();
                if (ids is not null)
                {
                    choice.AddSetting(internalSetting.Name, string.Join(", ", ids));
                }
            }
            else if (internalSetting.Name.Equals("OpenEnd", System.StringComparison.OrdinalIgnoreCase))
            {
                var openEnd = internalSetting.GetValue<OpenEndSettings>();
                // The OpenEnd setting applies only when the choice does not already have a usable
                // open-end type. This is true when there are no settings, no OpenEndType key, a
                // value that does not parse as OpenEndType, or None. Example: a choice whose own
                // record set OpenEndType to a real type keeps that; this setting is ignored.
                if (openEnd is not null
                    && openEnd.TypeEnum != GridOpenEndType.None
                    && (choice.Settings is null
                        || !choice.Settings.TryGetValue("OpenEndType", out var v)
                        || !System.Enum.TryParse<OpenEndType>(v.ToString(), out var vType)
                        || vType == OpenEndType.None))
                {
                    choice.AddSetting("OpenEndType", openEnd.TypeEnum.ToString());
                    choice.AddSetting("OpenEndVariable", openEnd.VariableName);
                    choice.AddSetting("OpenEndAnswerCode", openEnd.AnswerCode);
                    choice.AddSetting("EnforceOpenEnd", openEnd.EnforceOpenEnd);
                    choice.AddSetting("OpenEndHeight", openEnd.Height);
                    choice.AddSetting("OpenEndWidth", openEnd.Width);
                    choice.AddSetting("MaxOpenEndLength", openEnd.MaxLength);
                    choice.AddSetting("MinOpenEndLength", openEnd.MinLength);
                    choice.AddSetting("OpenEndSize", openEnd.Size);
                    choice.AddSetting("OpenEndLines", openEnd.Lines);
                    if (openEnd.DisplayIf is not null)
                    {
                        // Unlike axis rows, choices also export the open-end DisplayIf logic,
                        // together with the disable-instead flag.
                        choice.OpenEndDisplayLogic = ExportLogic(openEnd.DisplayIf);
                        choice.AddSetting("DisplayIfDisableInstead", openEnd.DisplayIfDisableInstead);
                    }
                }
            }
            else if (internalSetting.Name == "Color")
            {
                var color = internalSetting.GetValue<string>();
                if (!string.IsNullOrEmpty(color))
                {
                    // A color stored as an integer ARGB value, such as "-65536", is converted to a
                    // Color and formatted by GetColorHexCode. Any other non-empty text is passed
                    // on as it is.
                    if (int.TryParse(color, out int argb))
                    {
                        var c = Color.FromArgb(argb);
                        choice.AddSetting(internalSetting.Name, FormatWCSValue(internalSetting.Name, GetColorHexCode(c)));

                    }
                    else
                    {
                        choice.AddSetting(internalSetting.Name, FormatWCSValue(internalSetting.Name, color));
                    }
                }
            }
            else {
                // Remaining settings are read as strings; empty or null values are not written.
                var value = internalSetting.GetValue<string>();
                if (!string.IsNullOrEmpty(value))
                {
                    choice.AddSetting(internalSetting.Name, FormatWCSValue(internalSetting.Name, value));
                }
            }
        }
    }

    /// <summary>
    /// Sets each exported choice's skip logic. If one choice has several records, the last one read
    /// wins.
    /// </summary>
    private void ExportChoiceSkipLogics(IDictionary<int, Choice> choices, IEnumerable<int> choiceIds)
    {
        var internalSkipLogics = context.ChoiceLists.GetChoiceSkipLogics(choiceIds);
        foreach (var internalSkipLogic in internalSkipLogics)
        {
            if (!choices.TryGetValue(internalSkipLogic.ChoiceId, out Choice choice))
            {
                continue;
            }

            choice.SkipLogic = ExportLogic(internalSkipLogic.SkipLogic);
        }
    }

    /// <summary>
    /// Fills DisplayLogic from the SkipLogic property of each display-logic record; as above, the
    /// last record for a choice wins.
    /// </summary>
    private void ExportChoiceDisplayLogics(IDictionary<int, Choice> choices, IEnumerable<int> choiceIds)
    {
        var internalDisplayLogics = context.ChoiceLists.GetChoiceDisplayLogics(choiceIds);
        foreach (var internalDisplayLogic in internalDisplayLogics)
        {
            if (!choices.TryGetValue(internalDisplayLogic.ChoiceId, out Choice choice))
            {
                continue;
            }

            choice.DisplayLogic = ExportLogic(internalDisplayLogic.SkipLogic);
        }
    }

    /// <summary>
    /// Builds one exported variable per input variable, in input order, materialized into a list.
    /// </summary>
    private IList<Variable> ExportVariables(IEnumerable<IVariable> variables)
    {
        return variables
            .Select(v => new Variable
            {
                Name = v.Name,
                Type = v.VariableTypeEnum,
                Settings = ExportVariableSettings(v),
                TranslatedTexts = ExportVariableTexts(v)
            })
            .ToList();
    }

    /// <summary>
    /// Return dictionary of variable settings.
    /// </summary>
    private IDictionary<string, object> ExportVariableSettings(IVariable variable)
    {
        // Each stored setting is read back by its definition name through GetSetting<string>.
        // Empty values are skipped, and a FormatWCSValue result of null is filtered out below.
        var settings = new Dictionary<string, object>();
        foreach (var setting in variable.Settings)
        {
            string name = setting.VariableSettingDefinition.Name;
            string value = variable.GetSetting<string>(name);
            if (!string.IsNullOrEmpty(value))
            {
                settings.Add(name, FormatWCSValue(name, value));
            }
        }

        // Returns null instead of an empty map when no setting has a value.
        settings = settings.Where(s => s.Value is not null).ToDictionary(s => s.Key.ToString(), s => s.Value);
        return settings.Keys.Count > 0 ? settings.ToDictionary(p => p.Key, p => p.Value) : null;
    }

    private IDictionary<string, IDictionary<string, string>> ExportVariableTexts(IVariable variable)
    {
        var texts = new Dictionary<string, IDictionary<string, string>>();
        // Groups translations by setting definition and keeps only localizable-text definitions,
        // giving one group per translatable setting.
        var translatableSettings = variable.TranslatableVariableSettings
            .GroupBy(s => s.VariableSettingDefinition)
            .Where(s => s.Key.Type == VariableSettingType.LocalizableText);
        foreach (var translatableSetting in translatableSettings)
        {
            // Builds one entry per export language, holding the first text in that language or
            // null if there is none. The count check passes whenever state.languages is non-empty.
            var localizedSetting = state.languages.ToDictionary(l => l, l => translatableSetting.FirstOrDefault(s => s.Language == l)?.Text);
            if (localizedSetting.Count > 0)
            {
                texts.Add(translatableSetting.Key.Name, localizedSetting.Compact());
            }
        }
        return texts.Compact();
    }

    /// <summary>
    /// Returns an export-wide style id, or null when the question has no style. Ids are positions
    /// in state.questionStyleById. The first style seen gets 0, the next new one 1, and a style met
    /// again reuses its id, so each internal style is exported once.
    /// </summary>
    private int? FindOrCreateQuestionStyle(IQuestionTypeStyle questionTypeStyle)
    {
        if (questionTypeStyle is null)
        {
            return null;
        }

        if (!state.questionStyleIdByInternalId.ContainsKey(questionTypeStyle.Id))
        {
            var style = ExportQuestionStyle(questionTypeStyle);
            // The id is taken before appending, so it equals the index the new style will occupy.
            // Both collections must grow together for this to hold.
            var id = state.questionStyleById.Count;
            state.questionStyleIdByInternalId.Add(questionTypeStyle.Id, id);
            state.questionStyleById.Add(style);
            return id;
        }

        return state.questionStyleIdByInternalId[questionTypeStyle.Id];
    }

    private QuestionStyle ExportQuestionStyle(IQuestionTypeStyle questionTypeStyle)
    {
        // Property names must be unique, because ToDictionary throws on a duplicate. Values that
        // FormatWCSValue turns into null are dropped from the style's properties.
        var props = questionTypeStyle.QuestionTypeStyleProperties.ToDictionary(p => p.Name, p => FormatWCSValue(p.Name, p.Value))
            .Where(s => s.Value is not null)
            .ToDictionary(s => s.Key, s => s.Value);
        return new QuestionStyle
        {
            Name = questionTypeStyle.Name,
            Properties = props
        };
    }
}
