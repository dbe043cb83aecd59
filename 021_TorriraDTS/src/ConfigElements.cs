namespace Torrira.DTS
{
	/// <summary>
	/// This class acts only as a namespace to hold configuration-related, DTS specific enumerations and constants
	/// </summary>
	public static class ConfigElements
	{
		/// <summary>
		/// describes the possible local table fields to be searched.
		/// </summary>
		public enum SearchedFields
		{
			/// <summary>
			/// the name field
			/// </summary>
			Name = 1,
			/// <summary>
			/// the displayname field
			/// </summary>
			DisplayName
		}

		/// <summary>
		/// describes the possible ways in which an open-end of a question may be imported
		/// </summary>
		public enum OpenEndDisposition
		{
			/// <summary>
			/// to place it on a separate line from the one containg the respondent data
			/// </summary>
			OnSeparateLine,
			/// <summary>
			/// to place it on the same line
			/// </summary>
			InTheRecord,
		}
	}
}
