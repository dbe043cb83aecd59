/*
 * Builds a table-valued dbo.PanelistIdList SqlParameter holding one PanelistId Int row per id.
 * With a null or empty sequence the value is null. Rows are produced lazily from a single
 * SqlDataRecord whose value is overwritten per id, so a consumer must read each row before moving
 * on.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Microsoft.SqlServer.Server;

namespace Evsano.Framework.DataAccessLayer
{
	public class PanelistIdListSqlParameter
	{
		public const string TypeName = "dbo.PanelistIdList";

		public static SqlParameter Create(string parameterName, IEnumerable<int> panelistIds)
		{
			return new SqlParameter(parameterName, GetValue(panelistIds))
			{
				SqlDbType = SqlDbType.Structured,
				TypeName = TypeName
			};
		}

		private static IEnumerable<SqlDataRecord> GetValue(IEnumerable<int> panelistIds)
		{
			return panelistIds != null && panelistIds.Any() ? GetSqlDataRecords(panelistIds) : null;
		}

		private static IEnumerable<SqlDataRecord> GetSqlDataRecords(IEnumerable<int> panelistIds)
		{
			var panelistsColumn = new SqlMetaData("PanelistId", SqlDbType.Int);
			var record = new SqlDataRecord(panelistsColumn);

			foreach (int val in panelistIds)
			{
				record.SetInt32(0, val);
				yield return record;
			}
		}
	}
}
