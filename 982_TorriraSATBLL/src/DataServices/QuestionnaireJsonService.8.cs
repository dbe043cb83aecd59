/*
 * Converts questionnaire entities into the JSON export model and turns raw setting strings into
 * typed values. FormatWCSValue picks a converter by setting name and may return the value
 * unchanged, a converted value, a resolved name or null. The lookup helpers find questions,
 * variables and blocks either by id through the class's context member or by name by scanning the
 * blocks of its version member. The Export* helpers build Shortcut, QuestionAction and Variable
 * objects for the export. ExporterState carries the language order, default messages and empty
 * choice-list and style collections for one export.
 */
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Exceptions;
using Evsano.API.SAT;
using Evsano.API.Survey;
using static Evsano.API.SurveyControls.WebControlSettings;
using Evsano.API.SurveyEngine;
using Evsano.API.WebAPI.Definition.Questionnaire;
using Evsano.Data;
using System.Web;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization.Json;
using MelviVio.Web.Controls.Grids;
using Axis = MelviVio.Web.Controls.Grids.Axis;

namespace Torrira.SAT.BLL.DataServices {
    public partial class QuestionnaireJsonService {
        /// <summary>
        /// In the webcontrolsettings, the tag will be ignored if null.
        /// For example the line: "JS": "Fixed":"false"
        /// could be simply removed if it was false, resulting in a smaller json.
        /// DefaultValue, Referenced values and Entity IDs are converted
        /// to their Displayed names or null equivalent
        /// </summary>
        private object FormatWCSValue(string name, string value) {
            // A null or empty value yields null before the name is checked, so a numeric or
            // boolean setting with empty text never reaches a converter.
            if (string.IsNullOrEmpty(value)) { return null; }
            // Any value starting with "[" is returned as the raw string whatever the setting name,
            // so it is never converted, looked up or dropped.
            if (value.StartsWith("[")) { return value; }
            // The setting name alone picks the conversion. Names not listed here fall through to
            // the final return and keep their raw string.
            switch (name) {
                case "MaxLoopSize":
                case "OnHoverZoom":
                case "SplitStarIn":
                case "MaxFileSize":
                case "MaxAnswerLength":
                case "MaxCodedAnswers":
                case "NumberOfColumns":
                case "MinSearchLength":
                case "PageSize":
                case "Position":
                case "MinValue":
                case "MaxValue":
                case "MaxOpenEndLength":
                case "MinOpenEndLength":
                case "NumberOfDecimals":
                case "HighlightOpacity":
                case "FirstColumnWidth":
                case "VariableRandomizationGroupCount":
                case "RandomizationGroupCount":
                case "MaxAllowedAnswers":
                case "MinRequiredAnswers":
                case "NumberOfRowPerPage":
                case "RepeatHeader":
                case "OpenEndLines":
                case "RowRandomizationGroupCount":
                case "ColumnRandomizationGroupCount":
                case "DisableColumns":
                case "MaxResults":
                case "AutoCompleteMaxResults":
                case "StepValue":
                case "TicksInterval":
                case "Lines":
                    // Numeric settings go through ConvertNumber, so the JSON holds a number rather
                    // than quoted text.
                    return ConvertNumber(value);
                case "UseDefaultTheme":
                case "DisplayNoAnswer":
                case "DisplayShortcuts":
                case "InverseRendering":
                case "InvalidAsOpenEnd":
                case "DisplayIfDisableInstead":
                case "EnforceValidation":
                case "DisplayResetButton":
                case "ShowDropDown":
                case "DisplayTicks":
                case "EnforceOpenEnd":
                case "HideBackButton":
                case "AutoFormatting":
                case "UseChoiceTexts":
                case "Searchable":
                case "HideCursor":
                case "StackCards":
                case "MergeCells":
                case "EnableAxisHighlighting":
                case "IsSection":
                case "Exclusive":
                case "MultiLine":
                case "AutoPageBreak":
                case "EnableLooping":
                case "Fixed":
                case "Default":
                case "Visible":
                case "Active":
                case "DisplayOpenEndOnlyWhenSelected":
                case "EnableMobileRendering":
                case "RandomizationDisabled":
                case "UseMobileRenderingForDesktop":
                case "SetRespondentAppointment":
                case "EnableAxisSelection":
                    // Flag-style settings go through ConvertBoolean.
                    return ConvertBoolean(value);
                case "$DISPOSITION":
                case "Status":
                case "TerminateSurveyActionDisposition":
                    // All three disposition-style names share one enum type. The second argument
                    // to ConvertEnum differs per enum type, and DisplayOrder and CaseMode pass
                    // null instead.
                    return ConvertEnum<DispositionCode>(value, DispositionCode.Completed);
                case "ValueType":
                    return ConvertEnum<QuestionActionValueType>(value, QuestionActionValueType.Absolute);
                case "ColumnRandomizationGroupPattern":
                case "RowRandomizationPattern":
                case "ColumnRandomizationPattern":
                case "RowRandomizationGroupPattern":
                case "VariableRandomizationPattern":
                case "RandomizationPattern":
                case "RandomizationGroupPattern":
                case "VariableRandomizationGroupPattern":
                    // All eight randomization pattern names use RandomizationPattern with
                    // RandomEachTime as the second argument.
                    return ConvertEnum<RandomizationPattern>(value, RandomizationPattern.RandomEachTime);
                case "DisplayOrder":
                    return ConvertEnum<Evsano.API.SurveyControls.WebControlSettings.DisplayOrder>(value, null);
                case "CaseMode":
                    return ConvertEnum<Evsano.API.SurveyControls.WebControlSettings.CasingConstraint>(value, null);
                case "RowType":
                    return ConvertEnum<RowType>(value, RowType.Open);
                case "ColumnType":
                    return ConvertEnum<ColumnType>(value, ColumnType.Choice);
                case "UseSameChoicesAs":
                case "RowRandomizationSyncQuestionId":
                case "ColumnRandomizationSyncQuestionId":
                case "VariableRandomizationSyncQuestionId":
                case "RandomizationSynchronizedQuestionId":
                    // These settings hold a question id, which is exported as the question's name.
                    // For example "42" becomes the name of question 42, and text that is not a
                    // number becomes null.
                    return GetQuestionNameFromSettingValue(value);
                case "BlockId":
                    // Block and variable ids are exported as names through the name lookups.
                    return FindBlockName(value);
                case "VariableId":
                    return FindVariableName(value);
                case "ResetButtonText":
                case "CardGroupLabels":
                case "OpenEndRowLabel":
                case "MergeRightLabel":
                case "SelectValueLabel":
                case "RowTranslatableSettings":
                case "OpenEndColumnLabel":
                case "LabelsHeader":
                case "ColumnTranslatableSettings":
                case "LowerBoundNotFulfilledMessage":
                case "UpperBoundNotFulfilledMessage":
                case "MergeLeftLabel":
                case "RowRightLabels":
                case "GroupLabel":
                case "RightLabel":
                case "CardLabels":
                case "LeftLabel":
                case "ShortText":
                case "NoAnswerLabel":
                case "RowLeftLabels":
                case "TotalRowLabel":
                case "AnswersHeader":
                case "Label":
                case "StyleId":
                case "Labels":
                case "AxisTranslatableSettings":
                case "RowLeftLabelsHeader":
                case "ChoiceRowLeftLabelsHeader":
                case "Text":
                     // Text and label settings always yield null, the same result as an empty
                     // value.
                     return null;
            }
            // Reached only for names the switch does not handle.
            return value;
        }

        #region object Gatheres
        /// <summary>
        /// An id of 0 returns null without a query. A missing item is caught as
        /// ItemNotFoundException and also yields null. The block and variable lookups below follow
        /// the same pattern.
        /// </summary>
        private IQuestion GetQuestionById(int id) {
            if (id == 0) { return null; }
            try {
                return context.Questions.GetById(id);
            } catch (ItemNotFoundException) { return null; }
        }
        /// <summary>
        /// Scans the items of every block in the version and returns the first question whose name
        /// matches exactly (case-sensitive). It returns null when no question matches.
        /// </summary>
        private IQuestion GetQuestionByName(string name) {
            return (IQuestion)version.Blocks.SelectMany(b => b.Items).OfType<IQuestion>().FirstOrDefault(q => q.Name == name);
        }
        private IVariable GetVariableById(int id) {
            if (id == 0) { return null; }
            try {
                return context.Variables.GetById(id);
            } catch (ItemNotFoundException) { return null; }
        }
        /// <summary>
        /// Flattens the variables of all questions in block order. If two questions hold a variable
        /// of the same name, the first one found wins.
        /// </summary>
        private IVariable GetVariableByName(string name) {
            return version.Blocks.SelectMany(b => b.Items).OfType<IQuestion>().SelectMany(q => q.Variables).FirstOrDefault(q => q.Name == name);
        }
        private IBlock GetBlockById(int id) {
            if (id == 0) { return null; }
            try {
                return context.Blocks.GetById(id);
            } catch (ItemNotFoundException) { return null; }
        }
        /// <summary>
        /// Only the version's blocks are searched, matched by exact name.
        /// </summary>
        private IBlock GetBlockByName(string name) {
            return version.Blocks.FirstOrDefault(q => q.Name == name);
        }
        #endregion object Gatherers


        #region Helpers
        /// <summary>
        /// True for settings of type HtmlInternal and for the listed names, whatever their type.
        /// </summary>
        bool IsInternalSetting(IQuestionSettingDefinition setting) {
            return setting.Type == QuestionTypeSettingType.HtmlInternal
                // These settings are saved as JSON even though they are actually values
                // and thus don't belong as an object.
                || setting.Name == "ColumnNames"
                || setting.Name == "RowLeftLabels"
                || setting.Name == "RowRightLabels"
                || setting.Name == "CardLabels"
                || setting.Name == "CardGroupLabels"
                || setting.Name == "LookupTable";
        }
        /// <summary>
        /// Null and bracketed values are returned unchanged. A numeric value is resolved to a
        /// question name through the context. Non-numeric text, or a NullReferenceException raised
        /// during the lookup, gives null.
        /// </summary>
        private string GetQuestionNameFromSettingValue(string value) {
            if (value == null || value.StartsWith("[")) { return value; }
            int id = default;
            try {
                if (int.TryParse(value.ToString(), out id)) {
                    return context.Questions.GetName(id);
                }
            } catch (NullReferenceException) { }
            return null;
        }

        /// <summary>
        /// Returns the enum name for rows and columns. Any other kind of Axis gives null.
        /// </summary>
        private string GetAxisType(Axis axis) {
            if (axis is Row row) {
                return row.RowType.ToString();
            }
            else if (axis is Column column) {
                return column.ColumnType.ToString();
            }
            return null;
        }
        /// <summary>
        /// Reads the action's "JSONDefinition" property. A missing, null or empty value gives null,
        /// so no deserialization is attempted.
        /// </summary>
        private SelectionDefinition GetSelectionDefinition(IQuestionAction action) {
            var definition = action.Properties.FirstOrDefault(p => p.Name == "JSONDefinition");
            if (definition == null || definition.Value == null || definition.Value == "") { return null; }
            return TorriraSerializer.Deserialize<SelectionDefinition>(definition.Value);
        }
        /// <summary>
        /// Zero alpha gives "transparent". Partial alpha gives rgba with alpha scaled to 0–1, so
        /// (255,0,0) at alpha 128 gives "rgba(255,0,0,0.5019608)". Full alpha gives hex, so
        /// (10,20,255) gives "#0A14FF". InvariantCulture keeps a dot as the decimal separator in
        /// every locale.
        /// </summary>
        string GetColorHexCode(Color color) {
            if (color.A == 0) { return "transparent"; }
            if (color.A < 255) {
                return string.Format(CultureInfo.InvariantCulture, "rgba({0},{1},{2},{3})", color.R, color.G, color.B, color.A / 255f);
            }
            return string.Format(CultureInfo.InvariantCulture, "#{0:X2}{1:X2}{2:X2}", color.R, color.G, color.B);
        }
        /// <summary>
        /// The target block is exported by name, and the exit type is cast numerically between the
        /// two enums.
        /// </summary>
        Shortcut ExportShortcut(IShortcut s) {
            return new Shortcut {
                Id = s.Id,
                BlockName = s.BranchToBlock.Name,
                Type = (ShortcutExitToType)s.ExitToType,
                TranslatedTexts = ExportShortcutTexts(s)
            };
        }
        QuestionAction ExportQuestionAction(IQuestionAction a) {
            var qa = new QuestionAction {
                Condition = this.ExportLogic(a.ExecutionCondition),
                Properties = this.ExportActionProperties(a),
                Type = (QuestionActionType)a.ActionType,
            };
            // Only selection actions get Selections and SelectionVariables (the import reads them
            // for that type). On every other type they stay unset.
            if (qa.Type == QuestionActionType.Selection) {
                // When the action has no JSONDefinition, Selections and SelectionVariables stay
                // unset even for a selection action.
                var definition = GetSelectionDefinition(a);
                if (definition != null) {
                    qa.Selections = ExportSelections(definition);
                    qa.SelectionVariables = ExportSelectionVariables(definition);
                }
            }
            return qa;
        }
        /// <summary>
        /// Besides its own fields, the variable's choice-list randomization is rebuilt from three
        /// settings. The pattern is stored as a byte and cast through int to the enum. The group
        /// count may be null. The sync question id is resolved to a name the same way as in
        /// FormatWCSValue.
        /// </summary>
        Variable ExportVariable(IVariable v) {
            return new Variable {
                Id = v.Id,
                Name = v.Name,
                Type = v.VariableTypeEnum,
                DataType = v.DataTypeEnum,
                MaxMention = v.MaxMention,
                Settings = ExportVariableSettings(v),
                ChoiceListId = GetChoiceListId(v.ChoiceListId),
                SkipLogic = ExportLogic(v.SkipLogic),
                TranslatedTexts = ExportVariableTexts(v),
                ChoiceListRandomization = new Randomization {
                    Pattern = (RandomizationPattern)(int)v.GetSetting<byte>("RandomizationPattern"),
                    GroupCount = v.GetSetting<int?>("RandomizationGroupCount"),
                    SynchronizedQuestion = GetQuestionNameFromSettingValue(v.GetSetting<string>("RandomizationSynchronizedQuestionId")),
                }
            };
        }

        /// <summary>
        /// Holds state for one export. The choice-list and question-style lists and their id
        /// dictionaries start empty.
        /// </summary>
        protected class ExporterState {
            public IList<IList<Choice>> choiceListById = new List<IList<Choice>>();
            public IDictionary<int, int> choiceListIdByInternalId = new Dictionary<int, int>();
            public IList<QuestionStyle> questionStyleById = new List<QuestionStyle>();
            public IDictionary<int, int> questionStyleIdByInternalId = new Dictionary<int, int>();

            public string[] languages;
            public IEnumerable<IDefaultMessageText> defaultMessages;
            public string defaultLanguage;
            /// <summary>
            /// The constructor reads the version's languages and default language, so these must be
            /// set before it is called.
            /// </summary>
            public ExporterState(IQuestionnaireContext context, IQuestionnaireVersion version) {
                defaultLanguage = version.SurveyOption.DefaultLanguage;
                // Puts the default language first. OrderBy sorts false before true and is stable,
                // so ["fr","en","de"] with default "en" becomes ["en","fr","de"].
                languages = version.Languages.Select(l => l.Language).OrderBy(l => l != defaultLanguage).ToArray();
                // Default messages are fetched once for all languages of the version, in the order
                // built on the line above.
                defaultMessages = context.Messages.GetDefaultMessages(languages);
            }
        }
        #endregion Helpers
    }
}
