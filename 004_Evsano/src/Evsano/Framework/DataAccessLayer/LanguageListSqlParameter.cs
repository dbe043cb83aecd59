/*
 * Builds a table-valued dbo.LanguageList SqlParameter with one NVarChar(10) column, Language,
 * holding one row per string. A null or empty list yields a null value. The list is enumerated
 * once by Any() and again when the rows are streamed.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Microsoft.SqlServer.Server;

namespace Evsano.Framework.DataAccessLayer
{
	public class LanguageListSqlParameter
	{
		public const string TypeName = "dbo.LanguageList";

		public static SqlParameter Create(string parameterName, IEnumerable<string> languages)
		{
			return new SqlParameter(parameterName, GetValue(languages))
			{
				SqlDbType = SqlDbType.Structured,
				TypeName = TypeName
			};
		}

		private static IEnumerable<SqlDataRecord> GetValue(IEnumerable<string> languages)
		{
			return languages != null && languages.Any() ? GetSqlDataRecords(languages) : null;
		}

		private static IEnumerable<SqlDataRecord> GetSqlDataRecords(IEnumerable<string> languages)
		{
			var languageColumn = new SqlMetaData("Language", SqlDbType.NVarChar, 10);
			var record = new SqlDataRecord(languageColumn);

			foreach (string val in languages)
			{
				// The same record is overwritten for each string.
				record.SetString(0, val);
				yield return record;
			}
		}
	}
}
