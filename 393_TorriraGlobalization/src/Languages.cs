/*
 * Reads the code and the French, English and native names of each language flagged active in
 * VFW_Languages, using the connection string given to the constructor.
 */
using System.Data;
using System.Data.SqlClient;

namespace Torrira.Globalization
{
	public class Languages
	{
		readonly string connectionString;

		public Languages(string _connectionString)
		{
			connectionString = _connectionString;
		}

		public DataTable ActiveLanguages()
		{	
			string sqlStr =
				"SELECT LanguageCode, LanguageNameFr, LanguageNameEn, " +
                    "LanguageNameNative FROM VFW_Languages WHERE IsActive = 1 ";
			SqlConnection thisConnection = new SqlConnection(connectionString);
			SqlCommand thisCommand = new SqlCommand(sqlStr, thisConnection);
			DataTable dt = new DataTable();
			SqlDataAdapter FillCmd = new SqlDataAdapter(thisCommand);
		    // Fill opens the closed connection itself and closes it again when done.
		    FillCmd.Fill(dt);
			return dt;
		}
	}
}
