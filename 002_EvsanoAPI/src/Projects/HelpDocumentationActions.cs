namespace Evsano.API.Projects
{
	#region System

	#endregion


	#region Libraries

	#endregion

	#region Application

	#endregion

	/// <summary>
	/// Indicates the place where the ViewController was called.
	/// </summary>
	public enum HelpDocumentationActions : int
	{
		/// <summary>
		/// UserPermission is 0 and GroupPermission is 1.
		/// </summary>
		UserPermission,
		GroupPermission
	}
}
