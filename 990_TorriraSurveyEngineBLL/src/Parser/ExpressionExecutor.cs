/*
 * Declares a class whose only member is an empty parameterless constructor.
 */
using Evsano.API.SurveyEngine;
using Torrira.SurveyEngine.Parser;

namespace Torrira.SurveyEngine.BLL.Parser
{
    public class ExpressionExecutor
    {
        public ExpressionExecutor()
        {
        }
    }
}
