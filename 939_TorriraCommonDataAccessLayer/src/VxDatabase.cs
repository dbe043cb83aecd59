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
		Sql = 1,
		Oracle = 2,
		Access = 3,
		// Callers that name a column type here (Int, VarChar...) send the parameter to SQL Server,
		// whose SqlParameter takes the column type from the value.
		Int = Sql,
		Int32 = Sql,
		BigInt = Sql,
		String = Sql,
		Text = Sql,
		VarChar = Sql,
		NVARCHAR = Sql,
		VxStringType = Sql,
		StoredProcedure = Sql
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
