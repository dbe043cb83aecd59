/*
 * Converts questionnaire entities (theme texts, blocks, block items, questions and grid axes) into
 * Web API definition objects meant for JSON serialization. ExportBlocks maps each block and calls
 * ExportQuestions on its position-ordered items, plus the randomization, settings, theme and logic
 * exporters. ExportQuestions walks the items in order and builds one Question per question item,
 * while page-break items set a flag on the question before them. Grid questions take their row and
 * column structure from a default-language wrapper and then merge each language's texts into those
 * rows and columns by position. The methods share the fields version, context and state; state
 * supplies the export languages and the default language.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.SAT;
using Evsano.API.WebAPI.Definition.Questionnaire;
using Evsano.Data;
using Evsano.Model.SAT.Converters;
using Evsano.Model.SAT.Enums;
using Evsano.Resources;
using Newtonsoft.Json;
using MelviVio.Web.Controls;
using MelviVio.Web.Controls.Grids;
using Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic;
using System.Globalization;
using static Evsano.Resources.Types;
using Axis = Evsano.API.WebAPI.Definition.Questionnaire.Axis;
using Torrira.SAT.BLL.DataServices.Settings;
using GridSettings = Torrira.SAT.BLL.DataServices.Settings.GridSettings;

namespace Torrira.SAT.BLL.DataServices
{
    public partial class QuestionnaireJsonService
    {
        // ExportThemeTexts
        // Exports all translations for this questionnaire for the specified theme, ready to be serialized as JSON and sent somewhere else, like into the survey model.
        private IDictionary<string, IDictionary<string, string>> ExportThemeTexts(ITheme theme)
        {
            // Default text definitions are loaded from the data context of the questionnaire's
            // ContextId. Each one's Name becomes a key of the result, and its Id links it to the
            // theme's texts.
            var defaultTexts = Evsano.Data.DataContext.Get(version.Questionnaire.ContextId).Theme.GetThemeDefaultTexts(context.QuestionnaireVersion.Questionnaire.UseS2);
            // When state.languages is set, only those languages are exported; otherwise the
            // languages come from the texts stored on the theme itself.
            if (state.languages != null)
            {
                return defaultTexts.ToDictionary(g => g.Name, g =>
                {
                    var themeTexts = theme.ThemeTexts.Where(t => t.ThemeDefaultTextId == g.Id);
                    // If the given theme has no text for this default entry and is not the
                    // questionnaire version's own theme (for example a block theme), the version
                    // theme's texts are used instead.
                    if (themeTexts.Count() == 0 && context.QuestionnaireVersion.Theme.Id != theme.Id)
                    {
                        themeTexts = context.QuestionnaireVersion.Theme.ThemeTexts.Where(t => t.ThemeDefaultTextId == g.Id);
                    }

                    IDictionary<string, string> texts;

                    //Add missing language with text from resource file.
                    if (themeTexts.Count() == 0)
                    {
                        // With no stored texts, each language gets the resource string
                        // "TranslateTheme_{Name}Text" looked up in that culture; GetString returns
                        // null when no resource matches, and an unknown language name makes the
                        // CultureInfo constructor throw.
                        texts = state.languages.ToDictionary(l => l, l => (global::Resources.Types.ResourceManager.GetString(string.Format("TranslateTheme_{0}Text", g.Name), new CultureInfo(l, false)))).Compact();
                    }
                    else
                    {
                        // A requested language with no stored text maps to null, and if a language
                        // has several texts FirstOrDefault keeps the first.
                        texts = state.languages.ToDictionary(l => l, l => themeTexts.FirstOrDefault(t => t.Language == l)?.Text).Compact();
                    }

                    // An entry with no texts left becomes null rather than an empty dictionary.
                    return texts.Count > 0 ? texts : null;
                }).Compact();
            }
            else
            {
                // The distinct languages found across all of the theme's texts, used only to fill
                // entries that have no stored text.
                var themeLanguages = theme.ThemeTexts.Select(t => t.Language).Distinct();
                return defaultTexts.ToDictionary(g => g.Name, g =>
                {
                    var themeTexts = theme.ThemeTexts.Where(t => t.ThemeDefaultTextId == g.Id);

                    IDictionary<string, string> texts;

                    if (themeTexts.Count() == 0)
                    {
                        texts = themeLanguages.ToDictionary(l => l, l => (global::Resources.Types.ResourceManager.GetString(string.Format("TranslateTheme_{0}Text", g.Name), new CultureInfo(l, false)))).Compact();
                    }
                    else
                    {
                        // Keys are the stored text languages; two texts with the same language for
                        // one default entry make ToDictionary throw ArgumentException.
                        texts = themeTexts.ToDictionary(l => l.Language, l => l.Text).Compact();
                    }

                    return texts.Count > 0 ? texts : null;
                }).Compact();
            }
        }

        // ExportBlocks
        // Exports each of the provided blocks into an object ready to be serialized as JSON and sent somewhere else, like into the survey model.
        private IEnumerable<Block> ExportBlocks(IEnumerable<IBlock> blocks)
        {
            // Select is deferred, so the Block objects and their nested exports are built each
            // time the result is enumerated, for example during serialization. Theme is null when
            // the block uses the default theme or has none.
            return blocks.Select(b => new Block
            {
                Id = b.Id,
                Name = b.Name,
                Questions = ExportQuestions(b.Items.OrderBy(x => x.Position)),
                Randomizations = ExportRandomizations(b),
                Theme = b.UseDefaultTheme || b.Theme == null ? null : ExportTheme(b.Theme, true),
                Settings = ExportBlockSettings(b),
                SkipLogic = ExportLogic(b.SkipLogic)
            });
        }

        // ExportRandomizations
        // Exports randomizations for a block
        private IEnumerable<Randomization> ExportRandomizations(IBlock block)
        {
            // A block without randomizations yields an empty list, not null.
            if (block.QuestionsRandomizations == null)
            {
                return new List<Randomization>();
            }

            // Bounds joins the start and end question names with a hyphen, e.g. start "Q1" and end
            // "Q5" give "Q1-Q5".
            return block.QuestionsRandomizations.Select(r => new Randomization
            {
                Id = r.Id,
                Bounds = r.StartQuestion.Name + "-" + r.EndQuestion.Name,
                Start = r.StartQuestion.Name,
                End = r.EndQuestion.Name,
                GroupCount = r.GroupCount,
                Pattern = r.RandomizationPattern,
                SynchronizedWithId = r.SynchronizeWithId
            });
        }

        // ExportBlockSettings
        // Exports settings for a block
        private IDictionary<string, object> ExportBlockSettings(IBlock block)
        {
            // Only non-default values are written: the flags appear only when true, and
            // UseDefaultTheme appears only when false.
            var settings = new Dictionary<string, object>();

            if (!string.IsNullOrEmpty(block.Description))
            {
                settings.Add("Description", block.Description);
            }

            if (block.AutoPageBreakAfterQuestion)
            {
                settings.Add("AutoPageBreak", true);
            }

            if (block.AutoAdvance)
            {
                settings.Add("AutoAdvance", true);
            }
            if (block.DisplayShortcuts)
            {
                settings.Add("DisplayShortcuts", true);
            }
            if (!block.UseDefaultTheme)
            {
                settings.Add("UseDefaultTheme", false);
            }
            if (block.EnableLooping)
            {
                settings.Add("EnableLooping", true);
            }
            if(block.IsSection)
            {
                settings.Add("IsSection", true);
            }
            // MaxLoopSize is written only when looping is enabled, so an export without
            // EnableLooping never carries a loop size.
            if (block.EnableLooping)
            {
                settings.Add("MaxLoopSize", block.MaxLoopSize);
            }
            // Remove all null values
            settings = settings.Where(s => s.Value != null).ToDictionary(s => s.Key.ToString(), s => s.Value);

            // Remove unused settings.
            if (settings.Keys.Count <= 0)
            {
                // A block whose settings are all defaults exports null instead of an empty
                // dictionary.
                return null;
            }

            return new Dictionary<string, object>(settings);
        }

        // ExportQuestions
        // Exports each of the provided questions into an object ready to be serialized as JSON and sent somewhere else, like into the survey model.
        private IEnumerable<Question> ExportQuestions(IEnumerable<IBlockItem> items)
        {
            // A concrete list is built because a page break has to reach back and flag the
            // question added just before it.
            var list = new List<Question>();
            foreach (IBlockItem item in items)
            {
                // IS IT A QUESTION?
                if (item is IQuestion)
                {
                    // Type is parsed case-insensitively from the question type's name; Enum.Parse
                    // throws ArgumentException when no QuestionTypes member matches.
                    var question = (IQuestion)item;

                    var mq = new Question
                    {
                        Id = question.Id,
                        Name = question.Name,
                        Settings = ExportQuestionSettings(question),
                        Variables = ExportVariables(question.Variables),
                        DisplayLogic = ExportLogic(question.AskQuestionLogic),
                        SkipLogic = ExportLogic(question.SkipQuestionLogic),
                        PreLoadActions = ExportActions(question.PreLoadActions.OrderBy(x => x.Position)),
                        PostAnswerActions = ExportActions(question.PostAnswerActions.OrderBy(x => x.Position)),
                        TranslatedTexts = ExportQuestionTexts(question),
                        Type = (QuestionTypes)Enum.Parse(typeof(QuestionTypes), question.Type.Name, true)
                    };

                    // A randomization is exported only when the pattern setting exists and is
                    // nonzero; a stored pattern of 0 leaves VariableRandomization unset.
                    if (question.GetSetting<byte?>(ExtenderSettings.VariableRandomizationPattern.Name).HasValue && question.GetSetting<byte>(ExtenderSettings.VariableRandomizationPattern.Name) != 0)
                    {
                        mq.VariableRandomization = new Randomization
                        {
                            Pattern = (RandomizationPattern)question.GetSetting<byte>(ExtenderSettings.VariableRandomizationPattern.Name),
                            GroupCount = question.GetSetting<int?>(ExtenderSettings.VariableRandomizationGroupCount.Name),
                            GroupPattern = (RandomizationPattern)question.GetSetting<byte>(ExtenderSettings.VariableRandomizationGroupPattern.Name),
                            SynchronizedQuestion = GetQuestionNameFromSettingValue(question.GetSetting<string>(ExtenderSettings.VariableRandomizationSyncQuestionId.Name))
                        };
                    }
                    // The same rule applies to the choice list randomization, read from the
                    // composite settings.
                    if (question.GetSetting<byte?>(CompositeSettings.RandomizationPattern.Name).HasValue && question.GetSetting<byte>(CompositeSettings.RandomizationPattern.Name) != 0)
                    {
                        mq.ChoiceListRandomization = new Randomization
                        {
                            Pattern = (RandomizationPattern)question.GetSetting<byte>(CompositeSettings.RandomizationPattern.Name),
                            GroupCount = question.GetSetting<int?>(CompositeSettings.RandomizationGroupCount.Name),
                            GroupPattern = (RandomizationPattern)question.GetSetting<byte>(CompositeSettings.RandomizationGroupPattern.Name),
                            SynchronizedQuestion = GetQuestionNameFromSettingValue(question.GetSetting<string>(CompositeSettings.RandomizationSynchronizedQuestionId.Name))
                        };
                    }
                    // Row randomization for grids, read from the grid row settings; a pattern of 0
                    // or no pattern means no export.
                    if (question.GetSetting<byte?>(GridSettings.RowRandomizationPattern.Name).HasValue && question.GetSetting<byte>(GridSettings.RowRandomizationPattern.Name) != 0)
                    {
                        mq.RowRandomization = new Randomization
                        {
                            Pattern = (RandomizationPattern)question.GetSetting<byte>(GridSettings.RowRandomizationPattern.Name),
                            GroupCount = question.GetSetting<int?>(GridSettings.RowRandomizationGroupCount.Name),
                            GroupPattern = (RandomizationPattern)question.GetSetting<byte>(GridSettings.RowRandomizationGroupPattern.Name),
                            SynchronizedQuestion = GetQuestionNameFromSettingValue(question.GetSetting<string>(GridSettings.RowRandomizationSyncQuestionId.Name))
                        };
                    }
                    // Column randomization, read from the grid column settings under the same
                    // rule.
                    if (question.GetSetting<byte?>(GridSettings.ColumnRandomizationPattern.Name).HasValue && question.GetSetting<byte>(GridSettings.ColumnRandomizationPattern.Name) != 0)
                    {
                        mq.ColumnRandomization = new Randomization
                        {
                            Pattern = (RandomizationPattern)question.GetSetting<byte>(GridSettings.ColumnRandomizationPattern.Name),
                            GroupCount = question.GetSetting<int?>(GridSettings.ColumnRandomizationGroupCount.Name),
                            GroupPattern = (RandomizationPattern)question.GetSetting<byte>(GridSettings.ColumnRandomizationGroupPattern.Name),
                            SynchronizedQuestion = GetQuestionNameFromSettingValue(question.GetSetting<string>(GridSettings.ColumnRandomizationSyncQuestionId.Name))
                        };
                    }

                    // Question styles are resolved only when the context does not use S2; a
                    // missing or zero StyleId, or an id with no style, leaves StyleId unset.
                    if (!context.UseS2)
                    {
                        if (question.GetSetting<int?>("StyleId").HasValue && question.GetSetting<int>("StyleId") != 0)
                        {
                            var styleId = question.GetSetting<int>("StyleId");
                            var style = context.QuestionTypeStyles.GetById(styleId);
                            if (style != null)
                            {
                                // The id returned by FindOrCreateQuestionStyle, not the stored
                                // StyleId, is what the exported question carries.
                                mq.StyleId = FindOrCreateQuestionStyle(style);
                            }
                        }
                    }

                    // GRID LIST GRID LIST GRID LIST
                    if (question.Type.QuestionTypeGroup.Name == "GridTypes")
                    {
                        // One GridWrapper per export language; a language listed twice makes Add
                        // throw.
                        Dictionary<string, GridWrapper> wrappers = new Dictionary<string, GridWrapper>();

                        foreach (var l in state.languages)
                        {
                            wrappers.Add(l, new GridWrapper(context, question, l));
                        }

                        // The structure comes from the default language's wrapper, so
                        // state.defaultLanguage must be one of state.languages or the indexer
                        // throws KeyNotFoundException.
                        var gridWrapper = wrappers[state.defaultLanguage];
                        mq.Rows = ExportAxis(gridWrapper.Rows, mq.Variables);
                        mq.Columns = ExportAxis(gridWrapper.Columns, mq.Variables);

                        foreach (var l in state.languages)
                        {
                            // Rows are matched by position: the i-th row of each language's
                            // wrapper fills the i-th exported row, so each wrapper must list its
                            // rows in the same order, and a wrapper with more rows than the
                            // default one throws ArgumentOutOfRangeException.
                            int i = 0;

                            foreach (var r in wrappers[l].Rows)
                            {
                                var row = mq.Rows[i++];
                                // The texts dictionary is reused across languages so that each
                                // language adds to it. If a language adds nothing it is set back
                                // to null, and the next language starts a new dictionary.
                                var rowTexts = row.TranslatedTexts ?? (row.TranslatedTexts = new Dictionary<string, IDictionary<string, string>>());
                                ExportTranslatableStrings(rowTexts, null, l, r.GetSerializableObjectForTranslatableDatabaseSettings());
                                row.TranslatedTexts = rowTexts.Count > 0 ? rowTexts : null;
                            }

                            i = 0;
                            // Columns are merged with the same positional rule as rows.
                            foreach (var c in wrappers[l].Columns)
                            {
                                var col = mq.Columns[i++];
                                var colTexts = col.TranslatedTexts ?? (col.TranslatedTexts = new Dictionary<string, IDictionary<string, string>>());
                                ExportTranslatableStrings(colTexts, null, l, c.GetSerializableObjectForTranslatableDatabaseSettings());
                                col.TranslatedTexts = colTexts.Count > 0 ? colTexts : null;
                            }
                        }
                    }
                    // For lookup table questions, the Filter setting holds skip-logic JSON that is
                    // deserialized and converted into a LookupFilter.
                    if (question.Type.Name.Equals(QuestionTypes.LookupTable.ToString()))
                    {
                        var filter = question.Settings.FirstOrDefault(x => x.QuestionSettingDefinition.Name == ExtenderSettings.Filter.Name);
                        if(filter != null)
                        {
                            var skiplogic = JsonConvert.DeserializeObject<ISkipLogic>(filter.Value, new JsonSkipLogicConverter(null));
                            mq.LookupFilter = ExportLookupTableFilter(skiplogic);
                        }
                    }

                    list.Add(mq);
                }
                // IS IT A PAGE BREAK?
                else if (item is IPageBreak)
                {
                    // ADD A FLAG IN THE PREVIOUS QUESTION INDICATING A PAGE BREAK

                    if (list.Count() > 0)
                    {
                        // A page break marks the question before it; a page break that comes
                        // before any question has nothing to mark and is dropped.
                        list.Last().IsPageBreak = true;
                    }
                }
            }
            return list;
        }

        private LookupFilter ExportLookupTableFilter(ISkipLogic logic)
        {
            if(logic == null)
            {
                // A null logic, such as a filter that fails to deserialize to an object, gives no
                // filter.
                return null;
            }

            SequenceSkipLogicFactory.CreateSkipLogic(logic);
            var mlf = new LookupFilter();
            mlf.Operator = logic.ConditionOperator.GetDescription();
            mlf.Syntax = logic.Syntax;
            // One Condition per skip-logic condition, in the same order. Each copies the variable
            // name, the operator's description text and the raw value; ElementAt is called again
            // for each field.
            mlf.Conditions = new Condition[logic.SkipLogicConditions.Count()];
            for (int i = 0; i < logic.SkipLogicConditions.Count(); i++)
            {
                mlf.Conditions[i] = new Condition();
                mlf.Conditions[i].VariableName = logic.SkipLogicConditions.ElementAt(i).VariableToEvaluate.Name;
                mlf.Conditions[i].Operator = logic.SkipLogicConditions.ElementAt(i).Operator.GetDescription();
                mlf.Conditions[i].Value = logic.SkipLogicConditions.ElementAt(i).Value;
            }

            return mlf;

        }

        // ExportQuestionSettings
        // Exports settings for a question
        private IDictionary<string, object> ExportQuestionSettings(IQuestion question)
        {
            var settings = new Dictionary<string, object>();

            // Only non-default states are exported: AnswerRequired as its enum name when it is not
            // Yes, and Active only when false.
            if (question.AnswerRequired != AnswerRequired.Yes)
            {
                settings.Add(ExtenderSettings.AnswerRequired.Name, question.AnswerRequired.ToString());
            }
            if (!question.Active)
            {
                settings.Add(ExtenderSettings.Active.Name, false);
            }
            if (question.Type.Name.Equals(QuestionTypes.Slider.ToString()))
            {
                // A slider's "Type" comes from its first variable; a slider with no variables
                // makes ElementAt(0) throw.
                settings.Add("Type", question.Variables.ElementAt(0).VariableType.ToString());
            }

            foreach (var setting in question.GetQuestionTypeSettings())
            {
                var name = setting.QuestionSettingDefinition.Name;
                var value = setting.Value;

                // null settings values are valid and should be copied.
                // Do not copy empty string values, except null values

                if (string.IsNullOrEmpty(name))
                {
                    // Settings with no definition name cannot be keyed and are skipped.
                    continue;
                }

                // Empty strings are skipped here, while null values go on to the checks below.
                if (value != null && value.Equals(string.Empty))
                {
                    continue;
                }

                // OMIT "Internal" settings.
                if (IsInternalSetting(setting.QuestionSettingDefinition))
                {
                    continue;
                }

                // OMIT Translatable settings.
                if (setting.QuestionSettingDefinition.Translatable)
                {
                    continue;
                }

                // OMIT Grid Randomization Settings, these will be exported under randomizations for columns and rows.
                if (name == GridSettings.VariableRandomizationPattern.Name ||
                    name == GridSettings.RowRandomizationGroupPattern.Name ||
                    name == GridSettings.VariableRandomizationGroupCount.Name ||
                    name == GridSettings.ColumnRandomizationGroupPattern.Name ||
                    name == GridSettings.VariableRandomizationGroupPattern.Name ||
                    name == GridSettings.ColumnRandomizationSyncQuestionId.Name ||
                    name == GridSettings.VariableRandomizationSyncQuestionId.Name ||
                    name == GridSettings.RowRandomizationPattern.Name ||
                    name == GridSettings.RowRandomizationGroupCount.Name ||
                    name == GridSettings.ColumnRandomizationPattern.Name ||
                    name == GridSettings.RowRandomizationSyncQuestionId.Name ||
                    name == GridSettings.ColumnRandomizationGroupCount.Name)
                {
                    continue;
                }

                // ADD SETTING
                if (value != null)
                {
                    // Only non-null values are added, each passed through FormatWCSValue with its
                    // name. A name that is already present, for example one also written above as
                    // AnswerRequired, Active or "Type", makes Add throw.
                    settings.Add(name, FormatWCSValue(name, value));
                }
            }

            // Remove all null or missing values
            settings = settings.Where(s => s.Value != null).ToDictionary(s => s.Key.ToString(), s => s.Value);


            // Remove unused settings.
            if (settings.Keys.Count <= 0)
            {
                // No remaining settings means null instead of an empty dictionary.
                return null;
            }

            return new Dictionary<string, object>(settings);
        }

        private IList<Axis> ExportAxis(IEnumerable<MelviVio.Web.Controls.Grids.Axis> axes, IList<Variable> variables)
        {
            var list = new List<Axis>();
            foreach (var axis in axes)
            {
                // Name is taken from the axis Code, and Type is decided by GetAxisType.
                var d = new Axis
                {
                    Settings = ExportAxisSettings(axis),
                    Name = axis.Code,
                    OpenEndDisplayIf = ExportRowOpenEndDisplayIf(axis),
                    SkipLogic = ExportLogic(axis.HideIf),
                    Type = GetAxisType(axis)
                };

                // ADD VARIABLE ID'S FOR VARIABLE ROWS.
                if (axis is VariableRow)
                {
                    // VariableIds are positions in the question's exported variable list, not
                    // entity ids, and names with no matching variable are skipped. For example,
                    // with variables [a, b, c] and names [c, x, a], the result is [2, 0].
                    VariableRow vr = (VariableRow)axis;
                    var ids = new List<int>();
                    foreach (var varName in vr.VariableNames)
                    {
                        var variable = variables.FirstOrDefault(v => v.Name == varName);
                        if (variable != null)
                        {
                            ids.Add(variables.IndexOf(variable));
                        }
                    }
                    d.VariableIds = ids;
                }

                list.Add(d);
            }

            return list;
        }

        // ExportRowOpenEndDisplayIf
        // Returns the string value of the condition required for this question to display an open end field for this row.
        private string ExportRowOpenEndDisplayIf(MelviVio.Web.Controls.Grids.Axis axis)
        {
            // Only a Row with an open end that has a DisplayIf condition exports logic; every
            // other axis gets null.
            if (axis is Row)
            {
                var row = (Row)axis;
                if (row.OpenEnd != null && row.OpenEnd.DisplayIf != null)
                {
                    return ExportLogic(row.OpenEnd.DisplayIf);
                }
            }

            return null;
        }
    }
}
