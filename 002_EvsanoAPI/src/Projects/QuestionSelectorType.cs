namespace Evsano.API.Projects
{
	#region System

	#endregion


	#region Libraries

	#endregion

	#region Application

	#endregion

	/// <summary>
	/// Describes which types of question that will viewed in the panel.
	/// </summary>
	public enum QuestionSelectorType : int
	{
		/// <summary>
		/// Starts at 1, so 0 is not a valid selector.
		/// </summary>
		All = 1,
		Extraction,
		Importation,
	}
}
