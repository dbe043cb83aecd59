/*
 * Validates the answers submitted for one survey page, with one control data provider per
 * question. For each question, a validator is built from the question type and given the page
 * answers for that question's variables. Its pre-validation, per-variable and post-validation
 * messages are collected into Errors, along with soft prompt errors for required input left empty.
 * Invisible default choices and hide-if results are gathered along the way. Afterwards, errors
 * made up only of repeated soft prompts or invisibly defaulted variables are cleared and
 * replacement answers are returned. In soft prompt mode, Errors is stored on the session for the
 * next submission.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.SurveyControls;
using System.Web;
using MelviVio.Web.Controls;
using Torrira.SurveyEngine.API.SurveyEngine;
using IRespondent = Evsano.API.SurveyEngine.IRespondent;
using Torrira.SurveyEngine.BLL;
using Torrira.SurveyEngine.BLL.Context;

namespace Torrira.SurveyEngine.Web.QuestionTypeValidator;

/// <summary>
/// Validator class for validating the answers of a page, as provided by a collection of <see cref="IControlDataProvider" /> objects.
/// </summary>
public class PageValidator
{
    /// <summary>
    /// The types of question managers that represent grid-like structures.
    /// </summary>
    private static readonly string[] gridTypes = ["ChoiceGrid", "HybridGrid", "TotalGrid"];

    /// <summary>
    /// One factory per PageValidator, so the validator types it caches by question type name live
    /// as long as this object.
    /// </summary>
    private ValidatorFactory validatorFactory;

    /// <summary>
    /// Initializes a new instance of the PageValidator class.
    /// </summary>
    public PageValidator()
    {
        Errors = [];
        validatorFactory = new();
    }

    /// <summary>
    /// Gets or sets the errors resulting from the last call to <see cref="Validate" />.
    /// </summary>
    /// <value>A collection with the key identifying the question or variable and the value being a collection of error messages.</value>
    public VariableErrorMessageCollection Errors { get; set; }

    /// <summary>
    /// True when the page errors stored on the session by an earlier soft prompt validation already
    /// hold a soft prompt for this question (and variable, when given); with no stored errors it is
    /// false.
    /// </summary>
    private bool HasSoftPromptError(string questionName, string variableName = null)
    {
        return RespondentContext.Current.Session.PageErrors?.HasSoftPromptError(questionName, variableName) ?? false;
    }

    /// <summary>
    /// Runs validation without the soft prompt checks and reports success when Errors holds no
    /// entries. Errors is not emptied here or in ValidatePage before validating, so entries already
    /// present count against the result.
    /// </summary>
    public bool Validate(IEnumerable<IControlDataProvider> providers, IEnumerable<Answer> currentPageAnswers)
    {
        ValidatePage(providers, currentPageAnswers);
        return Errors.Count == 0;
    }

    public bool Validate(IEnumerable<IControlDataProvider> providers, IEnumerable<Answer> currentPageAnswers, out IList<Answer> softPromptDefaultAnswers)
    {
        // When the context reports an invalid flow execution, validation is skipped, the out list
        // stays null and the result depends only on what Errors already holds.
        softPromptDefaultAnswers = null;
        if (!RespondentContext.Current.InvalidFlowExecutionOccured)
        {
            softPromptDefaultAnswers = ValidatePage(providers, currentPageAnswers, true);
        }

        return Errors.Count == 0;
    }

    private IList<Answer> ValidatePage(IEnumerable<IControlDataProvider> providers, IEnumerable<Answer> currentPageAnswers, bool validateSoftPrompt = false)
    {
        bool inputRequired = RespondentContext.Current.Project.Settings.InputRequired;
        List<Answer> answers = [];
        List<Answer> pageAnswers = currentPageAnswers.ToList();
        // All answers on the page are taken to share the first answer's matrix value; an empty
        // page falls back to 1, and this value is stamped on every answer built below.
        int matrix = pageAnswers.FirstOrDefault()?.Matrix ?? 1;
        // Accumulates over all providers, so later questions also see the invisible defaults of
        // earlier ones.
        List<Answer> invisibleDefaultAnswers = [];

        // run validation for every prompt, assuming they have validators
        foreach (IControlDataProvider provider in providers)
        {
            // Collected before the validator check, so questions whose type has no validator still
            // contribute invisible defaults.
            invisibleDefaultAnswers.AddRange(GetInvisibleDefaultChoicesAnswers(provider, matrix));
            ISurveyAnswerValidator validator = validatorFactory.CreateValidator(provider.GetQuestionType());
            string questionName = provider.GetQuestionName();
            if (validator != null)
            {
                validator.Provider = provider;
                // The join is deferred and keeps only answers whose variable belongs to this
                // question; it is re-run each time the validator enumerates Answers.
                validator.Answers = pageAnswers
                    .Join(provider.GetVariables(), answer => answer.VariableId, variable => variable.Id, (answer, variable) => answer);
                validator.Device = RespondentContext.Current.Session.Device;

                Errors.AddErrorMessages(questionName, validator.PreValidateAnswer());

                string questionTypeManager = validator.Provider.GetQuestionType().ManagerClassName;
                // A non-grid question left wholly unanswered in soft prompt mode gets one soft
                // prompt error instead of the per-variable checks. It is flagged with the negation
                // of HasSoftPromptError, i.e. true only if the session did not already store one
                // for this question. Post-validation still runs before moving on.
                if (ValidateQuestionSoftPrompt(validator, validateSoftPrompt, inputRequired, invisibleDefaultAnswers, questionTypeManager))
                {
                    Errors.AddSoftPromptError(questionName, !HasSoftPromptError(questionName));
                    Errors.AddErrorMessages(questionName, validator.PostValidateAnswer());
                    continue;
                }

                IEnumerable<IVariable> variables = provider.GetVariables();
                foreach (IVariable variable in variables)
                {
                    // Only the first answer per variable is checked; answer is null when the
                    // variable has none, and the validator decides whether that counts as having
                    // values.
                    Answer answer = pageAnswers.FirstOrDefault(o => o.VariableId == variable.Id);
                    if (validator.HasAnswerValues(variable, answer))
                    {
                        Errors.AddErrorMessages(questionName, variable.Name, validator.ValidateAnswer(variable, answer));
                    }
                }

                // For grid questions in soft prompt mode, each required empty cell raises a soft
                // prompt instead of IncompleteAnswer. This happens only while every error gathered
                // so far on the whole page, from any question, is itself a soft prompt.
                if (ShouldValidateVariablesSoftPrompt(validator, validateSoftPrompt, inputRequired, questionTypeManager))
                {
                    if (!Errors.Any() || Errors
                            .All(error => error.Value.All(value => value.IsSoftPrompt)))
                    {
                        foreach (IVariable variable in variables)
                        {
                            if (ValidateVariableSoftPrompt(validator, variable, invisibleDefaultAnswers, questionTypeManager))
                            {
                                Errors.AddSoftPromptError(questionName, !HasSoftPromptError(questionName));
                            }
                        }
                    }
                }
                else
                {
                    // Otherwise, an empty variable is reported as IncompleteAnswer when
                    // ShouldValidateAnswer requires it.
                    foreach (IVariable variable in variables)
                    {
                        Answer answer = pageAnswers
                            .FirstOrDefault(o => o.VariableId == variable.Id);
                        if (!validator.HasAnswerValues(variable, answer) && ShouldValidateAnswer(validator, variable, inputRequired))
                        {
                            Errors.AddErrorMessage(questionName, variable.Name, new AnswerError(MessageCodeType.IncompleteAnswer));
                        }
                    }
                }

                Errors.AddErrorMessages(questionName, validator.PostValidateAnswer());
            }
        }

        // With no errors at all this is also true, since All over an empty collection holds, so
        // invisible defaults for empty answers are returned on every clean page.
        if (ShouldIgnoreErrors(invisibleDefaultAnswers, pageAnswers))
        {
            // Must run before Errors is cleared, because it looks up the soft prompt questions in
            // Errors.
            answers.AddRange(GetSoftPromptInvisibleChoices(providers, matrix, pageAnswers));
            // An invisible default is returned only when its variable has an empty answer among
            // the page answers or the soft prompt answers just added.
            answers.AddRange(invisibleDefaultAnswers.Where(a => pageAnswers.Union(answers)
                .Where(b => b.IsEmpty).Any(b => b.VariableId == a.VariableId)));
            Errors = [];
        }

        if (validateSoftPrompt)
        {
            // Stored after any clearing, so the next submission's HasSoftPromptError sees only the
            // soft prompts that were kept.
            RespondentContext.Current.Session.PageErrors = Errors;
        }

        return answers;
    }

    /// <summary>
    /// An empty value is enforced when the project requires input, or for open-end variables
    /// regardless of that setting, and only if the validator marks the variable as required.
    /// </summary>
    private bool ShouldValidateAnswer(ISurveyAnswerValidator validator, IVariable variable, bool inputRequired)
    {
        return (inputRequired || validator.IsVariableOpenEnd(variable)) && validator.IsAnswerRequired(variable);
    }

    private bool ShouldValidateVariablesSoftPrompt(
        ISurveyAnswerValidator validator,
        bool validateSoftPrompt,
        bool inputRequired,
        string managerClassName
    )
    {
        // Manager class names containing Grid take this per-variable path and
        // ValidateQuestionSoftPrompt takes the rest, so at most one of the two applies to a
        // question.
        return validateSoftPrompt && inputRequired
            && validator.IsSoftPrompt(null)
            && managerClassName.Contains("Grid");
    }

    private bool ValidateVariableSoftPrompt(
        ISurveyAnswerValidator validator,
        IVariable variable,
        IEnumerable<Answer> invisibleDefaultAnswers,
        string managerClassName
    )
    {
        GridWrapper gridWrapper = new(validator.Provider);

        // A non-empty answer for this variable stops the prompt. The invisible default name check
        // sits inside the same Any lambda, so it is only consulted while the question has at least
        // one answer to iterate.
        if (validator.Answers.Any(a => a != null && a.VariableName == variable.Name && !a.IsEmpty || invisibleDefaultAnswers.Any(b => b.VariableName == variable.Name)))
        {
            return false;
        }

        MelviVio.Web.Controls.Grids.VariableRow variableRow = gridWrapper.FindRowOfVariable(variable);
        if (variableRow != null)
        {
            // For the three listed grid managers, a cell needs both its row and its column to
            // require an answer. Other grid managers only look at the row, and a variable with no
            // row never prompts.
            if (gridTypes.Any(t => managerClassName.Contains(t)))
            {
                MelviVio.Web.Controls.Grids.VariableColumn variableColumn = gridWrapper.FindColumnOfVariable(variable);
                if (variableColumn != null && variableRow.AnswerRequired && variableColumn.AnswerRequired)
                {
                    return true;
                }
            }
            else if (variableRow.AnswerRequired)
            {
                return true;
            }
        }

        return false;
    }

    private bool ValidateQuestionSoftPrompt(
        ISurveyAnswerValidator validator,
        bool validateSoftPrompt,
        bool inputRequired,
        IEnumerable<Answer> invisibleDefaultAnswers,
        string managerClassName
    )
    {
        // True when the question is not a grid, soft prompt and required input are both on, and no
        // non-null answer is filled in or has an invisible default for its variable. For example,
        // a question whose answers are all empty and have no invisible defaults qualifies.
        return !managerClassName.Contains("Grid") && validateSoftPrompt && inputRequired
            && validator.IsSoftPrompt(null)
            && !validator.Answers.Any(a => a != null && (!a.IsEmpty || invisibleDefaultAnswers.Any(b => b.VariableId == a.VariableId)));
    }

    private bool ShouldIgnoreErrors(List<Answer> invisibleDefaultAnswers, IEnumerable<Answer> pageAnswers)
    {
        // An error key is ignored when each of its messages is a soft prompt not flagged new, or
        // when the key's variable is fully covered by invisible defaults.
        return Errors.All(
            a => a.Value.All(b =>
                b.IsSoftPrompt && !b.IsNew || HasInvisibleDefault(a, pageAnswers, invisibleDefaultAnswers)));
    }

    private bool HasInvisibleDefault(KeyValuePair<string, ICollection<AnswerError>> errorCollection, IEnumerable<Answer> pageAnswers, List<Answer> invisibleDefaultAnswers)
    {
        // A key that maps to no variable never qualifies. A variable qualifies only if it has page
        // answers and every one is empty with a same-named invisible default.
        string variableName = Errors.GetVariableFromKey(errorCollection.Key);
        return variableName != null
            && pageAnswers.Any(a => a.VariableName == variableName) && pageAnswers
                .Where(a => a.VariableName == variableName)
                .All(a => a.IsEmpty && invisibleDefaultAnswers.Any(b => b.VariableName == a.VariableName));
    }

    /// <summary>
    /// Gets a list of invisible choices that are also default and matches the provided skip logic.
    /// </summary>
    private List<Answer> GetInvisibleDefaultChoicesAnswers(IControlDataProvider provider, int matrix)
    {
        List<Answer> invisibleDefaults = [];
        bool isGridQuestionType = provider.GetQuestionTypeName() == "Carrousel";
        foreach (IVariable variable in provider.GetVariables(isGridQuestionType))
        {
            // A fresh rendering provider per variable, built for that variable's question; it
            // supplies the invisible choices and evaluates hide-if logic.
            RenderingDataProvider defaultProvider = GetDefaultProvider(variable);

            if (variable.ChoiceListId.HasValue)
            {
                // A choice counts when it is marked default, its skip logic is absent or false,
                // and its display logic is absent or true. Skip and display logic run through the
                // question's provider, not the default provider. All matching choices go into one
                // answer as separate mentions.
                IEnumerable<IChoice> matchingInvisibleDefaultChoices = defaultProvider
                    .GetInvisibleChoices((int)variable.ChoiceListId)
                    ?.Where(c => c.Default
                    && (c.SkipLogic == null || !provider.ExecuteLogic((ISkipLogic)c.SkipLogic))
                    && (c.DisplayLogic == null || provider.ExecuteLogic((ISkipLogic)c.DisplayLogic)));

                if (matchingInvisibleDefaultChoices != null && matchingInvisibleDefaultChoices.Any())
                {
                    IEnumerable<Mention> mentions = matchingInvisibleDefaultChoices.Select(c => new Mention(c.Value));
                    invisibleDefaults.Add(
                        new Answer(variable.Id, variable.Name, matrix, mentions));
                }
            }

            // Independently of the choice check, a variable whose hide-if logic evaluates true
            // gets its own entry, so one variable can appear twice in the list.
            if (provider.GetHideIfLogic(variable.Name) is ISkipLogic hideIfLogic &&
                defaultProvider.ExecuteLogic(hideIfLogic))
            {
                invisibleDefaults.Add(
                    new Answer(variable.Id, variable.Name, matrix, false));
            }
        }

        return invisibleDefaults;
    }

    /// <summary>
    /// Gets a list of Soft Prompt Invisible Answers to be added to either the PageAnswers or RemovedAnswers.
    /// </summary>
    private List<Answer> GetSoftPromptInvisibleChoices(IEnumerable<IControlDataProvider> providers, int matrix, List<Answer> pageAnswers)
    {
        List<Answer> answers = [];

        // A deferred query, re-run for each Contains call below, that lists the question names of
        // every soft prompt message currently in Errors.
        IEnumerable<string> softPromptQuestions = Errors.Values
            .SelectMany(a => a.Where(b => b.IsSoftPrompt).Select(b => b.QuestionName));

        foreach (IControlDataProvider provider in providers)
        {
            foreach (IVariable variable in provider
                .GetVariables()
                .Where(v => v.ChoiceListId.HasValue && softPromptQuestions.Contains(v.Question.Name)))
            {
                if (!IsVariableAnswered(pageAnswers, variable))
                {
                    // The replacement is used only when the question names a SoftPromptChoiceCode
                    // and the choice list holds an invisible choice with exactly that value; the
                    // answer then carries that single mention.
                    string softPromptChoiceCode = variable.Question?.GetSetting<string>("SoftPromptChoiceCode");
                    if (softPromptChoiceCode != null)
                    {
                        if (variable.ChoiceList?.Choices?.Any(c => !c.Visible && c.Value == softPromptChoiceCode) is true)
                        {
                            List<Mention> mentions = [new(softPromptChoiceCode)];
                            answers.Add(new(variable.Id, variable.Name, matrix, mentions));
                        }
                    }
                }
            }
        }

        return answers;
    }

    private bool IsVariableAnswered(List<Answer> pageAnswers, IVariable variable)
    {
        return pageAnswers.Any(a => a != null && a.VariableId == variable.Id && !a.IsEmpty);
    }

    private RenderingDataProvider GetDefaultProvider(IVariable variable)
    {
        // Built entirely from the current respondent context, so logic is evaluated against the
        // current page, theme and respondent language.
        return new(
                RespondentContext.Current.Project,
                RespondentContext.Current.Session,
                RespondentContext.Current.Project.LogicProvider,
                RespondentContext.Current.CurrentPage,
                variable.Question,
                RespondentContext.Current.Project.ThemeManager.CurrentTheme,
                null,
                ((IRespondent)RespondentContext.Current.Session.Respondent).Language);
    }

}
