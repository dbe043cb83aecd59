/*
 * Wraps a survey control's data provider so that a grid control sees only the variables belonging
 * to its rows, columns and open-ended text boxes. Nearly every member forwards to the wrapped
 * provider. The grid-specific work is building an ordered variable list from a GridWrapper created
 * over that same provider. GetVariables sends callers either to the cached list from
 * GetGridVariables or to a freshly built, row-interleaved list from
 * GetGridVariablesForDisplayOrderCalculator. Both lists are resolved against the underlying
 * provider's variables, with one GridDataProvider layer unwrapped.
 */
using System.Collections.Generic;
using System.Linq;
using Evsano.API.Entities;
using MelviVio.Web.Controls.Logic;

namespace MelviVio.Web.Controls.Grids
{
    public class GridDataProvider : Evsano.API.IControlDataProvider, Evsano.API.ISettingProvider, Evsano.API.IChoiceProvider, Evsano.API.IHasQuestion
    {
        /// <summary>
        /// Receives every forwarded call and supplies the full, unfiltered variable list that the
        /// grid lists are matched against.
        /// </summary>
        private Evsano.API.IControlDataProvider baseProvider;
        /// <summary>
        /// Row and column layout built over the same base provider in the constructor; read for
        /// positions, cell variable names, row open-ends and HideIf logic.
        /// </summary>
        private GridWrapper grid;
        /// <summary>
        /// Cache filled by the first GetGridVariables call; it stays null until then and is never
        /// cleared afterwards.
        /// </summary>
        private IVariable[] gridVariables;

        /// <summary>
        /// The grid wrapper is built eagerly here, but the variable list is computed only when
        /// first requested.
        /// </summary>
        public GridDataProvider(Evsano.API.IControlDataProvider _baseProvider)
        {
            baseProvider = _baseProvider;
            grid = new GridWrapper(_baseProvider);
        }

        /// <summary>
        /// Display-order requests are rebuilt on every call and bypass the cache. All other
        /// requests share the cached list, which is computed with useS2 left false when this method
        /// fills it.
        /// </summary>
        public IEnumerable<IVariable> GetVariables(bool performEliminationOnVariable = false, bool useForDisplayOrderCalculator = false)
        {
            if (useForDisplayOrderCalculator)
            {
                return GetGridVariablesForDisplayOrderCalculator();
            }

            // The assignment inside the null-coalescing expression stores the result, so later
            // calls skip the rebuild.
            return gridVariables ?? (gridVariables = GetGridVariables());
        }

        /// <summary>
        /// Returns a materialized snapshot of row positions in grid row order.
        /// </summary>
        public IEnumerable<int> GetRowsPositions()
        {
            return grid.Rows.Select(r => r.Position).ToArray();
        }

        public IEnumerable<int> GetColumnsPositions()
        {
            return grid.Columns.Select(c => c.Position).ToArray();
        }

        /// <summary>
        /// Builds the list in four segments: valid row open-ends, choice-grid open-ends, every
        /// row×column cell variable, then open-end-answer variables. Because the result is cached,
        /// the useS2 value of whichever call fills the cache decides the list that every later call
        /// gets.
        /// </summary>
        public IVariable[] GetGridVariables(bool useS2 = false)
        {
            if (gridVariables == null)
            {
                // When the grid's provider is itself a GridDataProvider, one level is unwrapped so
                // that its GetVariables does not hand back an already grid-filtered list.
                Evsano.API.IControlDataProvider provider = grid.Provider;
                if (provider is GridDataProvider)
                {
                    provider = (provider as GridDataProvider).baseProvider;
                }
                // Materialized once because the queries below re-enumerate it repeatedly.
                var allVariables = provider.GetVariables(false, false).ToArray();
                // Deferred query, so it is re-evaluated each time it is enumerated. It holds only
                // open-end settings of rows that actually show an open-end, meaning the type is
                // not None.
                var allRowOpenEnds = grid.Rows.OfType<VariableRow>().Where(r => r.OpenEnd != null && r.OpenEnd.TypeEnum != Evsano.API.Enums.GridOpenEndType.None).Select(r => r.OpenEnd);
                // With useS2 set, an open-end whose DisplayIf logic evaluates to false is also
                // dropped. Without useS2, display logic is ignored here.
                var validOpenEndVariableNames = allRowOpenEnds.Where(openEnd => openEnd.TypeEnum != Evsano.API.Enums.GridOpenEndType.None && IsOpenEndValidated(provider, allVariables, openEnd)
                && (!useS2 || ShouldDisplayOpenEnd(openEnd))).Select(openEnd => openEnd.VariableName);

                // Open-end variables of non-OpenEndAnswer questions, excluding any already named
                // by a row open-end (compared case-insensitively) so they are not listed twice.
                var openEndVariableNamesInChoiceGrid = allVariables.Where(v => v.HasOpenEnd)
                    .Where(v =>
                    {
                        if (v.Question.Type.Name != Evsano.Model.SAT.Enums.QuestionTypes.OpenEndAnswer.ToString())
                        {
                            return !allRowOpenEnds.Any(oe => string.Equals(oe.VariableName, v.Name, System.StringComparison.InvariantCultureIgnoreCase));
                        }
                        return false;
                    }).Select(v => v.Name);

                // Variables of OpenEndAnswer questions that have an open-end. Under S2 they are
                // kept only when Character-typed, and in all modes only when no row open-end
                // already names them.
                var nonOpenEndVariableNamesInChoiceGrid = allVariables.Where(v => v.HasOpenEnd)
                   .Where(v => v.Question.Type.Name == Evsano.Model.SAT.Enums.QuestionTypes.OpenEndAnswer.ToString())
                   .Where(v =>
                   {
                     if(!provider.UseS2 || (v.VariableTypeEnum == Evsano.API.Enums.VariableType.Character && provider.UseS2)){ 
                           return !allRowOpenEnds.Any(oe => string.Equals(oe.VariableName, v.Name, System.StringComparison.InvariantCultureIgnoreCase));
                        }
                      return false;
                   })
                   .Select(v => v.Name);

                // Row-major cross product that reads each row's variable name at each column's
                // Position. For example, rows R1 and R2 with columns at positions 0 and 1 give
                // R1[0], R1[1], R2[0], R2[1].
                var choiceVariableNames = grid.Rows.OfType<VariableRow>().SelectMany(r => grid.Columns, (r, c) => r.VariableNames[c.Position]);

                // The concatenation order sets the output order, and duplicate names are not
                // removed.
                var allVariableNames = validOpenEndVariableNames
                    .Concat(openEndVariableNamesInChoiceGrid)
                    .Concat(choiceVariableNames)
                    .Concat(nonOpenEndVariableNamesInChoiceGrid);

                // Resolves each name to variables by case-insensitive name match while keeping
                // name order rather than allVariables order. A name that matches nothing is
                // dropped, and a name that matches two variables differing only in case yields
                // both. For example, names "q1_oe", "Q1_1" against variables [Q1_1, Q1_OE] give
                // [Q1_OE, Q1_1].
                gridVariables = allVariableNames.SelectMany(name => allVariables, (name, variable) => new { name, variable })
                    .Where(a => string.Equals(a.name, a.variable.Name, System.StringComparison.InvariantCultureIgnoreCase))
                    .Select(a => a.variable)
                    .ToArray();
            }
            return gridVariables;
        }

        /// <summary>
        /// Same segments as GetGridVariables, but each row's valid open-end is placed directly
        /// after that row's cell variables, no DisplayIf filtering is applied, and nothing is
        /// cached.
        /// </summary>
        public IVariable[] GetGridVariablesForDisplayOrderCalculator()
        {
            Evsano.API.IControlDataProvider provider = grid.Provider;
            if (provider is GridDataProvider)
            {
                provider = (provider as GridDataProvider).baseProvider;
            }
            var allVariables = provider.GetVariables(false, false).ToArray();
            var allRowOpenEnds = grid.Rows.OfType<VariableRow>().Where(r => r.OpenEnd != null && r.OpenEnd.TypeEnum != Evsano.API.Enums.GridOpenEndType.None).Select(r => r.OpenEnd);
            // Materialized as a List so rows can remove the names they consume; Remove uses
            // ordinal string equality.
            var validOpenEndVariableNames = allRowOpenEnds.Where(openEnd => openEnd.TypeEnum != Evsano.API.Enums.GridOpenEndType.None && IsOpenEndValidated(provider, allVariables, openEnd)).Select(openEnd => openEnd.VariableName).ToList();
            // Built up lazily through repeated Concat; nothing is enumerated until the final
            // ToArray.
            IEnumerable<string> choiceVariableNames = new List<string>();


            foreach (VariableRow row in grid.Rows.OfType<VariableRow>())
            {
                var includeRowOpenEnd = row.OpenEnd != null && row.OpenEnd.TypeEnum != Evsano.API.Enums.GridOpenEndType.None;
                // Each row yields its cells in column order, read by column Position as in
                // GetGridVariables.
                var rowVariableNames = grid.Columns.Select(c => row.VariableNames[c.Position]);

                var rowOpenEndVariableNames = new List<string>();

                if (includeRowOpenEnd)
                {
                    // Remove returns true only if the name was still present. Each entry is
                    // therefore placed after at most one row, and two rows sharing a name consume
                    // one entry each.
                    var existsInValidOpenEnd = validOpenEndVariableNames.Remove(row.OpenEnd.VariableName);
                    if (existsInValidOpenEnd)
                    {
                        rowOpenEndVariableNames.Add(row.OpenEnd.VariableName);
                    }
                    
                }
                                        
                choiceVariableNames = choiceVariableNames.Concat(rowVariableNames).Concat(rowOpenEndVariableNames);
            }

            var openEndVariableNamesInChoiceGrid = allVariables.Where(v => v.HasOpenEnd)
                    .Where(v =>
                    {
                        if (v.Question.Type.Name != Evsano.Model.SAT.Enums.QuestionTypes.OpenEndAnswer.ToString())
                        {
                            return !allRowOpenEnds.Any(oe => string.Equals(oe.VariableName, v.Name, System.StringComparison.InvariantCultureIgnoreCase));
                        }
                        return false;
                    }).Select(v => v.Name);

            var nonOpenEndVariableNamesInChoiceGrid = allVariables.Where(v => v.HasOpenEnd)
                .Where(v => v.Question.Type.Name == Evsano.Model.SAT.Enums.QuestionTypes.OpenEndAnswer.ToString())
                .Where(v =>
                {
                    if (!provider.UseS2 || (v.VariableTypeEnum == Evsano.API.Enums.VariableType.Character && provider.UseS2))
                    {
                        return !allRowOpenEnds.Any(oe => string.Equals(oe.VariableName, v.Name, System.StringComparison.InvariantCultureIgnoreCase));
                    }
                    return false;
                })
                .Select(v => v.Name); ;

            // The list is read only when ToArray enumerates it, after the loop has removed
            // consumed names. This leading segment therefore holds only valid open-end names that
            // no row placed.
            var allVariableNames = validOpenEndVariableNames
                    .Concat(openEndVariableNamesInChoiceGrid)
                    .Concat(choiceVariableNames)
                    .Concat(nonOpenEndVariableNamesInChoiceGrid);

            // Resolves names to variables by case-insensitive match in name order, as in
            // GetGridVariables.
            return allVariableNames.SelectMany(name => allVariables, (name, variable) => new { name, variable })
                .Where(a => string.Equals(a.name, a.variable.Name, System.StringComparison.InvariantCultureIgnoreCase))
                .Select(a => a.variable)
                .ToArray();
        }

        /// <summary>
        /// An open-end with no DisplayIf, null conditions or an empty condition list is always
        /// shown. Otherwise the base provider evaluates the logic.
        /// </summary>
        private bool ShouldDisplayOpenEnd(OpenEndSettings openEnd)
        {
            return openEnd.DisplayIf == null || openEnd.DisplayIf.Conditions == null || openEnd.DisplayIf.Conditions.Count() == 0 || ExecuteLogic(openEnd.DisplayIf);
        }

        /// <summary>
        /// Outside S2 every open-end passes. Under S2 a variable with the open-end's name
        /// (case-insensitive) must exist and must either belong to a non-OpenEndAnswer question or
        /// be Character-typed, so an open-end naming no variable is dropped.
        /// </summary>
        private bool IsOpenEndValidated(Evsano.API.IControlDataProvider provider, IVariable[] allVariables, OpenEndSettings openEnd)
        {
            return !provider.UseS2 || allVariables.Any(v => string.Equals(v.Name, openEnd.VariableName, System.StringComparison.InvariantCultureIgnoreCase) &&
                (v.Question.Type.Name != Evsano.Model.SAT.Enums.QuestionTypes.OpenEndAnswer.ToString() || 
                (v.Question.Type.Name == Evsano.Model.SAT.Enums.QuestionTypes.OpenEndAnswer.ToString() && v.VariableTypeEnum == Evsano.API.Enums.VariableType.Character)));
        }

        #region IControlDataProvider Members
        public Evsano.API.SurveyEngine.ITimeZoneProvider TimeZoneProvider
        {
            get
            {
                return baseProvider.TimeZoneProvider;
            }
            set
            {
                baseProvider.TimeZoneProvider = value;
            }
        }

        public bool IsServerSideSkipped { get { return baseProvider.IsServerSideSkipped; } }

        public bool IsQuestionNameRendered { get { return baseProvider.IsQuestionNameRendered; } }

        public bool IsQuestionLabelRendered { get { return baseProvider.IsQuestionLabelRendered; } }

        public bool IsLogicEvaluationExecutedServerSide
        {
            get
            {
                return baseProvider.IsLogicEvaluationExecutedServerSide;
            }
            set
            {
                baseProvider.IsLogicEvaluationExecutedServerSide = value;
            }
        }

        public Evsano.API.SurveyEngine.IRespondent CurrentRespondent
        {
            get { return baseProvider.CurrentRespondent; }
        }

        public Evsano.API.Device Device
        {
            get { return baseProvider.Device; }
        }

        public int GetQuestionId()
        {
            return baseProvider.GetQuestionId();
        }

        public string GetQuestionName()
        {
            return baseProvider.GetQuestionName();
        }

        public Evsano.API.Entities.IQuestionType GetQuestionType()
        {
            return baseProvider.GetQuestionType();
        }

        public virtual Evsano.API.Entities.IBaseQuestionTypeStyle GetQuestionStyle(int _styleId)
        {
            return baseProvider.GetQuestionStyle(_styleId);
        }

        public string GetQuestionTypeName()
        {
            return baseProvider.GetQuestionTypeName();
        }

        public string GetShortText()
        {
            return baseProvider.GetShortText();
        }

        public string GetText()
        {
            return baseProvider.GetText();
        }

        public string GetTitle()
        {
            return baseProvider.GetTitle();
        }

        public Evsano.API.Entities.ILocalizableText GetThemeText(string _name)
        {
            return baseProvider.GetThemeText(_name);
        }

        public object GetThemeProperty<TValue>(System.Linq.Expressions.Expression<System.Func<Evsano.API.Entities.ITheme, TValue>> selector)
        {
            return baseProvider.GetThemeProperty<TValue>(selector);
        }

        public Evsano.API.Answer GetAnswer(IVariable _variable)
        {
            return baseProvider.GetAnswer(_variable);
        }

        public Evsano.API.Enums.AnswerRequired AnswerRequired
        {
            get { return baseProvider.AnswerRequired; }
        }

        public int CurrentMatrix
        {
            get { return baseProvider.CurrentMatrix; }
        }

        public string GetSpecialAttributeTag(IChoice _choice)
        {
            return baseProvider.GetSpecialAttributeTag(_choice);
        }

        public bool OutputJavascriptValidations
        {
            get { return baseProvider.OutputJavascriptValidations; }
        }

        public string ApplyRecalls(string _text, Evsano.API.Enums.RecallMode _mode)
        {
            return baseProvider.ApplyRecalls(_text, _mode);
        }

        public bool HasErrors()
        {
            return baseProvider.HasErrors();
        }

        public bool VariableHasErrors(IVariable variable)
        {
            return baseProvider.VariableHasErrors(variable);
        }

        public int ErrorCount()
        {
            return baseProvider.ErrorCount();
        }

        public IEnumerable<string> GetQuestionErrorMessages()
        {
            return baseProvider.GetQuestionErrorMessages();
        }

        public IEnumerable<string> GetVariableErrorMessages(IVariable _variable)
        {
            return baseProvider.GetVariableErrorMessages(_variable);
        }

        public string GetDefaultErrorMessage(Evsano.API.Enums.MessageCodeType _code)
        {
            return baseProvider.GetDefaultErrorMessage(_code);
        }

        public IEnumerable<Evsano.API.Entities.IQuestionSetting> GetQuestionSettings(string _name)
        {
            return baseProvider.GetQuestionSettings(_name);
        }

        public IEnumerable<Evsano.API.Entities.ITranslatableQuestionSetting> GetQuestionTranslatableSettings(string _name)
        {
            return baseProvider.GetQuestionTranslatableSettings(_name);
        }

        public IEnumerable<T> Randomize<T>(IEnumerable<T> _enumerable, Evsano.API.ListRandomization.RandomizationOptions _options) where T : Evsano.API.ListRandomization.IRandomizable
        {
            return baseProvider.Randomize<T>(_enumerable, _options);
        }
        #endregion

        #region ISettingProvider Members
        /// <summary>
        /// The settings members cast the base provider with as. A base that lacks ISettingProvider
        /// gives null and makes these calls throw NullReferenceException.
        /// </summary>
        public string Language
        {
            get { return (baseProvider as Evsano.API.ISettingProvider).Language; }
        }

        public T GetSetting<T>(string _name)
        {
            return (baseProvider as Evsano.API.ISettingProvider).GetSetting<T>(_name);
        }
        public string GetSettingValueWithoutRecall(string name)
        {
            return null;
        }

        public T GetSetting<T>(string name, Evsano.API.Entities.IVariable variable)
        {
            return (baseProvider as Evsano.API.ISettingProvider).GetSetting<T>(name, variable);
        }

        public IEnumerable<T> GetSettings<T>(string _name)
        {
            return (baseProvider as Evsano.API.ISettingProvider).GetSettings<T>(_name);
        }

        public T GetTranslatableSetting<T>(string _name)
        {
            return (baseProvider as Evsano.API.ISettingProvider).GetTranslatableSetting<T>(_name);
        }

        public IEnumerable<T> GetTranslatableSettings<T>(string _name)
        {
            return (baseProvider as Evsano.API.ISettingProvider).GetTranslatableSettings<T>(_name);
        }

        public T GetVariableSetting<T>(Evsano.API.Entities.IVariable variable, string name)
        {
            return (baseProvider as Evsano.API.ISettingProvider).GetVariableSetting<T>(variable, name);
        }

        public string GetVariableTranslatableSetting(Evsano.API.Entities.IVariable variable, string name)
        {
            return (baseProvider as Evsano.API.ISettingProvider).GetVariableTranslatableSetting(variable, name);
        }
        #endregion

        #region IChoiceProvider Members
        /// <summary>
        /// Choice members need the base provider to implement IChoiceProvider, for the same as-cast
        /// reason.
        /// </summary>
        public IEnumerable<Evsano.API.Entities.IChoice> GetChoices(int _choiceListId)
        {
            return (baseProvider as Evsano.API.IChoiceProvider).GetChoices(_choiceListId);
        }

        public IEnumerable<Evsano.API.Entities.IChoice> GetChoices(Evsano.API.Entities.IVariable variable)
        {
            return (baseProvider as Evsano.API.IChoiceProvider).GetChoices(variable);
        }

        public IEnumerable<Evsano.API.Entities.IChoice> GetChoices(
            int choiceListId,
            string eliminateChoicesIfVariablesAnswered,
            string eliminateChoicesIfVariablesNotAnswered,
            string eliminateChoicesExcluded,
            byte? randomizationPattern,
            int? randomizationGroupCount,
            byte? randomizationGroupPattern,
            int? randomizationSynchronizedQuestionId)
        {
            return (baseProvider as Evsano.API.IChoiceProvider).GetChoices(
                choiceListId,
                eliminateChoicesIfVariablesAnswered,
                eliminateChoicesIfVariablesNotAnswered,
                eliminateChoicesExcluded,
                randomizationPattern,
                randomizationGroupCount,
                randomizationGroupPattern,
                randomizationSynchronizedQuestionId);

        }

        /// <summary>
        /// Goes through this class's GetChoices and returns the first choice that is both Default
        /// and Visible, or null when none is.
        /// </summary>
        public virtual Evsano.API.Entities.IChoice GetDefaultChoice(int choiceListId)
        {
            return GetChoices(choiceListId).FirstOrDefault(c => c.Default && c.Visible);
        }

        public string GetChoiceText(Evsano.API.Entities.IChoice _choice)
        {
            return (baseProvider as Evsano.API.IChoiceProvider).GetChoiceText(_choice);
        }

        public string GetChoiceTitle(Evsano.API.Entities.IChoice choice, string questionType = null)
        {
            return (baseProvider as Evsano.API.IChoiceProvider).GetChoiceTitle(choice);
        }

        public T GetChoiceSetting<T>(Evsano.API.Entities.IChoice _choice, string _name)
        {
            return (baseProvider as Evsano.API.IChoiceProvider).GetChoiceSetting<T>(_choice, _name);
        }

        public string GetTranslatableChoiceSetting(Evsano.API.Entities.IChoice choice, string name)
        {
            return (baseProvider as Evsano.API.IChoiceProvider).GetTranslatableChoiceSetting(choice, name);
        }

        /// <summary>
        /// For ChoiceGrid questions the answer comes from the question's RandomizationPattern
        /// setting instead of the base provider. A null or 0 pattern means not randomized, and any
        /// other value, such as 2, means randomized.
        /// </summary>
        public bool IsChoicesRandomized(Evsano.API.Entities.IVariable variable)
        {
            if (GetQuestionType().Name == "ChoiceGrid")
            {
                return variable.Question.GetSetting<byte?>("RandomizationPattern").GetValueOrDefault() != 0;
            }
            return (baseProvider as Evsano.API.IChoiceProvider).IsChoicesRandomized(variable);
        }

        public IEnumerable<int> GetEliminationPosition(IEnumerable<string> variableNames)
        {
            return baseProvider.GetEliminationPosition(variableNames);
        }

        #endregion

        #region IHasQuestion Members

        /// <summary>
        /// Explicit implementation. Unlike the other casts, ?. returns null when the base provider
        /// lacks IHasQuestion.
        /// </summary>
        Evsano.API.Entities.IQuestion Evsano.API.IHasQuestion.Question
        {
            get { return (baseProvider as Evsano.API.IHasQuestion)?.Question; }
        }
        #endregion

        #region IVariableProvider Members
        public Evsano.API.Answer ExecuteGetAnswer(System.Func<Evsano.API.Answer> getFunction)
        {
            return baseProvider.ExecuteGetAnswer(getFunction);
        }

        public Evsano.API.Mention ExecuteGetFirstMention(System.Func<Evsano.API.Mention> getFunction)
        {
            return baseProvider.ExecuteGetFirstMention(getFunction);
        }
        #endregion

        #region ILogicProvider Members
        public Evsano.API.SurveyEngine.ILogicProvider Logic { get { return baseProvider.Logic; } }
        #endregion

        #region IRespondentFileProvider Members
        public string GetRespondentFilePath(IVariable variable)
        {
            return baseProvider.GetRespondentFilePath(variable);
        }

        public string GetRespondentTempFilePath(IVariable variable)
        {
            return baseProvider.GetRespondentTempFilePath(variable);
        }

        public string GetRespondentFileLink(IVariable variable, string fileName)
        {
            return baseProvider.GetRespondentFileLink(variable, fileName);
        }

        public void SaveRespondentFile(IVariable variable)
        {
            baseProvider.SaveRespondentFile(variable);
        }

        public void DeleteRespondentFile(IVariable variable)
        {
            baseProvider.DeleteRespondentFile(variable);
        }

        public void DeleteRespondentTempFile(IVariable variable)
        {
            baseProvider.DeleteRespondentTempFile(variable);
        }
        #endregion

        #region IFileUploadValidator Members
        public Evsano.API.SurveyEngine.IFileUploadValidator GetFileUploadValidator(IVariable variable)
        {
            return baseProvider.GetFileUploadValidator(variable);
        }
        #endregion

        #region ILogicEvaluator Members
        /// <summary>
        /// Also used by ShouldDisplayOpenEnd to evaluate open-end DisplayIf logic.
        /// </summary>
        public bool ExecuteLogic(Evsano.API.Entities.ISkipLogic logic)
        {
            return baseProvider.ExecuteLogic(logic);
        }

        #endregion

        public bool IsSoftPromptChoice(IVariable variable, string choiceCode)
        {
            return (baseProvider as Evsano.API.IChoiceProvider).IsSoftPromptChoice(variable, choiceCode);
        }

        public bool RenderChoiceAsImage(string choiceType)
        {
            return false;
        }

        /// <summary>
        /// Returns the HideIf of the first row whose cell variable names contain this exact name,
        /// or null when no row does.
        /// </summary>
        public Evsano.API.Entities.ISkipLogic GetHideIfLogic(string variableName)
        {
            return grid.Rows.OfType<VariableRow>().FirstOrDefault(r => r.VariableNames.Contains(variableName))?.HideIf;
        }

        public string RenderLanguage
        {
            get
            {
                return baseProvider.RenderLanguage;
            }
        }

        /// <summary>
        /// Read by the variable-building code above to decide S2 open-end validation and filtering.
        /// </summary>
        public bool UseS2
        {
            get { return baseProvider.UseS2; }
        }
    }
}
