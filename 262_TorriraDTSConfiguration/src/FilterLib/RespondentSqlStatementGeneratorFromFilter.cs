using System;
using System.Collections;
using System.Linq;
using Torrira.Data;
using Torrira.DTS.Configuration;
using Torrira.Parser;

namespace Torrira.Common.FilterLib
{
    /// <summary>
    /// The SQL that selects a project's respondents (in its own database: tables respondent and
    /// response) through a respondent filter: its equation, parsed by VxParser with the question
    /// aliases of the project's questionnaire, and its case, date and code conditions, put
    /// together by RespondentFilterGenerator, or counted there.
    /// </summary>
    public class RespondentSqlStatementGeneratorFromFilter
    {
        private readonly int projectId;
        private readonly RespondentFilterParameters filter;
        private readonly int maxResults;
        private readonly bool sortByResSeed;
        private DBQuestionnaire questionnaire;

        public RespondentSqlStatementGeneratorFromFilter(int _projectId, RespondentFilterParameters _filter, int _userTimeZone, int _maxResults, bool _sortByResSeed)
        {
            projectId = _projectId;
            filter = _filter ?? new RespondentFilterParameters();
            filter.UserTimeZone = _userTimeZone;
            maxResults = _maxResults;
            sortByResSeed = _sortByResSeed;
        }

        /// <summary>
        /// The query of the filtered respondents: their ids (ResRespondent) only, or whole rows.
        /// An equation that does not parse throws, with the parser's errors.
        /// </summary>
        public string GetFilteredRespondentQuery(bool _idsOnly)
        {
            ParsingResult parsingResult = Parse();
            return _idsOnly
                ? CreateGenerator().buildRespondentIdsQuery(string.Empty, parsingResult, filter, sortByResSeed)
                : CreateGenerator().buildRespondentsQuery(string.Empty, parsingResult, filter, sortByResSeed);
        }

        /// <summary>
        /// The number of the project's respondents that the filter selects.
        /// </summary>
        public int TestFilter()
        {
            string query = CreateGenerator().buildRespondentCountQuery(string.Empty, Parse(), filter);
            return Convert.ToInt32(DataAccess.GetProjectDbClient(projectId).RetrieveScalar(query));
        }

        private ParsingResult Parse()
        {
            VxParser parser = new VxParser();
            parser.OnQuestionAliasRecognized += QuestionAliasRecognized;
            parser.OnQuestionChoiceRecognized += (p, question, choice, rec) => rec.Recognized = true;
            ParsingResult parsingResult = parser.buildTree((filter.Equation ?? string.Empty).Trim());
            if (parsingResult.Errors.Count > 0)
            {
                throw new ArgumentException("Invalid filter equation: " + string.Join(", ", parsingResult.Errors.Cast<object>()));
            }
            return parsingResult;
        }

        private RespondentFilterGenerator CreateGenerator()
        {
            RespondentFilterGenerator generator = new RespondentFilterGenerator(RespondentFilterGeneratorOptions.Default, maxResults);
            generator.OnResolveQuestionChoices += ResolveQuestionChoices;
            return generator;
        }

        private DBQuestionnaire Questionnaire
        {
            get { return questionnaire ?? (questionnaire = QuestionnaireManager.GetQuestionnaireForProject(projectId)); }
        }

        /// <summary>
        /// Every alias is let through (respondent fields such as ResPhone are no questions); a
        /// question of the questionnaire gives its number of answers and its mask.
        /// </summary>
        private void QuestionAliasRecognized(VxParser _parser, VxToken _token, VxExternalRecognition _rec)
        {
            _rec.Recognized = true;
            DBQuestion question = Questionnaire.GetQuestionByAlias(_token.getText());
            if (question != null)
            {
                _rec.QuestionMaxMention = Math.Max(1, question.MaxAnswers);
                _rec.QuestionMask = question.Mask;
            }
        }

        private void ResolveQuestionChoices(string _questionAlias, ArrayList _codeList)
        {
            DBQuestion question = Questionnaire.GetQuestionByAlias(_questionAlias);
            if (question != null)
            {
                foreach (DBChoice choice in question.GetChoices())
                {
                    _codeList.Add(choice.Code);
                }
            }
        }
    }
}
