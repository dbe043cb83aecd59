/*
 * Builds a structured SqlParameter with no TypeName and one BigInt ID row per int, each value
 * widened to long. Each row gets its own SqlDataRecord, and an empty sequence yields no rows.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Microsoft.SqlServer.Server;

namespace Evsano.Framework.DataAccessLayer
{
	public class TableValuedParameter
	{
		public static SqlParameter Create(string parameterName, IEnumerable<int> ids)
		{
			return new SqlParameter(parameterName, GetSqlDataRecords(ids))
			{
				SqlDbType = SqlDbType.Structured
			};
		}

		private static IEnumerable<SqlDataRecord> GetSqlDataRecords(IEnumerable<int> ids)
		{
			var metaData = new[] { new SqlMetaData("ID", SqlDbType.BigInt) };
			foreach (int id in ids)
			{
			    var record = new SqlDataRecord(metaData);
				record.SetInt64(0, id);
				yield return record;
			}
		}
	}
}
