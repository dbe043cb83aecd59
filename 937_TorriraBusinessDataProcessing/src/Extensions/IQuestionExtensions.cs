/*
 * When the question's block loops with MaxLoopSize above 1, the result is the block name plus
 * suffix, e.g. "B1_R3"; otherwise it is the question name.
 */
using Evsano.API.Entities;

namespace Torrira.Business.DataProcessing.Extensions
{
	public static class IQuestionExtensions
	{
		public static string GetExportQuestionName(this IQuestion question, int matrix)
		{
			if (question.Block.EnableLooping && question.Block.MaxLoopSize > 1) return $"{question.Block.Name}_R{matrix}";

			return question.Name;
		}
	}
}
