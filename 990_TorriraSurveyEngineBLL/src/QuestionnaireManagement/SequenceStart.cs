using Evsano.API.SurveyEngine;

namespace Torrira.SurveyEngine.BLL.QuestionnaireManagement
{
	/// <summary>
	/// SequenceFlag subtype with no members; only its type distinguishes it.
	/// </summary>
	public class SequenceStart : SequenceFlag
	{
	}
}
