/*
 * Evaluates an expression string for the current question, as a bool or a double.
 */
using Evsano.API.Entities;

namespace Torrira.SurveyEngine.BLL.Parser
{
	public interface IAdvancedParser
	{
		bool ExecuteExpression(IQuestion _currentQuestion, string _expression);
		double ComputeExpression(IQuestion _currentQuestion, string _expression);
	}
}
