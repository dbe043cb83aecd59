/*
 * SequenceFlag subtype with no members; only its type distinguishes it.
 */
using Evsano.API.SurveyEngine;

namespace Torrira.SurveyEngine.BLL.QuestionnaireManagement
{
	public class SequenceEnd : SequenceFlag
	{
	}
}
