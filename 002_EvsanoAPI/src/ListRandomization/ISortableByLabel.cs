#region using

namespace Evsano.API.ListRandomization
{
	#region System

	#endregion

	#region Libraries

	#endregion

	#region Application

	#endregion

	#endregion

	/// <summary>
	/// An interface for sorting a list by label.
	/// </summary>
	public interface ISortableByLabel
	{
		/// <summary>
		/// Items expose a label so that lists can be ordered by it instead of by position.
		/// </summary>
		string Label { get; }
	}
}
