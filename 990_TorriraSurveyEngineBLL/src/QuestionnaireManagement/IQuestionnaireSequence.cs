/*
 * The survey's question sequence: builds a respondent's sequence with a randomizer, finds
 * questions and blocks, looks up variables by name, and exposes the completion and progress-bar
 * positions and the projected question count.
 */
using System.Collections.Generic;

namespace Torrira.SurveyEngine.BLL.QuestionnaireManagement
{
	public interface IQuestionnaireSequence
	{
		IEnumerable<SequenceElement> GetRespondentSequence(SequenceRandomizer randomizer);

		SequenceQuestion GetSequenceQuestion(int questionId);

		SequenceQuestion FindSequenceQuestion(string questionName);

		SequenceBlock GetSequenceBlock(int blockId);

		string[] VariableNames { get; }

		int GetVariableIdByName(string name);

		bool VariableExists(string name);

		int GetVariablePosition(string name);

		int CompletionQuestion { get; }

		int ProgressBarStartQuestion { get; }

		int ProgressBarEndQuestion { get; }

		int ProjectedQuestionCount { get; }
	}
}
