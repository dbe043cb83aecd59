using System.Collections.Generic;

namespace Torrira.SurveyEngine.BLL.QuestionnaireManagement
{
	/// <summary>
	/// A movable cursor over the sequence elements, going both forward and back.
	/// </summary>
	public interface IQuestionSequence : IEnumerator<SequenceElement>
	{
		// The current index in the sequence of questions
		int Index { get; }

		/// <summary>
		/// The bool result tells whether the cursor reached the target.
		/// </summary>
		bool MoveTo(SequenceElement _element);
		bool MoveToQuestion(int _questionId);

		/// <summary>
		/// Looks at the previous element without moving the cursor.
		/// </summary>
		SequenceElement PeekPrevious();
		bool MovePrevious();

		void ResetModifiedState();
	}
}
