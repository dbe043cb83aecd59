/*
 * Supplies one question's rendering and form validation with the current respondent's choices,
 * variables, settings, answers, error messages and uploaded files, on top of the base control data
 * provider. Choice lists are randomized, filtered by answer-based elimination and server-side skip
 * logic, and then cached per choice list id. Variables go through optional row elimination,
 * randomization and a type filter before being stored in variablesCache. Settings, choice settings
 * and messages are resolved through the RecallEvaluator created in the constructor, and skip logic
 * can hide individual setting rows. Choice and variable randomization both pass through
 * AdjustSynchronizedWithQuestionRandomizationPattern, which can borrow the pattern and seed of
 * another question.
 */
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Exceptions;
using Evsano.API.Exceptions.SurveyEngine;
using Evsano.API.ListRandomization;
using Evsano.API.SurveyEngine;
using Evsano.Data;
using Evsano.Framework.Diagnostic.SurveyEngine;
using Evsano.Model.ClientDatabase;
using Evsano.Model.SAT.Enums;
using Evsano.Utilities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Torrira.Diagnostic;
using Torrira.SurveyEngine.BLL.Parser;
using Torrira.SurveyEngine.BLL.QuestionnaireManagement;
using Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic;
using Torrira.SurveyEngine.BLL.SessionManagement;
using ParserRespondentProvider = Torrira.SurveyEngine.BLL.Parser.ParserRespondentProvider;
using ParserQuotasProvider = Torrira.SurveyEngine.BLL.Parser.ParserQuotasProvider;

namespace Torrira.SurveyEngine.BLL
{
    /// <summary>
    /// Each instance is bound to one question, one respondent session and one page. The choice
    /// cache and the variable cache are filled once and never cleared in this class, so they
    /// reflect the answers that existed when each was first built.
    /// </summary>
    public class RenderingDataProvider : DefaultControlDataProvider
    {
        /// <summary>
        /// Added to the seed for column randomization of grid questions. Question 42's columns use
        /// seed 41 while its rows use 42.
        /// </summary>
        const int COLUMN_RANDOMIZATION_SEED_MODIFIER = -1;
        private IProject project;
        private IRespondentSession session;
        private RespondentPage currentPage;
        /// <summary>
        /// Validation errors are keyed by question name for question-level errors, or by question
        /// name + "$" + variable name for variable errors. The dictionary may be null, and every
        /// error method treats null as no errors.
        /// </summary>
        private IDictionary<string, ICollection<AnswerError>> variableErrorCodes;
        private SequenceQuestion sequenceQuestion;
        private readonly string renderLanguage;
        private readonly IUrlProvider urlProvider;

        /// <summary>
        /// When true and PageAnswers is set, GetAnswer reads only the answers submitted with the
        /// form and ignores stored respondent data.
        /// </summary>
        public bool GetAnswersInFormOnly { get; set; }
        public IEnumerable<Answer> PageAnswers { get; set; }

        public override string RenderLanguage
        {
            get { return renderLanguage; }
        }

        /// <summary>
        /// Convenience overload that renders in the same language the respondent answers in and
        /// builds file links through DefaultUrlProvider.Instance.
        /// </summary>
        public RenderingDataProvider(IProject project, IRespondentSession session, ILogicProvider logicProvider,
            RespondentPage currentPage, IQuestion question, ITheme theme, IDictionary<string, ICollection<AnswerError>> errors, string language)
            : this(project, session, logicProvider, currentPage, question, theme, errors, language, language, DefaultUrlProvider.Instance) { }

        /// <summary>
        /// The project settings' language and the requested language are both handed to the base
        /// class. The cast requires project.Settings to implement ISurveyProjectSettings; otherwise
        /// construction throws InvalidCastException.
        /// </summary>
        public RenderingDataProvider(IProject project, IRespondentSession session, ILogicProvider logicProvider, RespondentPage currentPage, IQuestion question, ITheme theme, IDictionary<string, ICollection<AnswerError>> errors, string language, string renderLanguage, IUrlProvider urlProvider) : base(question, logicProvider, theme, ((ISurveyProjectSettings)project.Settings).Language, language)
        {
            this.project = project;
            this.session = session;
            this.currentPage = currentPage;
            this.variableErrorCodes = errors;
            // Question is set by the base constructor, so this lookup only works after the base
            // call has run.
            this.sequenceQuestion = project.QuestionnaireFlow.QuestionnaireSequence.GetSequenceQuestion(Question.Id);
            this.renderLanguage = renderLanguage;
            this.urlProvider = urlProvider;
            // GetSetting and the other setting readers call RecallEvaluator without a null check,
            // so it must be created here, before any of them can run.
            RecallEvaluator = new RecallEvaluator();
        }

        #region choices

        /// <summary>
        /// Keyed by choice list id alone. The first call for a list decides the stored array, and
        /// every later call for that id gets the same array regardless of the settings or
        /// visibility it passes.
        /// </summary>
        Dictionary<int, IChoice[]> choicesCache = new Dictionary<int, IChoice[]>();
        /// <summary>
        /// Reads the elimination and randomization options from this question's own settings, then
        /// delegates to the cached path for visible choices.
        /// </summary>
        public override IEnumerable<IChoice> GetChoices(int choiceListId)
        {
            return GetChoices(choiceListId,
                GetSetting<string>("EliminateChoicesIfVariablesAnswered"),
                GetSetting<string>("EliminateChoicesIfVariablesNotAnswered"),
                GetSetting<string>("EliminationExcludedFields"),
                GetSetting<byte?>("RandomizationPattern"),
                GetSetting<int?>("RandomizationGroupCount"),
                GetSetting<byte?>("RandomizationGroupPattern"),
                GetSetting<int?>("RandomizationSynchronizedQuestionId"));
        }

        /// <summary>
        /// Uses the same settings as GetChoices but asks for choices whose Visible flag is false.
        /// Both methods share one cache entry per list id, and whichever runs first for a list
        /// fills that entry.
        /// </summary>
        public IEnumerable<IChoice> GetInvisibleChoices(int choiceListId)
        {
            return GetCachedChoices(choiceListId,
                 GetSetting<string>("EliminateChoicesIfVariablesAnswered"),
                 GetSetting<string>("EliminateChoicesIfVariablesNotAnswered"),
                 GetSetting<string>("EliminationExcludedFields"),
                 GetSetting<byte?>("RandomizationPattern"),
                 GetSetting<int?>("RandomizationGroupCount"),
                 GetSetting<byte?>("RandomizationGroupPattern"),
                 GetSetting<int?>("RandomizationSynchronizedQuestionId"), false);
        }

        public override IEnumerable<IChoice> GetChoices(int choiceListId, string eliminateChoicesIfVariablesAnswered,
            string eliminateChoicesIfVariablesNotAnswered, string eliminateChoicesExcluded, byte? randomizationPattern,
            int? randomizationGroupCount, byte? randomizationGroupPattern, int? randomizationSynchronizedQuestionId)
        {
            return GetCachedChoices(choiceListId, eliminateChoicesIfVariablesAnswered, eliminateChoicesIfVariablesNotAnswered, eliminateChoicesExcluded,
                randomizationPattern, randomizationGroupCount, randomizationGroupPattern, randomizationSynchronizedQuestionId);
        }

        /// <summary>
        /// Uses the variable's own settings rather than the question's. A variable without a choice
        /// list yields an empty sequence.
        /// </summary>
        public override IEnumerable<IChoice> GetChoices(IVariable variable)
        {
            if (variable.ChoiceListId != null)
            {
                return GetCachedChoices(variable.ChoiceListId.Value, variable.GetSetting<string>("EliminateChoicesIfVariablesAnswered"),
                    variable.GetSetting<string>("EliminateChoicesIfVariablesNotAnswered"),
                    variable.GetSetting<string>("EliminationExcludedFields"),
                    variable.GetSetting<byte?>("RandomizationPattern"), variable.GetSetting<int?>("RandomizationGroupCount"),
                    variable.GetSetting<byte?>("RandomizationGroupPattern"), variable.GetSetting<int?>("RandomizationSynchronizedQuestionId"));
            }
            return Enumerable.Empty<IChoice>();
        }

        /// <summary>
        /// Picks from the already filtered and randomized list, so when several choices are marked
        /// default, the first one in display order wins. A default choice is rejected when its skip
        /// logic evaluates true or its display logic evaluates false.
        /// </summary>
        public override IChoice GetDefaultChoice(int choiceListId)
        {
            return GetChoices(choiceListId).FirstOrDefault(c =>
            {
                if (c.Default && c.Visible)
                {
                    if (c?.SkipLogic != null || c?.DisplayLogic != null)
                    {
                        if (
                            (c.SkipLogic != null && project.LogicProvider.Execute(c.SkipLogic, Question)) ||
                            (c.DisplayLogic != null && !project.LogicProvider.Execute(c.DisplayLogic, Question))
                        )
                        {
                            return false;
                        }
                    }
                    return true;
                }
                return false;
            });
        }

        /// <summary>
        /// Maps answers to other variables onto row positions for row elimination. Blank names,
        /// unknown names and variables without a choice list are dropped. If none remain, the
        /// result is null, which callers read as "rule not configured" rather than as an empty set.
        /// </summary>
        public override IEnumerable<int> GetEliminationPosition(IEnumerable<string> variableNames)
        {
            IQuestionnaireDataProvider questionnaireProvider = project.GetQuestionnaireDataProvider();
            ParserRespondentProvider answerProvider = new ParserRespondentProvider(project, session, Question);
            IVariable[] eliminationVariables = (variableNames ?? Enumerable.Empty<string>())
               .Select(name => string.IsNullOrWhiteSpace(name) ? null : questionnaireProvider.GetVariable(name.Trim()))
               .Where(v => v != null && v.ChoiceList != null)
               .ToArray();

            if (eliminationVariables.Length == 0) return null;

            // Each variable's choices are ordered as its own question would order them, seeded by
            // that question's synchronized question id or, when that is unset, by the variable's
            // own question id. Only choices whose value appears among the respondent's mentions
            // for that variable are turned into positions.
            return eliminationVariables
                .Select(variable => new { variable, answer = answerProvider.GetAnswer(variable.Name, CurrentMatrix) })
                .SelectMany(a => RandomizeChoices(a.variable.ChoiceList.Choices,
                        a.variable.Question.GetSetting<byte?>("RandomizationPattern"),
                        a.variable.Question.GetSetting<int?>("RandomizationGroupCount"),
                        a.variable.Question.GetSetting<byte?>("RandomizationGroupPattern"),
                        a.variable.Question.GetSetting<int?>("RandomizationSynchronizedQuestionId") ?? a.variable.QuestionId,
                        false),
                    (a, choice) => new { a, choice })
                .Where(a => a.a.answer != null &&
                            a.a.answer.GetFirstMentionWithValue(a.choice.Value) != null)
                .Select(a => GetChoiceEliminationPosition(a.a.variable, a.choice)).ToArray();
        }

        /// <summary>
        /// A choice at Position 2 gives position 2 on a single-variable question and position 3 on
        /// any other question type.
        /// </summary>
        private int GetChoiceEliminationPosition(IVariable variable, IChoice choice)
        {
            int qsNumPosition = 0;
            if (!variable.Question.Type.IsSingleVariable)
                qsNumPosition = 1;

            return choice.Position + qsNumPosition;
        }

        /// <summary>
        /// Returns the filtered choices for a list and computes and stores them on the first
        /// request. Later calls return the stored array whatever arguments they pass.
        /// </summary>
        private IEnumerable<IChoice> GetCachedChoices(int choiceListId, string eliminateChoicesAnswered,
            string eliminateChoicesNotAnswered, string elimicateChoicesExcluded,
            byte? randomizationPattern, int? randomizationGroupCount, byte? randomizationGroupPattern, int? randomizationSynchronizedQuestionId, bool visible = true)
        {
            IChoice[] choices = new IChoice[0];
            // On a miss, TryGetValue sets choices to null. The second lookup after caching fills
            // it with the stored array.
            if (!choicesCache.TryGetValue(choiceListId, out choices))
            {
                ParserRespondentProvider answerProvider = new ParserRespondentProvider(project, session, Question);
                ParserQuotasProvider quotaProvider = new ParserQuotasProvider(project.QuestionnaireQuota);
                CacheChoicesWithSettings(choiceListId, answerProvider, quotaProvider, eliminateChoicesAnswered, eliminateChoicesNotAnswered, elimicateChoicesExcluded, randomizationPattern, randomizationGroupCount, randomizationGroupPattern, randomizationSynchronizedQuestionId, visible);
                choicesCache.TryGetValue(choiceListId, out choices);
            }
            return choices;
        }

        private void CacheChoicesWithSettings(int choiceListId, ParserRespondentProvider answerProvider, ParserQuotasProvider quotaProvider, string eliminateChoicesAnswered, string eliminateChoicesNotAnswered,
            string elimicateChoicesExcluded, byte? randomizationPattern, int? randomizationGroupCount, byte? randomizationGroupPattern, int? randomizationSynchronizedQuestionId, bool visible = true)
        {
            // These are comma-separated codes that survive elimination. A null setting becomes a
            // single empty entry, which matches only choices with an empty value, and those
            // choices are kept anyway.
            string[] choicesToExclude = (elimicateChoicesExcluded ?? string.Empty).Split(',');
            // Null means the rule is not configured. An empty array means the rule is configured
            // but the listed variables have no mentions.
            string[] choicesToEliminate = GetChoicesToEliminate(answerProvider, eliminateChoicesAnswered);
            // An empty keep list removes every choice that is neither excluded nor valueless,
            // because Contains never matches.
            string[] choicesToKeep = GetChoicesToKeep(answerProvider, eliminateChoicesNotAnswered);

            //grid soft prompts "No Answer"
            if (this.AnswerRequired == AnswerRequired.SoftPrompt || this.AnswerRequired == AnswerRequired.SoftMessageBox)
            {
                // The soft-prompt choice code is added to the exclusion list, so answer-based
                // elimination never removes that choice while a soft prompt mode is active.
                var softPromptChoice = this.GetSetting<string>("SoftPromptChoiceCode");
                if (!string.IsNullOrEmpty(softPromptChoice) && !choicesToExclude.Contains(softPromptChoice))
                {
                    choicesToExclude = choicesToExclude.Append(softPromptChoice).ToArray();
                }
            }

            // Randomization runs first and filtering second, so the surviving choices keep their
            // randomized relative order. A choice passes when its Visible flag matches and it has
            // an empty value, is excluded, or is neither eliminated nor missing from the keep
            // list. Separately, when logic runs server-side, its skip logic must be absent, empty
            // or false. Example: eliminate {1}, keep null, exclude {9} turns codes 1, 2, 9 into 2,
            // 9.
            var choices = RandomizeChoices(base.GetChoices(choiceListId), randomizationPattern, randomizationGroupCount, randomizationGroupPattern, randomizationSynchronizedQuestionId, true)
                .Where(c => c.Visible == visible &&
                    (string.IsNullOrEmpty(c.Value) ||
                    choicesToExclude.Contains(c.Value) ||
                    (choicesToEliminate == null || !choicesToEliminate.Contains(c.Value)) &&
                    (choicesToKeep == null || choicesToKeep.Contains(c.Value))) &&
                    (
                        !IsLogicEvaluationExecutedServerSide
                        || c.SkipLogic == null ||
                        c.SkipLogic.IsEmpty() ||
                        !project.LogicProvider.Execute(c.SkipLogic, Question)
                    ));

            // The trace records the three code lists exactly as computed, including null for rules
            // that are not configured.
            if (Tracer.IsEnabled)
            {
                Tracer.Add(new EliminationTrace(Question.Id, Question.Name, EliminationTrace.TraceType.EliminationLogic)
                {
                    ItemExcluded = choicesToExclude,
                    ItemEliminated = choicesToEliminate,
                    ItemKept = choicesToKeep,
                });
            }

            // ToArray forces the deferred query here, so skip logic and randomization run once per
            // cached list rather than on every enumeration.
            choicesCache.Add(choiceListId, choices.ToArray());
        }

        /// <summary>
        /// Turns a comma-separated variable-name setting into the named variables that have a
        /// choice list. It returns null, never an empty array, for a blank setting or when no name
        /// resolves.
        /// </summary>
        IVariable[] GetEliminationVariables(string eliminateVariables)
        {
            IQuestionnaireDataProvider questionnaireProvider = project.GetQuestionnaireDataProvider();
            IVariable[] variables = null;
            if (!string.IsNullOrWhiteSpace(eliminateVariables))
            {
                variables = eliminateVariables
                   .Split(',')
                   .Select(name => string.IsNullOrWhiteSpace(name) ? null : questionnaireProvider.GetVariable(name.Trim()))
                   .Where(v => v != null && v.ChoiceList != null)
                   .ToArray();

                if (variables.Length == 0) variables = null;
            }
            return variables;
        }

        /// <summary>
        /// Gathers every mentioned value from the answers to the listed variables. Each answer is
        /// read at the block matrix reported for that variable rather than at CurrentMatrix, and
        /// variables with no answer contribute nothing.
        /// </summary>
        string[] GetChoicesToEliminate(ParserRespondentProvider answerProvider, string eliminateChoicesAnswered)
        {
            IVariable[] variables = GetEliminationVariables(eliminateChoicesAnswered);
            string[] choicesToEliminate = null;
            if (variables != null)
            {
                choicesToEliminate = variables
                    .SelectMany(variable => new[] { answerProvider.GetAnswer(variable.Name.Trim(), answerProvider.GetBlockMatrix(variable.Name)) }, (variable, answer) => new { variable, answer })
                    .Where(a => a.answer != null)
                    .SelectMany(a => a.answer.GetMentions(), (a, mention) => mention.Value)
                    .ToArray();
            }
            return choicesToEliminate;
        }

        /// <summary>
        /// Built the same way as the eliminate list, but the caller uses the result as an
        /// allow-list.
        /// </summary>
        string[] GetChoicesToKeep(ParserRespondentProvider answerProvider, string eliminateChoicesNotAnswered)
        {
            IVariable[] variables = GetEliminationVariables(eliminateChoicesNotAnswered);
            string[] choicesToKeep = null;
            if (variables != null)
            {
                choicesToKeep = variables
                    .SelectMany(variable => new[] { answerProvider.GetAnswer(variable.Name.Trim(), answerProvider.GetBlockMatrix(variable.Name)) }, (variable, answer) => new { variable, answer })
                    .Where(a => a.answer != null)
                    .SelectMany(a => a.answer.GetMentions(), (a, mention) => mention.Value)
                    .ToArray();
            }
            return choicesToKeep;
        }

        /// <summary>
        /// Returns the choices untouched when the pattern setting is null or 0, which is None.
        /// Otherwise each choice is wrapped with its label in the current language, randomized and
        /// unwrapped. isProviderQuestion is true for this question's own lists and false when
        /// called from GetEliminationPosition.
        /// </summary>
        IEnumerable<IChoice> RandomizeChoices(IEnumerable<IChoice> choices, byte? randomizationPattern,
            int? randomizationGroupCount, byte? randomizationGroupPattern, int? randomizationSynchronizedQuestionId, bool isProviderQuestion)
        {
            RandomizationPattern pattern = (RandomizationPattern)(randomizationPattern ?? 0);
            RandomizationPattern groupPattern = (RandomizationPattern)(randomizationGroupPattern ?? 0);
            if (pattern != RandomizationPattern.None)
            {
                RandomizationOptions options = new RandomizationOptions()
                {
                    Pattern = pattern,
                    GroupCount = randomizationGroupCount,
                    GroupPattern = groupPattern,
                    SeedAjustment = randomizationSynchronizedQuestionId ?? 0
                };
                Tracer.Add(new RandomizationTrace(Question.Id, Question.Name, pattern, RandomizationTrace.TraceType.Question));
                return
                    this.Randomize(choices.Select(c => new RandomizableChoice(c, Language)), options, isProviderQuestion)
                    .Select(rc => rc.Choice);
            }
            return choices;
        }

        /// <summary>
        /// Completes the options in place just before randomizing. An unset seed becomes this
        /// question's id, and a provider list on a single-column grid with no explicit type is
        /// treated as column randomization. For Synchronized, the pattern, group count and group
        /// pattern are copied from the seed question, using the Column*, generic or
        /// Row*-then-generic settings depending on randomization type and grid kind.
        /// </summary>
        void AdjustSynchronizedWithQuestionRandomizationPattern(RandomizationOptions options, bool isProviderQuestion)
        {
            try
            {
                if (options.SeedAjustment == 0)
                    options.SeedAjustment = GetQuestionId();
                if (isProviderQuestion)
                {
                    // Only provider lists switch to Column. Lists randomized for elimination
                    // lookups keep their type unchanged.
                    if (IsSingleColumnGridQuestion(Question) && options.RandomizationType == RandomizationType.Unknown)
                        options.RandomizationType = RandomizationType.Column;
                }

                if (options.Pattern == RandomizationPattern.Synchronized)
                {
                    IQuestionnaireDataProvider testQuestionProvider = project.GetQuestionnaireDataProvider();
                    var seedQuestion = testQuestionProvider.GetQuestion(options.SeedAjustment);
                    RandomizationPattern pattern;
                    RandomizationPattern groupPattern;
                    if (options.RandomizationType == RandomizationType.Column)
                    {
                        // Multi-column grids hold their column randomization in the Column*
                        // settings. Other seed questions are read through their generic settings.
                        if (IsMultiColumnGridQuestion(seedQuestion))
                        {
                            pattern = (RandomizationPattern)(seedQuestion.GetSetting<byte?>("ColumnRandomizationPattern") ?? 0);
                            options.GroupCount = seedQuestion.GetSetting<int?>("ColumnRandomizationGroupCount");
                            groupPattern = (RandomizationPattern)(seedQuestion.GetSetting<byte?>("ColumnRandomizationGroupPattern") ?? 0);
                        }
                        else
                        {
                            pattern = (RandomizationPattern)(seedQuestion.GetSetting<byte?>("RandomizationPattern") ?? 0);
                            options.GroupCount = seedQuestion.GetSetting<int?>("RandomizationGroupCount");
                            groupPattern = (RandomizationPattern)(seedQuestion.GetSetting<byte?>("RandomizationGroupPattern") ?? 0);
                        }
                    }
                    else
                    {
                        // Row and variable randomization prefer the seed's Row* settings and fall
                        // back to the generic settings. If neither is set, the pattern becomes
                        // None and the group count null.
                        pattern = (RandomizationPattern)(seedQuestion.GetSetting<byte?>("RowRandomizationPattern") ?? seedQuestion.GetSetting<byte?>("RandomizationPattern") ?? 0);
                        options.GroupCount = seedQuestion.GetSetting<int?>("RowRandomizationGroupCount") ?? seedQuestion.GetSetting<int?>("RandomizationGroupCount");
                        groupPattern = (RandomizationPattern)(seedQuestion.GetSetting<byte?>("RowRandomizationGroupPattern") ?? seedQuestion.GetSetting<byte?>("RandomizationGroupPattern") ?? 0);
                    }
                    options.Pattern = pattern;
                    options.GroupPattern = groupPattern;
                    // Column order is seeded one below the seed question's id. This matches the
                    // seed that the grid itself uses for its own unsynchronized columns, so seed
                    // question 42 gives 41 in both places.
                    if (options.RandomizationType == RandomizationType.Column &&
                        (IsMultiColumnGridQuestion(seedQuestion) || IsSingleColumnGridQuestion(seedQuestion)))
                        options.SeedAjustment += COLUMN_RANDOMIZATION_SEED_MODIFIER;
                }
                else if (options.RandomizationType == RandomizationType.Column)
                {
                    if (IsMultiColumnGridQuestion(Question) || IsSingleColumnGridQuestion(Question))
                        options.SeedAjustment += COLUMN_RANDOMIZATION_SEED_MODIFIER;
                }
            }
            catch (ItemNotFoundException)
            {
                if (options.Pattern == RandomizationPattern.Synchronized)
                {
                    Logger.Debug($"Invalid Synchronization Configuration for question id : {GetQuestionId()}, synchronized with : {options.SeedAjustment}");
                    options.Pattern = RandomizationPattern.None;
                    options.GroupCount = 1;
                }
                else
                    throw;
            }
        }

        /// <summary>
        /// HybridGrid and RunningTotal are the grids whose column randomization is read from
        /// Column* settings. Question kinds are matched by comparing type names with the enum
        /// member names.
        /// </summary>
        bool IsMultiColumnGridQuestion(IQuestion question) => question.Type.Name == QuestionTypes.HybridGrid.ToString() || question.Type.Name == QuestionTypes.RunningTotal.ToString();

        bool IsSingleColumnGridQuestion(IQuestion question) => question.Type.Name == QuestionTypes.ChoiceGrid.ToString() || question.Type.Name == QuestionTypes.ImageChoiceGrid.ToString();

        #endregion

        #region variables

        /// <summary>
        /// Builds the variable list once per provider. On later calls both flags are ignored and
        /// the cached list is returned. The base list is fetched without elimination because row
        /// elimination is applied here, before randomization, so row positions refer to the
        /// original order.
        /// </summary>
        public override IEnumerable<IVariable> GetVariables(bool performEliminationOnVariable = false, bool useForDisplayOrderCalculator = false)
        {
            if (variablesCache == null)
            {
                IEnumerable<IVariable> _variables = base.GetVariables(performEliminationOnVariable: false,
                    false);

                if (performEliminationOnVariable)
                {
                    _variables = ApplyRowsElimination(_variables);
                }

                _variables = ApplyRandomizationOnVariables(_variables);

                SetValueInVariableCache(_variables);
            }

            return variablesCache;
        }

        /// <summary>
        /// Variable randomization uses the Variable* settings and RandomizationType.Variable, so
        /// synchronization reads the seed question's Row* settings first. Any exception raised here
        /// is logged as a warning and the input order is returned, so rendering continues
        /// unrandomized.
        /// </summary>
        public IEnumerable<IVariable> ApplyRandomizationOnVariables(IEnumerable<IVariable> variables)
        {
            try
            {
                byte? randomizationPatternStore = GetSetting<byte?>("VariableRandomizationPattern");
                int? randomizationGroupCountStore = GetSetting<int?>("VariableRandomizationGroupCount");
                byte? randomizationGroupPatternStore = GetSetting<byte?>("VariableRandomizationGroupPattern");
                int? synchQuestionIdStore = GetSetting<int?>("VariableRandomizationSyncQuestionId");

                RandomizationPattern pattern = (RandomizationPattern)(randomizationPatternStore ?? 0);
                RandomizationPattern groupPattern = (RandomizationPattern)(randomizationGroupPatternStore ?? 0);

                if (pattern != RandomizationPattern.None)
                {
                    RandomizationOptions options = new RandomizationOptions()
                    {
                        Pattern = pattern,
                        GroupCount = randomizationGroupCountStore,
                        GroupPattern = groupPattern,
                        SeedAjustment = synchQuestionIdStore ?? 0,
                        RandomizationType = RandomizationType.Variable
                    };

                    // Each variable is tagged with its zero-based original index, which the
                    // randomizer uses as the variable's code.
                    variables = Randomize(variables.Select((v, i) => new RandomizableVariable(v, i, Language)), options).Select(rv => rv.Variable);
                    Tracer.Add(new RandomizationTrace(Question.Id, Question.Name, pattern, RandomizationTrace.TraceType.Variables));
                }
                return variables;
            }
            catch (Exception ex)
            {
                Logger.Warning(ex.Message);
                return variables;
            }
        }

        /// <summary>
        /// Fills the cache only when it is still empty. Question-satisfaction variables are dropped
        /// unless they belong to an STxtGrd question and have an open end.
        /// </summary>
        private void SetValueInVariableCache(IEnumerable<IVariable> _variables)
        {
            if (variablesCache == null)
            {
                variablesCache = new List<IVariable>();
                foreach (var variable in _variables)
                {
                    if (variable.VariableTypeEnum == VariableType.QuestionSatisfaction)
                    {
                        if (variable.Question.Type.Name != Evsano.Model.SAT.Enums.QuestionTypes.STxtGrd.ToString() || !variable.HasOpenEnd)
                        {
                            continue;
                        }
                    }
                    variablesCache.Add(variable);
                }
            }
        }

        /// <summary>
        /// Parses a comma-separated number setting and skips entries that are not numbers: "1, x,3"
        /// gives [1, 3], because int.TryParse accepts surrounding spaces. The shared outNum works
        /// because Where and Select run one element at a time, so each Select reads the value its
        /// own Where has just parsed.
        /// </summary>
        int[] GetExcludedPositions(string excludedSettingName)
        {
            int outNum = 0;
            return (GetSetting<string>(excludedSettingName) ?? string.Empty)
                .Split(',')
                .Where(numString => int.TryParse(numString, out outNum))
                .Select(numString => outNum)
                .ToArray();
        }

        /// <summary>
        /// positionForElimination must hold one entry per variable, in the same order. A row is
        /// kept when its position is excluded, or when it is not among the eliminated positions
        /// and, if a keep list exists, appears in it. With neither rule configured, the input is
        /// returned unchanged and nothing is traced.
        /// </summary>
        private T[] ApplyRowEliminationOnVariables<T>(IEnumerable<T> variables, int[] positionForElimination) where T : IVariable
        {
            int[] excluded = GetExcludedPositions("RowEliminationExcludedFields");

            // A null setting splits into one empty name. GetEliminationPosition drops that name
            // and returns null.
            var eliminatedPositions =
                GetEliminationPosition((GetSetting<string>("EliminateRowsIfVariablesAnswered") ?? string.Empty)
                    .Split(',')
                );
            var keptPositions =
                GetEliminationPosition((GetSetting<string>("EliminateRowsIfVariablesNotAnswered") ?? string.Empty).Split(
                    ','));


            if (eliminatedPositions == null && keptPositions == null)
                return variables.ToArray();

            IList<T> rows = new List<T>();
            int counter = 0;
            foreach (T v in variables)
            {
                var row = (IVariable)v;
                var position = positionForElimination[counter];
                if (excluded == null || excluded.Contains(position) ||
                    ((eliminatedPositions == null || !eliminatedPositions.Contains(position)) &&
                     (keptPositions == null || keptPositions.Contains(position))))
                    rows.Add((T)row);
                counter++;
            }

            if (Tracer.IsEnabled)
            {
                Tracer.Add(new EliminationTrace(GetQuestionId(), GetQuestionName(), EliminationTrace.TraceType.Question)
                {
                    ItemExcluded = excluded == null ? null : excluded.Select(item => item.ToString()).ToArray(),
                    ItemEliminated = eliminatedPositions == null ? null : eliminatedPositions.Select(item => item.ToString()).ToArray(),
                    ItemKept = keptPositions == null ? null : keptPositions.Select(item => item.ToString()).ToArray()
                });
            }

            return rows.ToArray();
        }

        /// <summary>
        /// Numbers the rows 1, 2, 3 and so on in input order. These are the positions compared with
        /// the exclusion, elimination and keep lists.
        /// </summary>
        public IVariable[] ApplyRowsElimination(IEnumerable<IVariable> allVariables)
        {
            int positionCounter = 0;
            int[] variablesPosition = allVariables.Select(_ => ++positionCounter).ToArray();
            return ApplyRowEliminationOnVariables(allVariables, variablesPosition);
        }

        #endregion variables

        /// <summary>
        /// Created in the constructor and never replaced in this class.
        /// </summary>
        private RecallEvaluator RecallEvaluator { get; set; }

        /// <summary>
        /// Null text is returned unchanged, without evaluating recalls.
        /// </summary>
        public override string ApplyRecalls(string _text, RecallMode _mode)
        {
            if (RecallEvaluator != null && _text != null)
            {
                return RecallEvaluator.TransformRecalls(_text, _mode);
            }
            return _text;
        }

        /// <summary>
        /// Uses the first setting row that survives skip logic, with recalls applied and the value
        /// converted to T. When there is none, it falls back to the question type's default value,
        /// and to default(T) when the type does not define that setting.
        /// </summary>
        public override T GetSetting<T>(string _name)
        {
            IQuestionSetting setting = GetQuestionSettings(_name).FirstOrDefault();
            if (setting != null)
            {
                return RecallEvaluator.ConvertAndTransformRecalls<T>(setting.Value, RecallMode.Setting);
            }
            else
            {
                IQuestionTypeSettingDefinition setDef = Question.Type.GetTypeSettingDefinition(_name);
                if (setDef != null)
                {
                    return Serialization.ConvertValueFromString<T>(setDef.DefaultValue);
                }
            }
            return default(T);
        }

        public override IEnumerable<IQuestionSetting> GetQuestionSettings(string name)
        {
            foreach (IQuestionSetting setting in base.GetQuestionSettings(name))
            {
                // Setting rows are filtered by skip logic only on the non-S2 path with server-side
                // evaluation. Hiding a row whose skip logic is true lets a later row with the same
                // name take effect in GetSetting.
                if (!UseS2 && IsLogicEvaluationExecutedServerSide && setting.SkipLogic != null &&
                    project.LogicProvider.Execute(setting.SkipLogic, Question))
                    continue;

                yield return setting;
            }
        }

        /// <summary>
        /// Every surviving row is converted, not just the first one.
        /// </summary>
        public override IEnumerable<T> GetSettings<T>(string _name)
        {
            return GetQuestionSettings(_name)
                .Select(_setting => RecallEvaluator.ConvertAndTransformRecalls<T>(_setting.Value, RecallMode.Setting));
        }

        public override IEnumerable<ITranslatableQuestionSetting> GetQuestionTranslatableSettings(string name)
        {
            foreach (ITranslatableQuestionSetting setting in base.GetQuestionTranslatableSettings(name))
            {
                // Unlike plain settings, translatable rows are filtered by skip logic whether or
                // not S2 is in use.
                if (IsLogicEvaluationExecutedServerSide &&
                    setting.SkipLogic != null && project.LogicProvider.Execute(setting.SkipLogic, Question))
                    continue;

                yield return setting;
            }
        }

        public override T GetTranslatableSetting<T>(string _name)
        {
            ITranslatableQuestionSetting setting = GetQuestionTranslatableSettings(_name).FirstOrDefault();
            if (setting != null)
            {
                return RecallEvaluator.ConvertAndTransformRecalls<T>(setting.Text, RecallMode.Translatable);
            }
            else
            {
                IQuestionTypeSettingDefinition setDef = Question.Type.GetTypeSettingDefinition(_name);
                if (setDef != null)
                {
                    return Serialization.ConvertValueFromString<T>(setDef.DefaultValue);
                }
            }
            return default(T);
        }

        public override IEnumerable<T> GetTranslatableSettings<T>(string _name)
        {
            return GetQuestionTranslatableSettings(_name)
                .Select(_setting => RecallEvaluator.ConvertAndTransformRecalls<T>(_setting.Text, RecallMode.Translatable));
        }

        /// <summary>
        /// Choice settings are read from the base as raw strings and converted to T only after
        /// recalls are applied.
        /// </summary>
        public override T GetChoiceSetting<T>(IChoice _choice, string _name)
        {
            return RecallEvaluator.ConvertAndTransformRecalls<T>(base.GetChoiceSetting<string>(_choice, _name), RecallMode.Setting);
        }

        /// <summary>
        /// Form-only mode matches variable names case-insensitively. It returns null when the form
        /// lacks the variable and does not fall back to stored data.
        /// </summary>
        public override Answer GetAnswer(IVariable variable)
        {
            if (GetAnswersInFormOnly && PageAnswers != null)
            {
                return PageAnswers.FirstOrDefault(answer => answer.VariableName.Equals(variable.Name, StringComparison.InvariantCultureIgnoreCase));
            }
            return project.Respondents.DataManager.GetAnswer(session.Respondent.Id, variable, CurrentMatrix);
        }

        public override IRespondent CurrentRespondent
        {
            get { return session.Respondent; }
        }

        /// <summary>
        /// A null page falls back to matrix 1.
        /// </summary>
        public override int CurrentMatrix
        {
            //rendering data provider is used for both when rendering the page markup, as well when validating form values which could possibly target a separate matrix.
            get { return currentPage == null ? 1 : currentPage.Matrix; }
        }

        public override bool UseS2
        {
            // Without a project, S2 counts as off.
            get { return (project?.UseS2 ?? false); }
        }

        public override bool OutputJavascriptValidations
        {
            get { return true; }
        }

        /// <summary>
        /// A question-level key returns true immediately. Otherwise the variables are built, which
        /// fills variablesCache without row elimination if it is still empty, and each one is
        /// checked for its "Question$Variable" key. For example, question Q1 with variable r2 looks
        /// up Q1$r2.
        /// </summary>
        public override bool HasErrors()
        {
            if (variableErrorCodes != null && variableErrorCodes.Count > 0)
            {
                if (variableErrorCodes.ContainsKey(GetQuestionName())) //singlecolumn question
                {
                    return true;
                }
                else //check variables
                {
                    return GetVariables().ToArray().Any(VariableHasErrors);
                }
            }
            return false;
        }

        public override bool VariableHasErrors(IVariable variable)
        {
            return variableErrorCodes != null && variable != null && variableErrorCodes.ContainsKey(GetQuestionName() + "$" + variable.Name);
        }

        /// <summary>
        /// Counts dictionary keys, not individual errors, so a key holding three errors counts as
        /// one.
        /// </summary>
        public override int ErrorCount()
        {
            if (variableErrorCodes == null) return 0;
            return variableErrorCodes.Count;
        }

        /// <summary>
        /// Returns question-level errors only. Variable errors come from GetVariableErrorMessages.
        /// </summary>
        public override IEnumerable<string> GetQuestionErrorMessages()
        {
            ICollection<AnswerError> errors = null;
            if (variableErrorCodes != null)
                variableErrorCodes.TryGetValue(GetQuestionName(), out errors);
            if (errors != null)
            {
                return ConvertErrorMessages(errors.ToArray());
            }
            else
            {
                return new string[0];
            }
        }

        public override IEnumerable<string> GetVariableErrorMessages(IVariable _variable)
        {
            ICollection<AnswerError> errors = null;
            if (variableErrorCodes != null && _variable != null)
            {
                string errorKey = GetQuestionName() + "$" + _variable.Name;
                variableErrorCodes.TryGetValue(errorKey, out errors);
            }

            if (errors != null)
            {
                return ConvertErrorMessages(errors.ToArray());
            }
            else
            {
                return new string[0];
            }
        }

        /// <summary>
        /// Returns the project message for the code in the current language, with recalls applied.
        /// A missing message is logged and becomes an empty string.
        /// </summary>
        public override string GetDefaultErrorMessage(MessageCodeType code)
        {
            try
            {
                return
                    ApplyRecalls(project.Messages.GetMessage(Language, (int)code), RecallMode.Translatable);
            }
            catch (ErrorMessageNotFoundException ex)
            {
                Logger.Warning(ex.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// Lazy sequence. As it is enumerated, each error without its own message gets the project
        /// default written back onto the AnswerError object, so later readers see the filled
        /// message.
        /// </summary>
        IEnumerable<string> ConvertErrorMessages(AnswerError[] errors)
        {
            foreach (AnswerError error in errors)
            {
                if (!error.HasMessage)
                {
                    error.Message = GetDefaultErrorMessage(error.Code);
                }
                yield return ApplyRecalls(error.Message, RecallMode.Translatable);
            }
        }


        #region files


        /// <summary>
        /// Final and temporary upload paths are both keyed by survey, respondent, variable name and
        /// CurrentMatrix, so each matrix has its own file.
        /// </summary>
        public override string GetRespondentFilePath(IVariable variable)
        {
            return DataContext.Current.Respondent[session.SurveyId].GetSurveyFilePath(session.RespondentId, variable.Name, CurrentMatrix);
        }

        public override string GetRespondentTempFilePath(IVariable variable)
        {
            return DataContext.Current.Respondent[session.SurveyId].GetTempSurveyFilePath(session.RespondentId, variable.Name, CurrentMatrix);
        }

        /// <summary>
        /// Returns "#" unless the project is live and the saved file exists. Otherwise the link
        /// carries an encrypted token built from client, survey, respondent, variable name and
        /// matrix.
        /// </summary>
        public override string GetRespondentFileLink(IVariable variable, string fileName)
        {
            string url = "#";
            string filePath = GetRespondentFilePath(variable);

            if (project.BaseSettings.Mode == ProjectMode.Live && File.Exists(filePath))
            {
                string token = Encrypter.GetEncryptedRespondentFileToken(
                    session.ClientId, session.SurveyId, session.RespondentId, variable.Name,
                    CurrentMatrix);

                url = urlProvider.GetRespondentFileUrl(fileName, token);
            }
            return url;
        }

        /// <summary>
        /// Moves the uploaded temp file to its final path, creating the directory and replacing any
        /// existing file. Every failure, including a missing temp file, is logged and swallowed, so
        /// callers get no signal.
        /// </summary>
        public override void SaveRespondentFile(IVariable variable)
        {
            try
            {
                string tempFilePath = GetRespondentTempFilePath(variable);
                if (File.Exists(tempFilePath))
                {
                    string filePath = GetRespondentFilePath(variable);

                    string directory = Path.GetDirectoryName(filePath);
                    if (!Directory.Exists(directory))
                    {
                        Directory.CreateDirectory(directory);
                    }

                    // The two-argument File.Move throws when the destination already exists, so
                    // the old file is deleted first.
                    if (File.Exists(filePath))
                    {
                        File.Delete(filePath);
                    }
                    File.Move(tempFilePath, filePath);
                }
                else
                {
                    Logger.Warning(variable.Id, nameof(SaveRespondentFile), "Respondent temp file " + tempFilePath + " does not exist");
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// A missing file and IO errors are logged, never thrown. The temp-file variant below
        /// follows the same rule.
        /// </summary>
        public override void DeleteRespondentFile(IVariable variable)
        {
            try
            {
                string filePath = GetRespondentFilePath(variable);
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }
                else
                {
                    Logger.Warning(variable.Id, nameof(DeleteRespondentFile), "Respondent file " + filePath + " does not exist");
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        public override void DeleteRespondentTempFile(IVariable variable)
        {
            try
            {
                string filePath = GetRespondentTempFilePath(variable);
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }
                else
                {
                    Logger.Warning(variable.Id, nameof(DeleteRespondentTempFile), "Respondent temp file " + filePath + " does not exist");
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Limits come from this question's AcceptedFileTypes and MaxFileSize settings. MaxFileSize
        /// reads 0 when there is neither a setting nor a type default.
        /// </summary>
        public override IFileUploadValidator GetFileUploadValidator(IVariable variable)
        {
            return new FileUploadValidator
            {
                SurveyId = session.SurveyId,
                QuestionAcceptedTypes = GetSetting<string>("AcceptedFileTypes"),
                QuestionMaxFileSize = GetSetting<int>("MaxFileSize")
            };
        }

        #endregion files

        public override IBaseQuestionTypeStyle GetQuestionStyle(int styleId)
        {
            return project.GetQuestionnaireDataProvider().GetQuestionTypeStyle(styleId);
        }

        /// <summary>
        /// The public entry point treats the list as the question's own provider list.
        /// </summary>
        public override IEnumerable<T> Randomize<T>(IEnumerable<T> enumerable, RandomizationOptions options)
        {
            return Randomize<T>(enumerable, options, true);
        }

        /// <summary>
        /// The randomizer is constructed from the current respondent's id. The options are adjusted
        /// in place before execution, so a caller that reuses an options object sees the adjusted
        /// values afterwards.
        /// </summary>
        private IEnumerable<T> Randomize<T>(IEnumerable<T> enumerable, RandomizationOptions options, bool isProviderQuestion) where T : IRandomizable
        {
            BaseRandomizer<T> exe = new BaseRandomizer<T>(CurrentRespondent.Id);
            AdjustSynchronizedWithQuestionRandomizationPattern(options, isProviderQuestion);
            return exe.Execute(enumerable, options);
        }

        public override bool ExecuteLogic(ISkipLogic logic)
        {
            return project.LogicProvider.Execute(logic, Question);
        }

        /// <summary>
        /// Lookup-table questions resolve their Text through the table's column texts. Every other
        /// case uses the base lookup.
        /// </summary>
        public override string GetVariableTranslatableSetting(IVariable variable, string name)
        {
            if (variable.Question.Type.Name == QuestionTypes.LookupTable.ToString() && name == "Text")
            {
                return GetLookupTableColumnText(variable);
            }
            return base.GetVariableTranslatableSetting(variable, name);
        }

        /// <summary>
        /// Tries the current language first. When the result is blank and the current language
        /// differs from the default, it tries the default language.
        /// </summary>
        private string GetLookupTableColumnText(IVariable variable)
        {
            int tableId = variable.Question.GetSetting<int>("LookupTable");
            LookupTable table = DataContext.Current.LookupTables.GetLookupTable(tableId);
            string text = GetLookupTableColumnText(variable, table, Language);
            if (string.IsNullOrWhiteSpace(text) && Language != DefaultLanguage)
            {
                text = GetLookupTableColumnText(variable, table, DefaultLanguage);
            }
            return text;
        }

        /// <summary>
        /// The variable's own Text setting wins. Only when it is blank is the table's column text
        /// used, matched by the variable's ColumnName setting and the language. A missing table
        /// leaves the text blank.
        /// </summary>
        private string GetLookupTableColumnText(IVariable variable, LookupTable lookupTable, string language)
        {
            string text = variable.GetTranslatableSetting("Text", language);
            if (string.IsNullOrWhiteSpace(text) && lookupTable != null)
            {
                string columnName = variable.GetSetting<string>("ColumnName");
                LookupTablesTranslatableColumnText columnText = lookupTable.LookupTablesTranslatableColumnTexts.FirstOrDefault(c => c.ColumnName == columnName && c.Language == language);
                if (columnText != null)
                {
                    text = columnText.Text;
                }
            }
            return text;
        }

        /// <summary>
        /// Null until GetVariables first runs. Because it is a public field, outside code can read
        /// it or set it back to null to force a rebuild.
        /// </summary>
        public List<IVariable> variablesCache;

        /// <summary>
        /// Adapts a choice for the randomizer. Fixed choices are reported as sequentially fixed,
        /// the label is the choice text in the given language, and the code is the choice value.
        /// </summary>
        public class RandomizableChoice : IRandomizable
        {
            public RandomizableChoice(IChoice choice, string language)
            {
                Choice = choice;
                Language = language;
            }

            public IChoice Choice { get; private set; }
            public string Language { get; private set; }

            bool IRandomizable.SequentiallyFixed => Choice.Fixed;
            string IRandomizable.Label => Choice.GetText(Language);
            string IRandomizable.Code => Choice.Value;
        }

        /// <summary>
        /// Variables are never fixed in place. Their code is their zero-based original position as
        /// a string, such as "0" or "1".
        /// </summary>
        private class RandomizableVariable : IRandomizable
        {
            public RandomizableVariable(IVariable variable, int position, string language)
            {
                Variable = variable;
                Position = position;
                Language = language;
            }

            public IVariable Variable { get; private set; }
            public string Language { get; private set; }
            public int Position { get; private set; }

            bool IRandomizable.SequentiallyFixed => false;
            /// <summary>
            /// The label is the Text translatable setting of the variable in the stored language.
            /// </summary>
            string IRandomizable.Label => Variable.GetVariableTranslatableSetting("Text", Language).Text;
            string IRandomizable.Code => Position.ToString();
        }
    }
}
