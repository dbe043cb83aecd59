namespace Evsano.API.Projects
{
	#region System

	#endregion

	#region Libraries

	#endregion

	#region Application

	#endregion

	/// <summary>
	/// An enumeration of project mode.
	/// </summary>
	public enum A4SurveyLinkType
	{
		/// <summary>
		/// New is 0, so a default link is to a new survey.
		/// </summary>
		New = 0,
		Existing,
	}
}
