/*
 * Looping blocks with MaxLoopSize above 1 get a suffix, e.g. block "B1" with matrix 2 gives
 * "B1_R2".
 */
using Evsano.API.Entities;

namespace Torrira.Business.DataProcessing.Extensions
{
	public static class IBlockExtensions
	{
		public static string GetExportBlockName(this IBlock block, int matrix)
		{
			if (block.EnableLooping && block.MaxLoopSize > 1) return $"{block.Name}_R{matrix}";

			return block.Name;
		}
	}
}
