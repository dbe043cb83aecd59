/*
 * Supplies a resource manager and user-time-zone date handling backed by the system directory
 * server's primary SQL server. Startup must run first: it gets the directory server client, builds
 * the ResourceManager from the primary server, and creates a DateConversion over a connection to
 * that server's system database. The DateTime conversions and GetTimeZoneGMTBias all delegate to
 * that DateConversion, so calling them before Startup dereferences a null field. The SQL methods
 * use no instance state; they only build T-SQL text that wraps a caller-supplied expression in
 * database functions behind a CASE test on the expression being greater than zero.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Torrira.Database;
using Torrira.Common.Logging;
using Torrira.Common.Sql;
using DirectoryServer;
using Torrira.Resources.ResourceManager;


namespace Torrira.Service
{
	/// <summary>
	/// Default international service. Provides the resource manager and the date and time conversions
	/// based on the primary Sql server of the system directory server.
	/// </summary>
	public class DefaultInternationalService : BasicService, IInternationalService
	{
		
		#region constants

		protected const string QUERY_TIME_ZONES = "select id,gmtbias,dstbias,dstactive from TimeZones order by id";

		#endregion

		#region fields

		protected ResourceManager _resManager = null;
		protected System.Data.DataTable _timeZones = null;
		protected DateTime _lastTimeZonesUpdate = DateTime.Now;
		
		private DateConversion dateConversion = null;
		
		#endregion

		#region public methods

		/// <summary>
		/// Virtual because only the ResourceManager start up differs from implementations
		/// </summary>
		/// <param name="name"></param>
		/// <param name="configuration"></param>
		public override void Startup(string name, IConfiguration configuration)
		{
			base.Startup(name, configuration);

			/*
			 * Grab the system directory server, throw exception if we fail
			 */
			DirectoryServerClient client = null;
			try
			{
				client = DirectoryServerService.Instance.GetSystemDirectoryServer(uint.MaxValue);
			}
			catch (Exception e)
			{
				// Any failure is rethrown with a fixed message, and the original exception is kept
				// as InnerException.
				throw new Exception("Could not connect to Torrira Directory Server.", e);
			}

			ISqlServer server = client.GetPrimarySqlServer().SqlServer;
			if(server == null) VxLogger.Instance.LogMessage("DefaultInternationalService : No Primary Sql Server available.");
			
			_resManager = new ResourceManager(new object[] { server });
			
			// The connection string comes from the server for its system database; DateConversion
			// is given this connection and does the actual time zone lookups and conversions.
			SqlConnection sqlC = new SqlConnection();
			sqlC.ConnectionString = server.GetConnectionString(server.SystemDatabase(), true);
			dateConversion = new DateConversion(sqlC);
		}

		public override void Shutdown()
		{
			base.Shutdown();

			// Only the resource manager is released; dateConversion keeps its connection object
			// after Shutdown.
			_resManager = null;
		}

		#endregion
		#region public properties

		public ResourceManager RessourceManagerInstance
		{
			get { return _resManager; }
		}

		#endregion

		#region public methods for date and time manipulation

		public DateTime UserDateTimeToUTCDateTime(DateTime _datetime, int _userTimeZone)
		{
			return dateConversion.ToUTC(_datetime, _userTimeZone);
		}

		public DateTime UTCDateTimeToUserDateTime(DateTime _datetime, int _userTimeZone)
		{
			return dateConversion.FromUTC(_datetime, _userTimeZone);
		}

		public DateTime NowToUserDateTime(int _userTimeZone)
		{
			// The local clock is converted to UTC first because FromUTC expects a UTC input.
			return dateConversion.FromUTC(DateTime.Now.ToUniversalTime(), _userTimeZone);
		}


		public string ConvertSqlUserDateTimeToUTCDateTime(string _dateTimeExpression, int _userTimeZone)
		{
			return ConvertSqlUserDateTimeToUTCDateTime(_dateTimeExpression, null, _userTimeZone);
		}

		public string ConvertSqlUserDateTimeToUTCDateTime(string _dateTimeExpression, string _asFieldName, int _userTimeZone)
		{
			// The expression is inserted verbatim, so it must be valid SQL. For example, "t.d"
			// with zone 5 gives "case when t.d > 0 then [dbo].[VX_fn_ToUTC](t.d, 5) else t.d end
			// ", so values not greater than zero pass through unconverted.
			string sqlToUTC = string.Format("case when {0} > 0 then [dbo].[VX_fn_ToUTC]({0}, {1}) else {0} end ",
											_dateTimeExpression, _userTimeZone);
			// The CASE text ends with a space, and the alias is added after a further space.
			if(_asFieldName != null) sqlToUTC += " as " + _asFieldName;
			return sqlToUTC;
		}

		public string ConvertSqlUTCDateTimeToUserDateTime(string _dateTimeExpression, bool _noDateTimeAsNull ,int _userTimeZone)
		{
			return ConvertSqlUTCDateTimeToUserDateTime(_dateTimeExpression, null, _noDateTimeAsNull, _userTimeZone);
		}
		
		public string ConvertSqlUTCDateTimeToUserDateTimeShort(string _dateTimeExpression, bool _noDateTimeAsNull, int _userTimeZone)
		{
			return ConvertSqlUTCDateTimeToUserDateTimeShort(_dateTimeExpression, null, _noDateTimeAsNull, _userTimeZone);
		}

		public string ConvertSqlUTCDateTimeToUserDateTime(
			string _dateTimeExpression, string _asFieldName, bool _noDateTimeAsNull, int _userTimeZone)
		{
			string sqlFromUTC = string.Format("[dbo].[VX_fn_FromUTC]({0}, {1})", _dateTimeExpression, _userTimeZone);
			// When _noDateTimeAsNull is true, values not greater than zero become null. When it is
			// false, both branches apply the conversion, so the CASE does not change the result.
			string sqlCase = string.Format("case when {0} > 0 then {1} else {2} end ", _dateTimeExpression,
									sqlFromUTC, (_noDateTimeAsNull ? "null" : sqlFromUTC));
			if(_asFieldName != null) sqlCase += "AS " + _asFieldName;

			return sqlCase;
		}

		public string ApplyUtcOffsetSql(string dateTimeExpression, string gmtBias, string dstBias, string stdMonth, 
			string stdDay, string dstMonth, string dstDay, string dstActive, string asFieldName, bool noDateTimeAsNull)
		{
			// Every argument is a string placed verbatim, in this order, into the function call,
			// so callers pass column names or SQL literals.
			string applyUtcOffset = string.Format("[dbo].[VX_fn_ApplyUtcOffset]({0}, {1}, {2}, {3}, {4}, {5}, {6}, {7})",
				dateTimeExpression, gmtBias, dstBias, stdMonth, stdDay, dstMonth, dstDay, dstActive);
			string sqlCase = string.Format("case when {0} > 0 then {1} else {2} end ", 
				dateTimeExpression, applyUtcOffset, (noDateTimeAsNull ? "null" : applyUtcOffset));
			if(asFieldName != null) return sqlCase + "AS " + asFieldName;
			return sqlCase;
		}

		public string ConvertSqlUTCDateTimeToUserDateTimeShort(
			string _dateTimeExpression, string _asFieldName, bool _noDateTimeAsNull, int _userTimeZone)
		{
			// The Short variant produces exactly the same SQL text as the full conversion.
			return ConvertSqlUTCDateTimeToUserDateTime(_dateTimeExpression, _asFieldName, _noDateTimeAsNull, _userTimeZone);
		}

		public double GetTimeZoneGMTBias(int _timeZone)
		{
			Torrira.Database.TimeZoneInfo timeZoneInfo = dateConversion.GetTimeZoneInfo(_timeZone);
			if (timeZoneInfo == null)
			{
				// An unknown zone yields a bias of zero rather than an error.
				return 0;
			}

			double tzBias = timeZoneInfo.GmtBias;
			// The DST bias is added only while DST is flagged active; for example, GmtBias 60 with
			// an active DstBias of 60 returns 120.
			if (timeZoneInfo.DstActive)
			{
				tzBias += timeZoneInfo.DstBias;
			}

			return tzBias;
		}
		#endregion
	}
}
