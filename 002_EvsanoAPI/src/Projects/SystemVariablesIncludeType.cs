namespace Evsano.API.Projects
{
	#region using
	#endregion

	/// <summary>
	/// How the system variables must be included.
	/// </summary>
	public enum SystemVariablesIncludeType
	{
		/// <summary>
		/// Yes is 0, the default.
		/// </summary>
		Yes = 0,
		No,
		Only
	}
}
