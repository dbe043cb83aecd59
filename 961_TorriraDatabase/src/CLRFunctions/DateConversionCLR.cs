using Microsoft.SqlServer.Server;
using System.Data.SqlTypes;

namespace Torrira.Database.CLRFunctions {
    /// <summary>
    /// Represents a CLR Functions to support time conversion
    /// </summary>
    public class DateConversionCLR {
        /// <summary>
        /// Represents a conversion data structure
        /// </summary>
        static readonly DateConversion _conversion = new DateConversion();
        /// <summary>
        /// represents a time conversion method signature.
        /// </summary>
        /// <param name="_utcDateTime">time in UTC</param>
        /// <param name="_timeZone">time zone id</param>
        /// <returns>time in given time zone</returns>
        [SqlFunction(Name = "VX_fn_FromUTC", DataAccess = DataAccessKind.Read, SystemDataAccess = SystemDataAccessKind.Read)]
        public static SqlDateTime FromUTC(SqlDateTime _utcDateTime, int _timeZone) {
            // SQL NULL maps to SQL NULL; the SqlDateTime constructor throws for results outside
            // its range, such as years before 1753.
            if (_utcDateTime.IsNull) { return SqlDateTime.Null; }
            return new SqlDateTime(_conversion.FromUTC(_utcDateTime.Value, _timeZone));
        }
        /// <summary>
        ///  represents a time conversion method signature.
        /// </summary>
        /// <param name="_localDateTime">time in given time zone</param>
        /// <param name="_timeZone">time zone id</param>
        /// <returns>time in UTC</returns>
        [SqlFunction(Name = "VX_fn_ToUTC", DataAccess = DataAccessKind.Read, SystemDataAccess = SystemDataAccessKind.Read)]
        public static SqlDateTime ToUTC(SqlDateTime _localDateTime, int _timeZone) {
            if (_localDateTime.IsNull) { return SqlDateTime.Null; }
            return new SqlDateTime(_conversion.ToUTC(_localDateTime.Value, _timeZone));
        }
    }
}
