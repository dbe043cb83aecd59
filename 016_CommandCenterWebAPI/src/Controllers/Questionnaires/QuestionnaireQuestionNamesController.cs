/*
 * Lists a questionnaire's questions as Variable entries, followed by seven fixed system variables.
 * The questionnaire is loaded with the useUpdated flag, and each question with a non-blank alias
 * becomes one entry. Open-end questions are kept, dropped or kept alone according to
 * includeOpenEndQuestion. When privateVariables is false, questions the questionnaire reports as
 * personal information are removed before mapping. When it is true, those questions stay and keep
 * their own IsPersonalInformation flag.
 */
using Evsano.Framework.PIICheck;
using Evsano.Framework.Security;
using CommandCenter.API.Definition;
using Variable = CommandCenter.API.Definition.Variable;
using CommandCenter.API.Definition.Exporter;
using CommandCenter.API.Enums;
using CommandCenter.WebAPI.Filters;
using DirectoryServer;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using Torrira.Data;

namespace CommandCenter.WebAPI.Controllers.Questionnaires
{
    /// <summary>
    /// Represents the controller for managing questionnaire question names.
    /// </summary>
    [System.Web.Http.Description.ApiExplorerSettings(IgnoreApi = true)]
    public class QuestionnaireQuestionNamesController : BaseApiController
    {
        /// <summary>
        /// Retrieves the question names of a questionnaire.
        /// </summary>
        /// <param name="questionnaireId">The ID of the questionnaire.</param>
        /// <param name="includeOpenEndQuestion">Indicates whether to include open-end questions.</param>
        /// <param name="privateVariables">Indicates whether to include private variables.</param>
        /// <param name="useUpdated">Indicates whether to include updated variables.</param>
        /// <returns>The HTTP response message.</returns>
        [HttpResponseContentType(typeof(IEnumerable<Variable>))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Get(int questionnaireId, OpenEndQuestionIncludeType includeOpenEndQuestion = OpenEndQuestionIncludeType.NoOpenEndQuestion, bool privateVariables = false, bool useUpdated = true)
        {
            //Load
            var questionnaire = DBQuestionnaire.GetOnlyThoseRequiredingUpdate(questionnaireId, 0, useUpdated);
            // These system fields are appended after the question entries on every call. They are
            // marked IsSystem and no filter parameter affects them.
            var systemQuestions = new Variable[]
            {
                new Variable { Name = Variable.STARTTIME, Alias = "Start time",IsSystem=true },
                new Variable { Name = Variable.ENDTIME, Alias = "End time",IsSystem=true },
                new Variable { Name = Variable.RECDATE, Alias = "Recontact date time",IsSystem=true },
                new Variable { Name = Variable.CYCLES, Alias = "Nb of Cycles",IsSystem=true },
                new Variable { Name = Variable.STATE, Alias = "State",IsSystem=true },
                new Variable { Name = Variable.SCHEDULE_EXP, Alias = "Schedule expression",IsSystem=true },
                new Variable { Name = Variable.LIST_ORDER, Alias = "Listing Order",IsSystem=true }
            };

            List<Variable> variables;
            // The two branches differ only in whether personal-information questions are removed
            // and in where IsPersonalInformation comes from.
            if (privateVariables)
            {
                // Questions without an alias are skipped in both branches.
                var questions = questionnaire.Questions.Where(q => !string.IsNullOrWhiteSpace(q.Alias));
                // OpenEndQuestionOnly keeps only open-end questions, NoOpenEndQuestion removes
                // them, and any other value applies no open-end filter.
                if (includeOpenEndQuestion == OpenEndQuestionIncludeType.NoOpenEndQuestion)
                    questions = questions.Where(q => !q.HasOpenEnds);
                else if (includeOpenEndQuestion == OpenEndQuestionIncludeType.OpenEndQuestionOnly)
                    questions = questions.Where(q => q.HasOpenEnds);

                // Name is UpdatedAlias only when useUpdated is set and the question has an update;
                // otherwise it is Alias. MultipleMention is true when MatrixLength is above 0 or
                // more than one answer is allowed. For example, MaxAnswers 3 with MatrixLength 0
                // gives true, and MaxAnswers 1 with MatrixLength 0 gives false. LongLabel, in the
                // primary language, is filled only for OpenEndQuestionOnly requests.
                variables = questions.Select(q => new Variable
                {
                    Name = (useUpdated && q.HasUpdate) ? q.UpdatedAlias : q.Alias,
                    Alias = q.Alias,
                    ChoiceCount = q.ChoiceCount,
                    IsPersonalInformation = q.IsPersonalInformation,
                    IsNumeric = q.IsNumeric,
                    CodeWidth = q.CodeWidth,
                    MaskLowerBound = q.MaskLowerBound,
                    MaskUpperBound = q.MaskUpperBound,
                    MaxAnswer = q.MaxAnswers,
                    Mask = q.Mask,
                    MatrixNo = q.MatrixNo,
                    MatrixLength = q.MatrixLength,
                    MultipleMention = q.MatrixLength > 0 || q.MaxAnswers > 1,
                    LongLabel = (includeOpenEndQuestion == OpenEndQuestionIncludeType.OpenEndQuestionOnly) ? q.GetLongLabel(questionnaire.PrimaryLanguage) : string.Empty
                }).ToList();
            }
            else
            {
                // These are the aliases the questionnaire reports as personal information; they
                // are matched against each question's alias.
                var privateQuestions = questionnaire.GetPersonalInformationQuestions();
                var questions = questionnaire.Questions.Where(q => !string.IsNullOrWhiteSpace(q.Alias) && !privateQuestions.Contains(q.Alias));
                if (includeOpenEndQuestion == OpenEndQuestionIncludeType.NoOpenEndQuestion)
                    questions = questions.Where(q => !q.HasOpenEnds);
                else if (includeOpenEndQuestion == OpenEndQuestionIncludeType.OpenEndQuestionOnly)
                    questions = questions.Where(q => q.HasOpenEnds);

                // Personal-information aliases were filtered out just above, so
                // IsPersonalInformation evaluates to false for every entry built in this branch.
                variables = questions.Select(q => new Variable
                {
                    Name = (useUpdated && q.HasUpdate) ? q.UpdatedAlias : q.Alias,
                    Alias = q.Alias,
                    ChoiceCount = q.ChoiceCount,
                    IsPersonalInformation = privateQuestions.Contains(q.Alias),
                    IsNumeric = q.IsNumeric,
                    CodeWidth = q.CodeWidth,
                    MaskLowerBound = q.MaskLowerBound,
                    MaskUpperBound = q.MaskUpperBound,
                    MaxAnswer = q.MaxAnswers,
                    Mask = q.Mask,
                    MatrixNo = q.MatrixNo,
                    MatrixLength = q.MatrixLength,
                    MultipleMention = q.MatrixLength > 0 || q.MaxAnswers > 1,
                    LongLabel = (includeOpenEndQuestion == OpenEndQuestionIncludeType.OpenEndQuestionOnly) ? q.GetLongLabel(questionnaire.PrimaryLanguage) : string.Empty
                }).ToList();
            }

            // System variables always come last, after the question entries, which keep the order
            // the questionnaire yields them in.
            variables.AddRange(systemQuestions);

            return Request.CreateResponse(HttpStatusCode.OK, variables);
        }
    }
}
