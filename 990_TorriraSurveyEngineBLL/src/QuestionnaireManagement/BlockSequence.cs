/*
 * Subclass of SequenceElementGroup with no members of its own.
 */
using Evsano.API.SurveyEngine;

namespace Torrira.SurveyEngine.BLL.QuestionnaireManagement
{
	public class BlockSequence: SequenceElementGroup
	{
	}
}
