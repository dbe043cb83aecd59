/*
 * Traces how a block, question or item list was randomized. A Pattern of 0 produces no output, not
 * even the base text. Otherwise the message names Type and Pattern.
 */
using Evsano.API.Enums;

namespace Evsano.Framework.Diagnostic.SurveyEngine
{
	public class RandomizationTrace : GenericTrace
	{
		public RandomizationPattern Pattern { get; set; }

		public TraceType Type { get; set; }

		public RandomizationTrace(int questionId, string questionName, RandomizationPattern pattern, TraceType type) :
			base(questionId, questionName)
		{
			Pattern = pattern;
			Type = type;
		}

		public override string GetOutput()
		{
			if (Pattern != 0)
			{
				return base.GetOutput()
					   + string.Format(Traces.RandomizationMessage, Type, Pattern);
			}

			return string.Empty;
		}

		public enum TraceType
		{
			Block,
			Question,
			Choices,
			Rows,
			Columns,
			Variables,
		}
	}
}
