using System;
using System.Data;
using System.Linq;
using Torrira.Common.DataAccessLayer;

namespace Torrira.Data
{
    /// <summary>
    /// A project's call-back shifts: one row a shift (ShiShift, its number; ShiWeekDay; ShiStartTime and
    /// ShiEndTime) in the CallBackShift table of the system database (see CallBackShift.sql beside this
    /// file). The times are kept in UTC and read and written in the user's time zone.
    /// </summary>
    public class CallBackShift
    {
        /// <summary>
        /// Fills the set's table of that name with the project's shifts (and a ROWINDEX, 1 for the first
        /// shift), their times in the given time zone; the rows are unchanged.
        /// </summary>
        public void Fill(uint projectId, DataSet ds, string tableName, int currentTZ)
        {
            DataSet shifts = BaseBusinessClass.CreateSystemDbClient().ExecuteQuery(
                "SELECT CAST(ROW_NUMBER() OVER (ORDER BY [ShiShift]) AS int) AS [ROWINDEX], [ShiShift], [ShiWeekDay], " +
                "dbo.VX_fn_FromUTC([ShiStartTime], @timeZone) AS [ShiStartTime], dbo.VX_fn_FromUTC([ShiEndTime], @timeZone) AS [ShiEndTime], " +
                "[ProjectId], [ModifiedBy], [Modified] FROM [CallBackShift] WHERE [ProjectId] = @projectId ORDER BY [ShiShift]",
                new[]
                {
                    new VxDbParameter(VxDbType.Sql, "@projectId", (object)(int)projectId),
                    new VxDbParameter(VxDbType.Sql, "@timeZone", (object)currentTZ)
                });
            DataTable table = shifts.Tables[0];
            shifts.Tables.Remove(table);
            table.TableName = tableName;
            if (ds.Tables.Contains(tableName))
            {
                ds.Tables.Remove(tableName);
            }
            ds.Tables.Add(table);
            table.AcceptChanges();
        }

        /// <summary>
        /// Writes the changes of the set's table of that name: deleted shifts are removed, added ones
        /// inserted and modified ones updated (by shift number), their times given in the time zone.
        /// </summary>
        public void Update(uint projectId, int userId, DataSet ds, string tableName, int currentTZ)
        {
            DataTable table = ds.Tables[tableName];
            VxDbClient client = BaseBusinessClass.CreateSystemDbClient();
            foreach (DataRow row in table.Rows.Cast<DataRow>().Where(r => r.RowState == DataRowState.Deleted).ToList())
            {
                client.ExecuteNonQuery("DELETE FROM [CallBackShift] WHERE [ProjectId] = @projectId AND [ShiShift] = @shift", new[]
                {
                    new VxDbParameter(VxDbType.Sql, "@projectId", (object)(int)projectId),
                    new VxDbParameter(VxDbType.Sql, "@shift", row["ShiShift", DataRowVersion.Original])
                });
            }
            foreach (DataRow row in table.Rows.Cast<DataRow>().Where(r => r.RowState == DataRowState.Added || r.RowState == DataRowState.Modified).ToList())
            {
                string sql = row.RowState == DataRowState.Added
                    ? "INSERT INTO [CallBackShift] ([ProjectId], [ShiShift], [ShiWeekDay], [ShiStartTime], [ShiEndTime], [ModifiedBy], [Modified]) " +
                      "VALUES (@projectId, @shift, @weekDay, dbo.VX_fn_ToUTC(@start, @timeZone), dbo.VX_fn_ToUTC(@end, @timeZone), @userId, @modified)"
                    : "UPDATE [CallBackShift] SET [ShiShift] = @shift, [ShiWeekDay] = @weekDay, [ShiStartTime] = dbo.VX_fn_ToUTC(@start, @timeZone), " +
                      "[ShiEndTime] = dbo.VX_fn_ToUTC(@end, @timeZone), [ModifiedBy] = @userId, [Modified] = @modified " +
                      "WHERE [ProjectId] = @projectId AND [ShiShift] = @originalShift";
                client.ExecuteNonQuery(sql, new[]
                {
                    new VxDbParameter(VxDbType.Sql, "@projectId", (object)(int)projectId),
                    new VxDbParameter(VxDbType.Sql, "@shift", row["ShiShift"]),
                    new VxDbParameter(VxDbType.Sql, "@originalShift", row.RowState == DataRowState.Modified ? row["ShiShift", DataRowVersion.Original] : row["ShiShift"]),
                    new VxDbParameter(VxDbType.Sql, "@weekDay", row["ShiWeekDay"]),
                    new VxDbParameter(VxDbType.Sql, "@start", row["ShiStartTime"]),
                    new VxDbParameter(VxDbType.Sql, "@end", row["ShiEndTime"]),
                    new VxDbParameter(VxDbType.Sql, "@timeZone", (object)currentTZ),
                    new VxDbParameter(VxDbType.Sql, "@userId", (object)userId),
                    new VxDbParameter(VxDbType.Sql, "@modified", (object)DateTime.UtcNow)
                });
            }
            table.AcceptChanges();
        }
    }
}
