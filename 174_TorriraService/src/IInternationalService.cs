using System;
using Torrira.Resources.ResourceManager;

namespace Torrira.Service
{
	/// <summary>
	/// This service is responsible for handling anything related to internationalization in Torrira.
	/// </summary>
	public interface IInternationalService
	{
		/// <summary>
		/// Null before startup or after shutdown.
		/// </summary>
		ResourceManager RessourceManagerInstance
		{
			get;
		}
		
		/// <summary>
		/// Returns a SQL fragment, not a value; _dateTimeExpression is inserted unescaped. Values
		/// not greater than 0 become null when _noDateTimeAsNull is set, and _asFieldName, when not
		/// null, is appended as a column alias.
		/// </summary>
		string ConvertSqlUTCDateTimeToUserDateTime(
			string _dateTimeExpression, string _asFieldName, bool _noDateTimeAsNull, int _userTimeZone);
		
		string ConvertSqlUTCDateTimeToUserDateTime(string _dateTimeExpression, bool _noDateTimeAsNull, int _userTimeZone);
	
		string ConvertSqlUTCDateTimeToUserDateTimeShort(string _dateTimeExpression, bool _noDateTimeAsNull, int _userTimeZone);
		
		string ConvertSqlUTCDateTimeToUserDateTimeShort(
			string _dateTimeExpression, string _asFieldName, bool _noDateTimeAsNull, int _userTimeZone);

		/// <summary>
		/// All arguments are SQL text spliced into a call to a database function, so numbers must
		/// be passed as their SQL literal form.
		/// </summary>
		string ApplyUtcOffsetSql(string dateTimeExpression, string gmtBias, string dstBias, string stdMonth,
			string stdDay, string dstMonth, string dstDay, string dstActive, string asFieldName, bool noDateTimeAsNull);

		/// <summary>
		/// Non-positive dates pass through unchanged, and _noDateTimeAsNull has no equivalent here.
		/// </summary>
		string ConvertSqlUserDateTimeToUTCDateTime(string _dateTimeExpression, string _asFieldName, int _userTimeZone);
		string ConvertSqlUserDateTimeToUTCDateTime(string _dateTimeExpression, int _userTimeZone);

		/// <summary>
		/// Returns the GMT bias plus the DST bias when DST is active, and 0 for an unknown zone;
		/// the units follow the TimeZones table.
		/// </summary>
		double GetTimeZoneGMTBias(int _timeZone);

		/// <summary>
		/// Convert a date and time from the given user timezone to UTC.
		/// </summary>
		/// <param name="_datetime">Date and time in the user timezone</param>
		/// <param name="_userTimeZone">User timezone id</param>
		/// <returns>Returns the date and time in UTC</returns>
		DateTime UserDateTimeToUTCDateTime(DateTime _datetime, int _userTimeZone);

		/// <summary>
		/// Convert a date and time from UTC to the given user timezone.
		/// </summary>
		/// <param name="_datetime">Date and time in UTC</param>
		/// <param name="_userTimeZone">User timezone id</param>
		/// <returns>Returns the date and time in the user timezone</returns>
		DateTime UTCDateTimeToUserDateTime(DateTime _datetime, int _userTimeZone);

		/// <summary>
		/// Convert the current date and time to the given user timezone.
		/// </summary>
		/// <param name="_userTimeZone">User timezone id</param>
		/// <returns>Returns the current date and time in the user timezone</returns>
		DateTime NowToUserDateTime(int _userTimeZone);
	}
}
