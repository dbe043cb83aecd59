namespace Evsano.API.Projects
{
	#region using

	using System;

	#endregion

	/// <summary>
	/// Describes which buttons will be viewed in the panel.
	/// </summary>
	[Flags]
	public enum FolderActionButtonsType
	{
		/// <summary>
		/// Flags: buttons combine, e.g. Delete | StartStop = 0x6.
		/// </summary>
		None = 0x00,
		Properties = 0x01,
		Delete = 0x02,
		StartStop = 0x04,
		Permissions = 0x8
	}
}
