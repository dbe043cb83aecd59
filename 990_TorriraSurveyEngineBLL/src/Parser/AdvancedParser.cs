/*
 * Parses expression strings into cached ParserExpression objects and evaluates them against the
 * respondent in RespondentContext.Current. ExecuteExpression and ComputeExpression both resolve
 * the text through GetExpression, so each distinct expression is parsed once per instance and
 * reused. Each evaluation gets new respondent and quota providers built from the current project
 * and session. ComputeExpression also passes the client-side tracked answers, so answers written
 * while computing are mirrored there; ExecuteExpression does not pass them.
 */
using Evsano.API.Entities;
using Evsano.API.SurveyEngine;
using Evsano.Data;
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Linq;
using Torrira.SurveyEngine.BLL.Context;
using Torrira.SurveyEngine.BLL.SessionManagement;
using Torrira.SurveyEngine.Parser;

namespace Torrira.SurveyEngine.BLL.Parser
{
    public class AdvancedParser : IAdvancedParser
    {
        readonly ExpressionParser parser;
        /// <summary>
        /// Shared by every call on this instance and keyed by the upper-cased expression text;
        /// entries are only ever added, never removed.
        /// </summary>
        readonly ConcurrentDictionary<string, ParserExpression> compiledExpressions;

        public AdvancedParser(Torrira.SurveyEngine.BLL.QuestionnaireManagement.IQuestionnaireDataProvider _questionnaireDataProvider)
        {
            // While converting SE from 4.2 to 4.3 there are at least two expressions which is failing
            // to parse correctly in the new parser. Using old parser for time being.
            // Can build the solution and execute with the following flag as false to test.
            bool useLegacyExpressionParser = DataContext.Current.Configuration.GetClientSetting<bool>("UseLegacyExpressionParser", true);

            parser = new ExpressionParser(_questionnaireDataProvider, useLegacyExpressionParser);
            compiledExpressions = new ConcurrentDictionary<string, ParserExpression>();
        }

        public bool ExecuteExpression(IQuestion _currentQuestion, string _expression)
        {
            // Builds a respondent provider without tracked answers, so any SetAnswer made while
            // executing goes only to the respondent data manager.
            return GetExpression(_expression).Execute(new ParserRespondentProvider(RespondentContext.Current.Project, RespondentContext.Current.Session, _currentQuestion),
                new ParserQuotasProvider(RespondentContext.Current.Project.QuestionnaireQuota));
        }

        public double ComputeExpression(IQuestion _currentQuestion, string _expression)
        {
            return GetExpression(_expression).Compute(new ParserRespondentProvider(RespondentContext.Current.Project, RespondentContext.Current.Session, _currentQuestion, RespondentContext.Current.ClientSideTrackedAnswers),
                new ParserQuotasProvider(RespondentContext.Current.Project.QuestionnaireQuota));
        }

        public Torrira.SurveyEngine.Parser.ParserExpression GetExpression(string expression)
        {
            // Upper-casing with the invariant culture makes "q1 > 2" and "Q1 > 2" share one cache
            // entry, so expression text is treated as case-insensitive.
            string nonRedundantExpression = expression.ToUpper(CultureInfo.InvariantCulture);
            // If two threads request a new key at the same time, ConcurrentDictionary may run
            // CreateExpression twice, but only one result is stored and returned to both.
            return compiledExpressions.GetOrAdd(nonRedundantExpression, CreateExpression);
        }

        ParserExpression CreateExpression(string syntax)
        {
            var expression = parser.CreateExpression(syntax);
            expression.Log(syntax);

            return expression;
        }
    }
}
