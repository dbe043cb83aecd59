namespace Evsano.API.Panel
{
	#region System

	#endregion

	#region Libraries

	#endregion

	#region Application

	#endregion

	/// <summary>
	/// Panelist attribute data type.
	/// </summary>
	public enum AttributeType : byte
	{
		/// <summary>
		/// Byte-backed; Text is the default value 0.
		/// </summary>
		Text = 0x0,
		Numeric,
		Boolean,
		Date,
		Picklist,
		PII,
		Number = 6,
	}
}
