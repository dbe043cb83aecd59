/*
 * Defines a skip-logic expression that evaluates to true or false against a respondent provider.
 */
using MISAREN.ExpressionParser;

namespace Torrira.SurveyEngine.Parser
{
    public interface IEvaluatableSkipLogicExpression
    {
        bool Evaluate(IParserRespondentProvider parserRespondentProvider);
        string ToString(string format);
    }
}
