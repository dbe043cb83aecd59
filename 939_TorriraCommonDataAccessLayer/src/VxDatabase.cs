namespace Torrira.Common.DataAccessLayer
{
	/// <summary>
	/// Database Types enumeration
	/// Used internally by all components; used by Torrira Unity types to associate
	/// connections with relevant ADO.NET component types
	/// </summary>
	public enum VxDbType
	{
		Undefined = 0,
		None = Undefined,
		Sql = 1,
		Oracle = 2,
		Access = 3
	}

	// Event Delegates
	//-------------------------------------------
	public delegate void VxInfoMessageEventHandler(
		object sender, 
		VxInfoMessageEventArgs e);
	public delegate void VxRowUpdatedEventHandler(
		object sender, 
		System.Data.Common.RowUpdatedEventArgs e);
	public delegate void VxRowUpdatingEventHandler(
		object sender, 
		System.Data.Common.RowUpdatingEventArgs e);
}
