namespace Evsano.API.SAT
{
	#region System

	#endregion

	#region Libraries

	#endregion

	#region Application

	#endregion

	/// <summary>
	/// Denotes the level at which items like variables can take place.
	/// </summary>
	public enum DeleteItemLevel : byte
	{
		/// <summary>
		/// Explicit byte values from Block 0 to Action 3.
		/// </summary>
		Block = 0,
		Question = 1,
		Variable = 2,
		Action = 3,
		One = 4,
		Path = 5,
		Project = 6
	}
}
