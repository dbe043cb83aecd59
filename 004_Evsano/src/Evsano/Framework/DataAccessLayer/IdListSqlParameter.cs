/*
 * Builds a table-valued dbo.IdList SqlParameter with one Int column, Id. A null or empty list sets
 * a null value instead of rows.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Microsoft.SqlServer.Server;

namespace Evsano.Framework.DataAccessLayer
{
	public class IdListSqlParameter
	{
		public const string TypeName = "dbo.IdList";

		public static SqlParameter Create(string parameterName, IEnumerable<int> ids)
		{
			return new SqlParameter(parameterName, GetValue(ids))
			{
				SqlDbType = SqlDbType.Structured,
				TypeName = TypeName
			};
		}

		private static IEnumerable<SqlDataRecord> GetValue(IEnumerable<int> ids)
		{
			return ids != null && ids.Any() ? GetSqlDataRecords(ids) : null;
		}

		private static IEnumerable<SqlDataRecord> GetSqlDataRecords(IEnumerable<int> ids)
		{
			var idListColumn = new SqlMetaData("Id", SqlDbType.Int);
			var record = new SqlDataRecord(idListColumn);

			// One record is reused and overwritten for each id, so each row must be read before
			// the next one is yielded.
			foreach (int val in ids)
			{
				record.SetInt32(0, val);
				yield return record;
			}
		}
	}
}
