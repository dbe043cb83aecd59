namespace Torrira.DTS
{
	/// <summary>
	/// Structure to hold the data returned from the ConfigurationXML.GetRelevantTables method
	/// </summary>
	public struct AccessData
	{
		/// <summary>
		/// The table that will be checked for in the db first, and will have the OpenEnd field if there is one.
		/// </summary>
		public string FirstTableName;
		
		/// <summary>
		/// A string representing the names of the tables that fall under the relevant access data field.
		/// </summary>
		public string TableStringList;
	}
}
