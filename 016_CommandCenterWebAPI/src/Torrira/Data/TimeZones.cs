using System;
using System.Data;
using System.Linq;
using Torrira.Common.DataAccessLayer;

namespace Torrira.Data
{
    /// <summary>
    /// The time zones (the Command Center numbers, labelled by the time zone each names) and the
    /// area codes that give a phone number's time zone: one row an area code and exchange in the
    /// AreaCodeTZ table of the system database (id, Code, Exchange, TimeZone), which the respondent
    /// import reads.
    /// </summary>
    public static class TimeZones
    {
        /// <summary>The time zones (columns id and label): all of them for 0, else that one.</summary>
        public static DataSet GetTimeZonesIdAndLabel(int timeZoneId, string language)
        {
            var table = new DataTable("TimeZones");
            table.Columns.Add("id", typeof(int));
            table.Columns.Add("label", typeof(string));
            foreach (var timeZone in TimeZoneInfoHelper.TimeZoneMapping.Where(z => timeZoneId == 0 || z.Key == timeZoneId).OrderBy(z => z.Key))
            {
                table.Rows.Add(timeZone.Key, timeZone.Value);
            }
            var ds = new DataSet();
            ds.Tables.Add(table);
            return ds;
        }

        /// <summary>The area codes (columns id, Code, Exchange, TimeZone and the time zone's label).</summary>
        public static DataSet GetTimeZonesAreaCode(string language)
        {
            return WithLabels(BaseBusinessClass.CreateSystemDbClient().ExecuteQuery(
                "SELECT [id], [Code], [Exchange], [TimeZone] FROM [AreaCodeTZ] ORDER BY [Code], [Exchange]"));
        }

        public static DataSet GetTimeZonesAreaCodeById(int areaCodeId, string language)
        {
            return WithLabels(BaseBusinessClass.CreateSystemDbClient().ExecuteQuery(
                "SELECT [id], [Code], [Exchange], [TimeZone] FROM [AreaCodeTZ] WHERE [id] = @id",
                new[] { new VxDbParameter(VxDbType.Sql, "@id", (object)areaCodeId) }));
        }

        public static void AddTimeZonesAreaCode(string code, string exchange, int timeZoneId, string language)
        {
            BaseBusinessClass.CreateSystemDbClient().ExecuteNonQuery(
                "INSERT INTO [AreaCodeTZ] ([Code], [Exchange], [TimeZone]) VALUES (@code, @exchange, @timeZone)",
                new[]
                {
                    new VxDbParameter(VxDbType.Sql, "@code", (object)code ?? string.Empty),
                    new VxDbParameter(VxDbType.Sql, "@exchange", (object)exchange ?? string.Empty),
                    new VxDbParameter(VxDbType.Sql, "@timeZone", (object)timeZoneId)
                });
        }

        public static void UpdateTimeZonesAreaCode(int areaCodeId, string code, string exchange, int timeZoneId, string language)
        {
            BaseBusinessClass.CreateSystemDbClient().ExecuteNonQuery(
                "UPDATE [AreaCodeTZ] SET [Code] = @code, [Exchange] = @exchange, [TimeZone] = @timeZone WHERE [id] = @id",
                new[]
                {
                    new VxDbParameter(VxDbType.Sql, "@id", (object)areaCodeId),
                    new VxDbParameter(VxDbType.Sql, "@code", (object)code ?? string.Empty),
                    new VxDbParameter(VxDbType.Sql, "@exchange", (object)exchange ?? string.Empty),
                    new VxDbParameter(VxDbType.Sql, "@timeZone", (object)timeZoneId)
                });
        }

        public static void DeleteTimeZonesAreaCode(int areaCodeId)
        {
            BaseBusinessClass.CreateSystemDbClient().ExecuteNonQuery(
                "DELETE FROM [AreaCodeTZ] WHERE [id] = @id",
                new[] { new VxDbParameter(VxDbType.Sql, "@id", (object)areaCodeId) });
        }

        /// <summary>Adds each area code's time zone label (empty for a number no time zone has).</summary>
        private static DataSet WithLabels(DataSet ds)
        {
            if (ds != null && ds.Tables.Count > 0)
            {
                DataTable table = ds.Tables[0];
                table.Columns.Add("label", typeof(string));
                var labels = GetTimeZonesIdAndLabel(0, null).Tables[0].AsEnumerable().ToDictionary(r => r.Field<int>("id"), r => r.Field<string>("label"));
                foreach (DataRow row in table.Rows)
                {
                    string label;
                    row["label"] = row["TimeZone"] != DBNull.Value && labels.TryGetValue(Convert.ToInt32(row["TimeZone"]), out label) ? label : string.Empty;
                }
            }
            return ds;
        }
    }
}
