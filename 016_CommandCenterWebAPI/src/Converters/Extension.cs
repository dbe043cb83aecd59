/*
 * Reports whether a nullable int array contains the given kind, returning false for a null array.
 */
namespace CommandCenter.WebAPI.Converters
{
	internal static class Extension
	{
		public static bool HasKind(this int[] kinds, uint kind)
		{
			if (kinds != null)
			{
				foreach (var k in kinds)
				{
					if (k == (int)kind)
						return true;
				}
			}
			return false;
		}
	}
}
