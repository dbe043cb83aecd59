using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace Torrira.Database {
    /// <summary>
    /// Represents a date conversion util, used to convert between dates & times with in VDM. It interacts with database to load time zone information.
    /// </summary>
    public class DateConversion {
        /// <summary>
        /// Represents a sql connection used to interact with database.
        /// </summary>
        private SqlConnection sqlConnection;
        /// <summary>
        /// Represents time zone information, Key is time zone Id, value is time zone information
        /// </summary>
        private Dictionary<int, TimeZoneInfo> timeZones = new Dictionary<int, TimeZoneInfo>();
        /// <summary>
        /// Represents last update time zone information happened.
        /// </summary>
        private DateTime lastTimeZonesUpdate;

        /// <summary>
        /// Initializes a date conversion util instance.
        /// </summary>
        public DateConversion() {
            // The context connection is only usable when this code runs inside SQL Server as a CLR
            // routine; outside that host opening it fails.
            this.sqlConnection = new SqlConnection("Context Connection=true");
            this.LoadTimeZoneInfo();
        }
        /// <summary>
        ///  Initializes a date conversion util instance with the given sql connection.
        /// </summary>
        /// <param name="_sqlConnection"></param>
        public DateConversion(SqlConnection _sqlConnection) {
            // The caller keeps ownership of the connection, but PopulateCache opens and closes it,
            // so it must be passed in closed.
            this.sqlConnection = _sqlConnection;
            this.LoadTimeZoneInfo();
        }

        /// <summary>
        /// Gets corresponding time zone info for given id.
        /// </summary>
        /// <param name="_timeZone">time zone id</param>
        /// <returns>time zone info</returns>
        public TimeZoneInfo GetTimeZoneInfo(int _timeZone) {
            // Returns null for an unknown id, while FromUTC and ToUTC instead return the input
            // unchanged.
            if (this.timeZones.ContainsKey(_timeZone)) {
                return this.timeZones[_timeZone];
            }
            return null;
        }
        /// <summary>
        /// Converts given time from UTC
        /// </summary>
        /// <param name="_utcDateTime">UTC date and time</param>
        /// <param name="_timeZone">time zone id</param>
        /// <returns>time in given time zone.</returns>
        public DateTime FromUTC(DateTime _utcDateTime, int _timeZone) {
            // An unknown time zone id is not an error: the value passes through unconverted.
            if (!this.timeZones.ContainsKey(_timeZone))
                return _utcDateTime;
            if (this.IsDateTimeConvertible(_utcDateTime))
                return this.timeZones[_timeZone].FromUTC(_utcDateTime);
            else {
                return _utcDateTime;
            }
        }

        /// <summary>
        /// Converts given time to UTC
        /// </summary>
        /// <param name="_localDateTime"> local date and time</param>
        /// <param name="_timeZone">time zone id</param>
        /// <returns>time in UTC</returns>
        public DateTime ToUTC(DateTime _localDateTime, int _timeZone) {
            if (!this.timeZones.ContainsKey(_timeZone))
                return _localDateTime;
            if (this.IsDateTimeConvertible(_localDateTime))
                return this.timeZones[_timeZone].ToUTC(_localDateTime);
            else {
                return _localDateTime;
            }
        }
        /// <summary>
        /// Check whether there is a valid date to convert
        /// </summary>
        /// <param name="_date">date</param>
        /// <returns>true if valid</returns>
        private bool IsDateTimeConvertible(DateTime _date) {
            // Strictly later than 1900-01-01 00:00, so that exact value and anything earlier is
            // treated as an empty date and never shifted.
            return _date > new DateTime(1900, 1, 1, 0, 0, 0, 0);
        }
        /// <summary>
        /// Method to load time zone into memory. If it was already loaded, it doesn't reload it.
        /// </summary>
        private void LoadTimeZoneInfo() {
            // The cache is filled once per instance; a table with no rows leaves it empty, so a
            // later call would query again.
            if (this.timeZones.Count == 0) {
                this.PopulateCache();
            }
        }
        /// <summary>
        /// Method to populate cache with time zone information
        /// </summary>
        private void PopulateCache() {
            // Each row's id becomes a dictionary key; a duplicate id makes Add throw and aborts
            // the load.
            SqlCommand objCommand = new SqlCommand("SELECT id ,gmtbias, dstbias, standardmonth, standardday , dstmonth, dstday, dstactive FROM TimeZones ", this.sqlConnection);
            try {
                this.sqlConnection.Open();
                SqlDataReader objReader = objCommand.ExecuteReader();
                // With no rows the reader is not closed here; closing the connection in finally
                // ends it.
                if (objReader != null && objReader.HasRows) {
                    while (objReader.Read()) {
                        int intID = (int)objReader["id"];
                        // Null columns become 0 or false. A month of 0 later makes GetSundayDate
                        // throw when DST is used, because DateTime rejects month 0.
                        int dstDay = objReader["dstday"] == DBNull.Value ? 0 : (int)objReader["dstday"];
                        int dstMonth = objReader["dstmonth"] == DBNull.Value ? 0 : (int)objReader["dstmonth"];
                        int stdDay = objReader["standardday"] == DBNull.Value ? 0 : (int)objReader["standardday"];
                        int stdMonth = objReader["standardmonth"] == DBNull.Value ? 0 : (int)objReader["standardmonth"];
                        // The casts require float columns for the biases, int for months and days,
                        // and bit for dstactive; any other SQL type throws InvalidCastException.
                        double gmtBias = objReader["gmtbias"] == DBNull.Value ? 0 : (double)objReader["gmtbias"];
                        double dstBias = objReader["dstbias"] == DBNull.Value ? 0 : (double)objReader["dstbias"];
                        bool dstActive = objReader["dstactive"] == DBNull.Value ? false : (bool)objReader["dstactive"];

                        this.timeZones.Add(intID, new TimeZoneInfo(dstDay, dstMonth, stdDay, stdMonth, gmtBias, dstBias, dstActive));
                    }
                    objReader.Close();
                }
                // Recorded only after a successful read; nothing in this class reads it back.
                this.lastTimeZonesUpdate = DateTime.Now;
            } finally {
                // Closes even when the query or a cast throws, so the connection is never left
                // open by a failed load.
                if (this.sqlConnection.State != System.Data.ConnectionState.Closed) {
                    this.sqlConnection.Close();
                }
            }
        }
    }
}
