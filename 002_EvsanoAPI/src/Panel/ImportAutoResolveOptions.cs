namespace Evsano.API.Panel
{
	#region System

	using System;

	#endregion

	#region Libraries

	#endregion

	#region Application

	#endregion

	/// <summary>
	/// Possible options for solving errors upon panelist importation.
	/// </summary>
	[Flags]
	public enum ImportAutoResolveOptions
	{
		/// <summary>
		/// Flags enum; Never (0) means no auto-resolve bit is set.
		/// </summary>
		Never = 0x0,
		/// <summary>
		/// Only records with identical first name, last name and e-mail qualify.
		/// </summary>
		WhenFirstLastNameAndEmailIdentical = 0x1,
	}
}
