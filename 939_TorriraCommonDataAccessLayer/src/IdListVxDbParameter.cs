/*
 * Sends a sequence of integers as a SQL Server table-valued parameter of type dbo.IdList, with one
 * Int column named Id. Create builds the parameter, and GetValue sends null for a null or empty
 * sequence; otherwise it sends records that are produced lazily.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;

using Microsoft.SqlServer.Server;

namespace Torrira.Common.DataAccessLayer
{
    public class IdListVxDbParameter
    {
        public const string TypeName = "dbo.IdList";

        public static VxDbParameter Create(string parameterName, IEnumerable<int> ids)
        {
            return new VxDbParameter(parameterName, GetValue(ids), SqlDbType.Structured, TypeName);
            
        }

        private static IEnumerable<SqlDataRecord> GetValue(IEnumerable<int> ids)
        {
            if (ids != null && ids.Any())
            {
                return GetSqlDataRecords(ids);
            }

            return null;
        }

        private static IEnumerable<SqlDataRecord> GetSqlDataRecords(IEnumerable<int> ids)
        {
            SqlMetaData id = new SqlMetaData("Id", SqlDbType.Int);
            // A single record object is reused, and each yield overwrites column 0, so the
            // consumer must read each row before it advances.
            SqlDataRecord record = new SqlDataRecord(id);
            foreach (int item in ids)
            {
                record.SetInt32(0, item);
                yield return record;
            }
        }

    }
}
