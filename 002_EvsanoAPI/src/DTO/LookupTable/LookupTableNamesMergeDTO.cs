using System;

namespace Evsano.API.DTO.LookupTable
{
	/// <summary>
	/// DTO Class used to send the merging data to C# Code.
	/// </summary>
	[Serializable]
	public class LookupTableNamesMergeDTO
	{
		public int TableId { get; set; }
		/// <summary>
		/// Ids to merge into the table; null means none.
		/// </summary>
		public int[] MergeIds { get; set; }
		public string Fields { get; set; }
		public int InternalId { get; set; }
	}
}
