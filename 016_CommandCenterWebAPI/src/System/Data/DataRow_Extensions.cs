namespace System.Data
{
    /// <summary>
    /// Reads a column of a data row with a NULL check, as SqlDataReader_Extensions.SafeRead reads
    /// a reader's: a NULL, a missing column or a value of another type gives default(T).
    /// </summary>
    public static class DataRow_Extensions
    {
        public static T SafeRead<T>(this DataRow row, string column)
        {
            if (!row.Table.Columns.Contains(column))
            {
                return default(T);
            }
            var val = row[column];
            if (val is DBNull || !(val is T))
            {
                return default(T);
            }
            return (T)val;
        }
    }
}
