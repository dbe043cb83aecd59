/*
 * A questionnaire block within the flattened survey sequence. It holds its own QuestionSequence
 * plus loop, section, page-break, shortcut and skip-logic settings. GetElements lazily yields the
 * block itself, then whatever its question sequence yields with the same randomizer, so the block
 * element always comes before its questions.
 */
using System.Collections.Generic;
using Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic;

namespace Torrira.SurveyEngine.BLL.QuestionnaireManagement
{
	public class SequenceBlock : SequenceElement
	{
		#region private vars
		private QuestionSequence questionSequence;
		private bool isLooping;
		private bool autoPageBreakAfterQuestion;
		private int maxLoopSize;
		private bool isSection;
		/// <summary>
		/// Shortcuts are shown unless this is set to false.
		/// </summary>
		private bool displayShortcuts = true;
		#endregion

		#region constructor

		public SequenceBlock()
		{
			// Starts with an empty question sequence, so GetElements works before another one is
			// assigned.
			questionSequence = new QuestionSequence();
		}

		#endregion

		#region public properties

		public int MaxLoopSize
		{
			get { return maxLoopSize; }
			set { maxLoopSize = value; }
		}

		public bool AutoPageBreakAfterQuestion
		{
			get { return autoPageBreakAfterQuestion; }
			set { autoPageBreakAfterQuestion = value; }
		}

		public bool IsLooping
		{
			get { return isLooping; }
			set { isLooping = value; }
		}

		public bool IsSection
		{
			get => isSection;
			set => isSection = value;
		}

		public bool DisplayShortcuts
		{
			get { return displayShortcuts; }
			set { displayShortcuts = value; }
		}

		public QuestionSequence QuestionSequence
		{
			get { return questionSequence; }
			set { questionSequence = value; }
		}

		public SequenceSkipLogic SkipLogic { get; set; }
		
		/// <summary>
		/// True only when skip logic is assigned and reports a valid definition.
		/// </summary>
		public bool HasSkipLogic { get { return SkipLogic != null && SkipLogic.HasValidDefinition; } }

		#endregion

		#region public methods

		public override IEnumerable<SequenceElement> GetElements(SequenceRandomizer _randomizer)
		{
			yield return this;

			foreach (var qp in questionSequence.GetElements(_randomizer))
			{
				yield return qp;
			}
		}

		#endregion
	}
}
