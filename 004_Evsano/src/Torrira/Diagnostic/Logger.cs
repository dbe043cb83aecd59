/*
 * Static wrapper over NLog that builds the logging setup from application settings and checks each
 * log call against the enabled sources. Initialize must run first: it registers the custom layout
 * renderers, reads the targets and sources (falling back to console plus file, and
 * Error/Warning/Info), then builds the database, file and console rules. Level methods check
 * Sources and pass through Log, which attaches ItemId and Action as event properties that the
 * layouts read. Request, access and license records skip NLog and are written to SQL by their own
 * Execute, only when the Database target is enabled, using the static ConnectionString set while
 * configuring. A request item inserts its row on its first Execute and updates its end date on
 * later calls.
 */
using Evsano.Framework;
using Evsano.Framework.Configuration;
using Evsano.Framework.Diagnostic;
using Newtonsoft.Json;
using NLog;
using NLog.Config;
using NLog.Conditions;
using NLog.Filters;
using NLog.Layouts;
using NLog.Targets;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Web;

namespace Torrira.Diagnostic
{
	public class Logger
	{
		/// <summary>
		/// Null until Initialize runs; Sources and Targets are also null until then, so any logging
		/// call made earlier throws NullReferenceException.
		/// </summary>
		private static NLog.Logger logger = null;

		#region Properties

		/// <summary>
		/// Used as the NLog logger name for every event, and written as fixed text into the file
		/// layout and the database parameters.
		/// </summary>
		internal static Application ApplicationType { get; set; }
		/// <summary>
		/// Assigned only when the Database target is enabled and application config exists; the
		/// queue items' Execute methods read it for their own SQL connections.
		/// </summary>
		internal static string ConnectionString { get; set; }

		/// <summary>
		/// Drives two things: which NLog targets are built, and whether request, access and license
		/// records are written to the database.
		/// </summary>
		private static List<LogTarget> Targets { get; set; }

		/// <summary>
		/// Each public level method forwards its event only when its source is in this list.
		/// </summary>
		private static List<LogSource> Sources { get; set; }
		#endregion

		#region Initialization Methods

		public static void Initialize(Application application)
		{
			ApplicationType = application;

			logger = NLog.LogManager.GetCurrentClassLogger();

			// These names must be registered before InitializeConfig, because the layouts built
			// there refer to ${contextUserId}, ${levelValue} and the rest.
			global::NLog.Config.ConfigurationItemFactory.Default.LayoutRenderers.RegisterDefinition("contextUserId", typeof(ContextUserIdLayoutRenderer));
			global::NLog.Config.ConfigurationItemFactory.Default.LayoutRenderers.RegisterDefinition("contextClientId", typeof(ContextClientIdLayoutRenderer));
			global::NLog.Config.ConfigurationItemFactory.Default.LayoutRenderers.RegisterDefinition("contextSurveyId", typeof(ContextSurveyIdLayoutRenderer));
			global::NLog.Config.ConfigurationItemFactory.Default.LayoutRenderers.RegisterDefinition("contextPanelId", typeof(ContextPanelIdLayoutRenderer));
			global::NLog.Config.ConfigurationItemFactory.Default.LayoutRenderers.RegisterDefinition("levelValue", typeof(LevelValueLayoutRenderer));

			if (ConfigManager.ApplicationConfig != null)
			{
				InitializeSettings();
			}
			else
			{
				Targets = new List<LogTarget> { LogTarget.Console, LogTarget.File };
				Sources = new List<LogSource> { LogSource.Error, LogSource.Warning, LogSource.Info };
			}

			InitializeConfig();
		}

		private static void InitializeSettings()
		{
			// Comma-separated names, e.g. "File,Database" gives [File, Database]; names that
			// TryParse rejects are dropped without error, and repeated names are kept.
			var logsTarget = ConfigManager.ApplicationConfig.GetString("LogsTarget", "File");
			Targets = new List<LogTarget>();
			foreach (var l in logsTarget.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
			{
				LogTarget target;
				if (Enum.TryParse(l, out target))
				{
					Targets.Add(target);
				}
			}

			// Trace and Debug are not in the default, so those calls do nothing unless listed
			// here.
			var logsEnabled = ConfigManager.ApplicationConfig.GetString("LogsEnabled", "Error,Warning,Info,Request,License");
			Sources = new List<LogSource>();
			foreach (var l in logsEnabled.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
			{
				LogSource source;
				if (Enum.TryParse(l, out source))
				{
					Sources.Add(source);
				}
			}
		}

		private static void InitializeConfig()
		{
			var config = new LoggingConfiguration();

			// This rule has no filter, so every event from Trace upward, including request-flagged
			// ones, goes to the Logs table.
			if (Targets.Contains(LogTarget.Database) && ConfigManager.ApplicationConfig != null)
			{
				ConnectionString = ConfigManager.ApplicationConfig.GetConnectionString("TorriraDiagnostic_DBConnectionString");
				var dbTarget = CreateDatabaseTarget();
				config.AddTarget("Database", dbTarget);
				var ruleDb = new LoggingRule("*", LogLevel.Trace, dbTarget);				
				config.LoggingRules.Add(ruleDb);
			}

			if (Targets.Contains(LogTarget.File))
			{
				
				var requestFileTarget = CreateFileTarget("Request");
				config.AddTarget("File requests", requestFileTarget);

				// Only log request to a separate file.
				string requestCondition = "equals('${event-context:item=RequestLog}', '1') and level == LogLevel.Info";
				// Events flagged RequestLog=1 at Info go to Request.log, and LogFinal stops rule
				// processing for them. This rule is added before the default file and console
				// rules, so those events reach neither of them.
				var ruleRequest = new LoggingRule("*", LogLevel.Info, requestFileTarget)
				{
					Filters =
					{
						new ConditionBasedFilter
						{
							Action = FilterResult.LogFinal,
							Condition = requestCondition,
						},
					},
				};
				config.LoggingRules.Add(ruleRequest);

				// With no name the file name is ${level}, so each level gets its own file, e.g.
				// Error.log and Warn.log.
				var fileTarget = CreateFileTarget();
				config.AddTarget("File", fileTarget);				

				string defaultCondition = "equals('${event-context:item=RequestLog}', '1')";
				// Ignore drops request-flagged events from the per-level files if they were not
				// already stopped by the request rule.
				var rule = new LoggingRule("*", LogLevel.Trace, fileTarget)
				{
					Filters = 
					{
						new ConditionBasedFilter
						{
							// Ne pas logger les requests dans le log par defaut.
							Action = FilterResult.Ignore,
							Condition = defaultCondition,
						},
					},
				};

				config.LoggingRules.Add(rule);
			}

			if (Targets.Contains(LogTarget.Console))
			{
				var consoleTarget = CreateConsoleTarget();
				config.AddTarget("Console", consoleTarget);
				var rule = new LoggingRule("*", LogLevel.Trace, consoleTarget);
				config.LoggingRules.Add(rule);
			}

			// Assigning a new configuration replaces any earlier one as a whole.
			LogManager.Configuration = config;
		}

		/// <summary>
		/// Only changes the Targets list. The NLog rules are already built, so this changes the
		/// database checks in RequestEnd, CreateAccessLog and LogLicenseError right away, but
		/// changes NLog output only if Initialize runs again. A later Initialize also rebuilds
		/// Targets and overwrites this change.
		/// </summary>
		public static void SetLogTarget(LogTarget target)
		{
			Targets.Clear();
			Targets.Add(target);
		}

		/// <summary>
		/// Reads ConnectionString when the target is built, so it must be set first, as
		/// InitializeConfig does. The two application values are fixed text, not renderers, and the
		/// date comes from the server's GETUTCDATE.
		/// </summary>
		private static DatabaseTarget CreateDatabaseTarget() =>
			new DatabaseTarget()
			{
				Name = "TORRIRA_SQL_LOGGER",
				DBProvider = "sqlserver",
				ConnectionString = ConnectionString,
				CommandText = "INSERT INTO Logs(Application, ApplicationName, MachineName, Date, Level, LevelName, UserId, ClientId, SurveyId, PanelId, ItemId, Action, Message, StackTrace)  VALUES(@application, @applicationName, @machineName, GETUTCDATE(), @level, @levelName, @userId, @clientId, @surveyId, @panelId, @itemId, @action, @message, @stacktrace);",
				Parameters =
				{
					new DatabaseParameterInfo { Name = "@application", Layout = (ApplicationType.ToValueString()) },
					new DatabaseParameterInfo { Name = "@applicationName", Layout = ApplicationType.ToString() },
					new DatabaseParameterInfo { Name = "@machineName", Layout = "${machinename}" },
					new DatabaseParameterInfo { Name = "@level", Layout = "${levelValue}" },
					new DatabaseParameterInfo { Name = "@levelName", Layout = "${level}" },
					new DatabaseParameterInfo { Name = "@userId", Layout = "${contextUserId}" },
					new DatabaseParameterInfo { Name = "@clientId", Layout = "${contextClientId}" },
					new DatabaseParameterInfo { Name = "@surveyId", Layout = "${contextSurveyId}" },
					new DatabaseParameterInfo { Name = "@panelId", Layout = "${contextPanelId}" },
					new DatabaseParameterInfo { Name = "@itemId", Layout = "${event-context:item=ItemId}" },
					new DatabaseParameterInfo { Name = "@action", Layout = "${event-context:item=Action}" },
					new DatabaseParameterInfo { Name = "@message", Layout = "${message}" },
					new DatabaseParameterInfo { Name = "@stacktrace", Layout = "${exception:format=StackTrace}" },
				}
			};

		/// <summary>
		/// The anonymous object is serialized into a JSON template whose ${...} parts NLog fills in
		/// for each event. Only the message and stack trace are JSON-encoded, so quotes in them
		/// cannot break the line. For the request file, Level holds the literal text "Request"
		/// rather than the event level.
		/// </summary>
		private static FileTarget CreateFileTarget(string name = null)
		{
			var fileTarget = new FileTarget();
			var logFileName = name ?? "${level}";

			var layoutFormat = new
			{
				Application = ApplicationType.ToString(),
				ClientId = "${contextClientId}",
				UserId = "${contextUserId}",
				SurveyId = "${contextSurveyId}",
				PanelId = "${contextPanelId}",
				ItemId = "${event-context:item=ItemId}", 
				Action = "${event-context:item=Action}",
				Date = "${longdate}",
				Message = "${message:jsonEncode=True}",
				StackTrace = "${exception:format=StackTrace:jsonEncode=True}",
				Level = logFileName,
				MachineName = "${machinename}",
				IsRequestLog = "${event-context:item=RequestLog}"
			};

			fileTarget.Layout = JsonConvert.SerializeObject(layoutFormat);
			// Doubled braces in the interpolated string give a literal ${basedir}; files go to
			// logs/<name>.log and are archived daily as archives/<name>_<date>.log.
			fileTarget.FileName = $"${{basedir}}/../logs/{logFileName}.log";
			fileTarget.ArchiveFileName = $"${{basedir}}/../logs/archives/{logFileName}_${{date:format=yyyy-MM-dd}}.log";
			fileTarget.ArchiveEvery = FileArchivePeriod.Day;
			// Allows several processes to write the same log file.
			fileTarget.ConcurrentWrites = true;

			return fileTarget;
		}

		private static ColoredConsoleTarget CreateConsoleTarget()
		{
			var consoleTarget = new ColoredConsoleTarget();
			consoleTarget.Layout = "${date:format=HH\\:mm\\:ss} ${logger} ${message}";

			// The Warn condition also matches errors, so the Error rule is added first to give
			// error rows the red style.
			consoleTarget.RowHighlightingRules.Add(
				new ConsoleRowHighlightingRule(
					condition: "level >= LogLevel.Error",
					foregroundColor: ConsoleOutputColor.White,
					backgroundColor: ConsoleOutputColor.Red
				)
			);

			consoleTarget.RowHighlightingRules.Add(
				new ConsoleRowHighlightingRule(
					condition: "level >= LogLevel.Warn",
					foregroundColor: ConsoleOutputColor.Gray,
					backgroundColor: ConsoleOutputColor.Yellow
				)
			);

			return consoleTarget;
		}

		#endregion


		#region Logger Methods

		public static void Trace(int? itemId, string action, string message, params object[] args)
		{
			if (Sources.Contains(LogSource.Trace))
			{
				Log(LogLevel.Trace, message, itemId, action, null, args);
			}
		}

		public static void Trace(string message, params object[] args)
		{
			Trace(null, null, message, args);
		}

		/// <summary>
		/// Traces the entry into the calling method, by its name.
		/// </summary>
		public static void Trace()
		{
			// StackFrame(1) is the caller of this method, so the message is that caller's name, or
			// empty if no method is found.
			Trace(new System.Diagnostics.StackFrame(1).GetMethod()?.Name ?? string.Empty);
		}

		/// <summary>
		/// Parameters after message bind to itemId and action first, so format arguments can be
		/// passed only after them.
		/// </summary>
		public static void Info(string message, int? itemId = null, string action = null, params object[] args)
		{
			if (Sources.Contains(LogSource.Info))
			{
				Log(LogLevel.Info, message, itemId, action, null, args);
			}
		}

		public static void Warning(int? itemId, string action, string message, params object[] args)
		{
			if (Sources.Contains(LogSource.Warning))
			{
				Log(LogLevel.Warn, message, itemId, action, null, args);
			}
		}

		public static void Warning(string message, params object[] args)
		{
			// PrependCallingMethod looks two frames up, which is the code that called this
			// overload.
			Warning(null, null, PrependCallingMethod(message), args);
		}

		public static void Error(int? itemId, string action, Exception ex, string message, params object[] args)
		{
			if (Sources.Contains(LogSource.Error))
			{
				// The inner exception, one level only, is logged as its own event before the outer
				// one. The outer text gets the exception message appended, e.g. "Save failed" with
				// "Timeout" gives "Save failed Timeout"; a null message gives " Timeout".
				if (ex != null)
				{
					if (ex.InnerException != null)
						Log(LogLevel.Error, "Inner Exception: " + ex.InnerException.Message, itemId, action, ex.InnerException, args);

					message += " " + ex.Message;
				}

				Log(LogLevel.Error, message, itemId, action, ex, args);
			}
		}

		public static void Error(Exception ex, string message = null, params object[] args)
		{
			// A null message still logs the caller's type, method and line.
			Error(null, null, ex, PrependCallingMethod(message), args);
		}

		public static void Debug(string message, int? itemId = null, string action = null, params object[] args)
		{
			if (Sources.Contains(LogSource.Debug))
			{
				Log(LogLevel.Debug, message, itemId, action, null, args);
			}
		}

		public static void Debug(string message, params object[] args)
		{
			Debug(message, null, null, args);
		}

		private static void Log(LogLevel level, string message, int? itemId = null, string action = null, Exception exception = null, params object[] args)
		{
			// Message and args are formatted by NLog with the current culture; the logger name is
			// what ${logger} prints on the console.
			var ev = new LogEventInfo(level, ApplicationType.ToString(), CultureInfo.CurrentCulture, message, args, exception);

			// ItemId and Action are added only when present; otherwise ${event-context:item=...}
			// renders as empty.
			if (itemId.HasValue)
			{
				ev.Properties["ItemId"] = itemId.Value;
			}

			if (action != null)
			{
				ev.Properties["Action"] = action;
			}

			logger.Log(ev);
		}

		public static string SanitizeUrl(string url)
		{
			// The check ignores case. When it matches, the URL is rebuilt without the password
			// pair and returned URL-decoded; otherwise it is returned unchanged. A null url
			// throws.
			if (url.ToLowerInvariant().Contains("password="))
			{
				var uriBuilder = new UriBuilder(url);
				var query = HttpUtility.ParseQueryString(uriBuilder.Query);
				query.Remove("password");
				uriBuilder.Query = query.ToString();
				return HttpUtility.UrlDecode(uriBuilder.ToString());
			}

			return url;
		}

		public static ILoggerQueueItem RequestStart(string url, int userId, int clientId, int surveyId, string clientIP, string browser, string requestFilePath, string requestExtension, string httpMethod)
		{
			// Returns null when Request logging is off; RequestEnd accepts that null and does
			// nothing.
			if (Sources.Contains(LogSource.Request))
			{
				return new RequestLoggerQueueItem
				{
					Url = SanitizeUrl(url),
					UserId = userId,
					ClientId = clientId,
					SurveyId = surveyId,
					ClientIP = clientIP,
					Browser = browser,
					StartDate = DateTime.UtcNow,
					HttpMethod = httpMethod,
				};
			}
			return null;
		}

		public static void RequestEnd(ILoggerQueueItem log)
		{
			if (log != null && Sources.Contains(LogSource.Request))
			{
				// Any other ILoggerQueueItem type throws InvalidCastException.
				if (!(log is RequestLoggerQueueItem))
				{
					throw new InvalidCastException("log should be of type RequestLoggerQueueItem");
				}

				((RequestLoggerQueueItem)log).EndDate = DateTime.UtcNow;

				// The item's Id is still 0 here, so Execute inserts the row with both start and
				// end dates.
				if (Targets.Contains(LogTarget.Database))
				{
					log.Execute();
				}
			}
		}

		/// <summary>
		/// Checks only the Database target, not Sources.
		/// </summary>
		public static void CreateAccessLog(AccessLog log)
		{
			var logger = new AccessLoggerQueueItem(log);
			if (Targets.Contains(LogTarget.Database))
				logger.Execute();
		}

		/// <summary>
		/// Written whenever the Database target is enabled; the License source is not checked.
		/// </summary>
		public static void LogLicenseError(int surveyId, int clientId, int counterType, string counterTypeName, int remainingValue, int neededValue)
		{
			var logger = new LicenseLoggerQueueItem
			{
				ClientId = clientId,
				SurveyId = surveyId,
				CounterType = counterType,
				CounterTypeName = counterTypeName,
				RemainingValue = remainingValue,
				NeededValue = neededValue,
			};

			if (Targets.Contains(LogTarget.Database))
				logger.Execute();
		}

		/// <summary>
		/// Frame 2 skips this method and the public overload, naming the code that called the
		/// overload. The result looks like "Ns.Type.Method Line:42 | message"; the line is 0 when
		/// no symbol file is available.
		/// </summary>
		private static string PrependCallingMethod(string message)
		{
			var result = message ?? string.Empty;
			StackFrame stackFrame = new StackFrame(2, true);
			if (stackFrame != null)
			{
				if (!String.IsNullOrEmpty(message))
				{
					result = string.Format("{0}.{1} Line:{2} | {3}"
									   , stackFrame.GetMethod().DeclaringType.FullName
									   , stackFrame.GetMethod().Name
									   , stackFrame.GetFileLineNumber()
									   , message);
				}
				else
				{
					result = string.Format("{0}.{1} Line:{2}"
									   , stackFrame.GetMethod().DeclaringType.FullName
									   , stackFrame.GetMethod().Name
									   , stackFrame.GetFileLineNumber());
				}
			}
			return result;
		}
		#endregion

		/// <summary>
		/// Entries are parsed by name from the LogsEnabled setting.
		/// </summary>
		public enum LogSource
		{
			Debug,
			Trace,
			Info,
			Warning,
			Error,
			Fatal,
			Request,
			License,
		}

		/// <summary>
		/// Entries are parsed by name from the LogsTarget setting.
		/// </summary>
		public enum LogTarget
		{
			File,
			Database,
			Console
		}
	}

	/// <summary>
	/// Created by RequestStart and given its EndDate by RequestEnd. In JSON form the user, client
	/// and survey ids, Message and Exception are left out; other public properties are written.
	/// </summary>
	[JsonObject(MemberSerialization.OptOut)]
	public class RequestLoggerQueueItem : ILoggerQueueItem
	{
		/// <summary>
		/// Guarded by lock(this) on set, the same lock Execute holds, so an end date cannot change
		/// in the middle of a database write.
		/// </summary>
		private DateTime? endDate = null;

		public int Id { get; set; }

		[JsonIgnore]
		public int UserId { get; set; }

		[JsonIgnore]
		public int ClientId { get; set; }

		[JsonIgnore]
		public int SurveyId { get; set; }

		public string ClientIP { get; set; }

		public string Browser { get; set; }

		public string Url { get; set; }

		public DateTime StartDate { get; set; }

		public DateTime? EndDate
		{
			get
			{
				return endDate;
			}
			set
			{
				lock (this)
				{
					endDate = value;
				}
			}
		}

		public double Duration
		{
			get
			{
				// In milliseconds, e.g. a start at 10:00:00.000 and an end at 10:00:01.250 give
				// 1250; it stays 0 until EndDate is set.
				return endDate.HasValue ? endDate.Value.Subtract(StartDate).TotalMilliseconds : 0;
			}
		}

		[JsonIgnore]
		public string Message => string.Empty; 

		[JsonIgnore]
		public Exception Exception => null;

		public string HttpMethod { get; set; }

		public int StatusResponse { get; set; }

		public string ApiVersion { get; set; }

		public void Execute()
		{
			lock (this)
			{
				using (var conn = new SqlConnection(Logger.ConnectionString))
				{
					conn.Open();
					// A positive Id means the row already exists, so only the end date is updated.
					// This path needs EndDate set, because EndDate.Value throws when it is null.
					if (Id > 0)
					{
						using (var cmd = new SqlCommand("VX_sp_UpdateRequestLog", conn))
						{
							cmd.CommandType = CommandType.StoredProcedure;
							cmd.Parameters.AddWithValue("@id", Id);
							cmd.Parameters.AddWithValue("@endDate", EndDate.Value);
							cmd.ExecuteNonQuery();
						}
					}
					else
					{

						using (var cmd = new SqlCommand("VX_sp_CreateRequestLog", conn))
						{
							cmd.CommandType = CommandType.StoredProcedure;
							cmd.Parameters.AddWithValue("@applicationName", Logger.ApplicationType.ToString());
							cmd.Parameters.AddWithValue("@machineName", Environment.MachineName);
							cmd.Parameters.AddWithValue("@userId", UserId);
							cmd.Parameters.AddWithValue("@clientId", ClientId);
							cmd.Parameters.AddWithValue("@surveyId", SurveyId);
							cmd.Parameters.AddWithValue("@clientIP", ClientIP);
							cmd.Parameters.AddWithValue("@browser", Browser);
							cmd.Parameters.AddWithValue("@url", Url);
							cmd.Parameters.AddWithValue("@startDate", StartDate);
							// An unfinished request is stored with a NULL end date.
							cmd.Parameters.AddWithValue("@endDate", EndDate.HasValue ? (object)EndDate.Value : DBNull.Value);
							cmd.Parameters.AddWithValue("@httpMethod", HttpMethod);
							cmd.Parameters.AddWithValue("@statusResponse", StatusResponse);
							cmd.Parameters.AddWithValue("@apiVersion", ApiVersion);
							var outputId = new SqlParameter("@id", SqlDbType.Int)
							{
								Direction = ParameterDirection.Output
							};
							cmd.Parameters.Add(outputId);

							cmd.ExecuteNonQuery();

							// Keeping the returned id makes the next Execute update this row; if
							// none comes back, Id stays 0 and a later call inserts again.
							if (outputId.Value != null && outputId.Value != DBNull.Value)
							{
								Id = (int)outputId.Value;
							}
						}
					}
				}
			}
		}

		public void Anonymize()
		{
			// Only the IP address is cleared; the URL, browser and ids are kept.
			ClientIP = string.Empty;
		}
	}
}
