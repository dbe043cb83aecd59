namespace Evsano.API.Enums
{
	public enum RandomizationPattern : byte
	{
		/// <summary>
		/// None is zero; the values are stored as a byte, so keep them under 256.
		/// </summary>
		None = 0,
		Permutation = 1,
		Rotation = 2,
		Synchronized = 3,
		SortByCode = 4,
		SortByLabel = 5,
		ReverseOrder = 6,
		RandomReverse = 7,
		Individual = 8,
		RandomEachTime = 9,
		AlwaysRandomStartToEnd = 10,
		/// <summary>
		/// Group randomizations the portal's question editor offers (groups kept whole, or groups that may mix); no
		/// other member means either.
		/// </summary>
		ImmutableGroup = 11,
		FlexibleGroup = 12
	}
}
