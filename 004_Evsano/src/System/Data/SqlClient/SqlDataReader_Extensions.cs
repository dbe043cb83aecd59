namespace System.Data.SqlClient
{
    public static class SqlDataReader_Extensions
    {
        /// <summary>
        /// Casts an object from SqlDataReader, performing a NULL check.  If the object
        /// is null, a default instance of the type is returned.
        /// To use:  myObj = myReader.SafeRead&lt;objType>(index)
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="reader"></param>
        /// <param name="i"></param>
        /// <returns>myObj</returns>
        public static T SafeRead<T>(this SqlDataReader reader, Int32 i)
        {
            var val = reader.GetValue(i);
            // A value of a different CLR type, such as an int column read as long, also gives
            // default(T) rather than throwing, so a type mismatch looks the same as a NULL value.
            if (val is DBNull || !(val is T))
            {
                return default(T);
            }
            else
            {
                return (T)val;
            }
        }

        /// <summary>
        /// Attempts to get the ordinal of a column - if the column does not
        /// exist then null is returned rather than the exception being thrown.
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static int? SafeGetOrdinal(this SqlDataReader reader, string name)
        {
            // HasColumn scans every field each time, so in loops the ordinal should be found once
            // and kept.
            return reader.HasColumn(name) ? new int?(reader.GetOrdinal(name)) : null;
        }

        /// <summary>
        /// Determines whether the specified column exists.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="name">The name of the column to check.</param>
        /// <returns>
        ///   <c>true</c> if the specified name has column; otherwise, <c>false</c>.
        /// </returns>
        public static bool HasColumn(this SqlDataReader reader, string name)
        {
            for (int i = 0; i < reader.FieldCount; i++)
            {
                // Column matching ignores case using the current culture, which can differ from
                // how GetOrdinal matches names.
                if (reader.GetName(i).Equals(name, StringComparison.CurrentCultureIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
