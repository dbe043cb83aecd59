/*
 * Writes application log entries through NLog into a diagnostic database table. On construction it
 * reads two comma-separated settings, LogsEnabled and LogsTarget, through the context's settings
 * facade, then replaces NLog's process-wide configuration. Each public level method first checks
 * the enabled list. Log then stamps the event with the context's current client, user and survey
 * ids, which the database target maps onto insert parameters. Because the configuration is global,
 * creating another LogsFacade rewrites it for every logger in the process.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using NLog;
using NLog.Config;
using NLog.Layouts;
using NLog.Targets;
using Torrira.WordImport.Data.Interfaces;

namespace Torrira.WordImport.Data.Facades
{
    internal enum Application
    {
        /// <summary>
        /// The numeric value goes to the Application column and the name goes to ApplicationName;
        /// the name is also the logger name given to each event.
        /// </summary>
        WordImport = 8
    }
    
    /// <summary>
    /// These are the names accepted in the LogsEnabled setting; each public log method checks its
    /// own member before writing.
    /// </summary>
    internal enum LogSource
    {
        Debug,
        Trace,
        Info,
        Warning,
        Error,
        Fatal,
        Request,
        License
    }

    /// <summary>
    /// These are the names accepted in the LogsTarget setting; only Database leads to a configured
    /// NLog target.
    /// </summary>
    internal enum LogTarget
    {
        File,
        Database,
        Console
    }

    public class LogsFacade : DataContextFacade, ILogsFacade
    {
        /// <summary>
        /// Filled once in the constructor, so later changes to the setting do not affect this
        /// instance.
        /// </summary>
        private List<LogSource> _enabledLogSources;
        private List<LogTarget> _logTargets;
        private Logger _logger;

        public LogsFacade(DataContext context) : base(context)
        {
            _logger = LogManager.GetCurrentClassLogger();
            // Settings must load first, because InitializeConfiguration reads _logTargets.
            InitializeSettings();
            InitializeConfiguration();
        }

        private void InitializeSettings()
        {
            // Load log sources
            var defaultValue = $"{LogSource.Error},{LogSource.Warning},{LogSource.Info}";
            // The default applies only when no settings row exists; a stored empty or NULL value
            // yields an empty list and switches every level off.
            var value = Context.ApplicationSettings.GetSetting("LogsEnabled", defaultValue);

            _enabledLogSources = new List<LogSource>();
            foreach (var str in value.Split(',', StringSplitOptions.RemoveEmptyEntries))
            {
                // TryParse here is case-sensitive and skips unknown names, so Error,Bogus,info
                // enables only Error; numeric text also parses, for example 4 becomes Error.
                if (Enum.TryParse(str, out LogSource source))
                {
                    _enabledLogSources.Add(source);
                }
            }

            // Load log targets
            defaultValue = $"{LogTarget.Database}";
            // Defaults to Database only; File and Console parse, but no target is built for them.
            value = Context.ApplicationSettings.GetSetting("LogsTarget", defaultValue);

            _logTargets = new List<LogTarget>();
            foreach (var str in value.Split(',', StringSplitOptions.RemoveEmptyEntries))
            {
                if (Enum.TryParse(str, out LogTarget source))
                {
                    _logTargets.Add(source);
                }
            }
        }

        /// <summary>
        /// Assigning LogManager.Configuration replaces whatever configuration was active before,
        /// for the whole process.
        /// </summary>
        private void InitializeConfiguration()
        {
            // Setup NLog configuration based on settings 
            var config = new LoggingConfiguration();

            // Without Database in the list, the configuration has no rules and every event is
            // dropped.
            if (_logTargets.Contains(LogTarget.Database))
            {
                // setup NLog database target
                var databaseTarget = CreateDatabaseTarget();

                // set the target and setup a rule for logging
                config.AddTarget("Database", databaseTarget);
                // The rule passes every logger at Trace and above; level filtering is done
                // beforehand, in the public methods, against _enabledLogSources.
                var rule = new LoggingRule("*", LogLevel.Trace, databaseTarget);
                config.LoggingRules.Add(rule);
            }

            // Activate the configuration
            LogManager.Configuration = config;
        }

        private DatabaseTarget CreateDatabaseTarget()
        {
            var target = new DatabaseTarget();
            target.Name = "TORRIRA_SQL_LOGGER";
            target.DBProvider = "sqlserver";
            // The connection string is read when the target is built, so the DataContext
            // constructor must already have loaded it.
            target.ConnectionString = DataContext.DiagnosticConnectionString;
            target.CommandText =
                "INSERT INTO Logs(Application, ApplicationName, MachineName, Date, Level, LevelName, UserId, ClientId, SurveyId, PanelId, ItemId, Action, Message, StackTrace)  VALUES(@application, @applicationName, @machineName, GETUTCDATE(), @level, @levelName, @userId, @clientId, @surveyId, @panelId, @itemId, @action, @message, @stacktrace);";

            // This parameter renders the enum's integer, 8, as text; @applicationName renders the
            // name WordImport.
            target.Parameters.Add(new DatabaseParameterInfo
            {
                Name = "@application",
                Layout = $"{(int)Application.WordImport}"
            });

            target.Parameters.Add(new DatabaseParameterInfo
            {
                Name = "@applicationName",
                Layout = $"{Application.WordImport}"
            });

            target.Parameters.Add(new DatabaseParameterInfo
            {
                Name = "@machineName",
                Layout = "${machinename}"
            });

            // event-context items are read from the Properties that Log sets; LevelValue holds
            // NLog's ordinal, for example 3 for Warn and 4 for Error.
            target.Parameters.Add(new DatabaseParameterInfo
            {
                Name = "@level",
                Layout = "${event-context:item=LevelValue}"
            });

            target.Parameters.Add(new DatabaseParameterInfo
            {
                Name = "@levelName",
                Layout = "${level}"
            });

            // A context without session info stores null ids, which render empty; AllowDbNull
            // turns that empty text into a database NULL.
            target.Parameters.Add(new DatabaseParameterInfo
            {
                Name = "@userId",
                Layout = "${event-context:item=UserId}",
                AllowDbNull = true
            });

            target.Parameters.Add(new DatabaseParameterInfo
            {
                Name = "@clientId",
                Layout = "${event-context:item=ClientId}",
                AllowDbNull = true
            });

            target.Parameters.Add(new DatabaseParameterInfo
            {
                Name = "@surveyId",
                Layout = "${event-context:item=SurveyId}",
                AllowDbNull = true
            });

            // Panel version of the diagnostic client added a "CatalogId" parameter that referred to the
            // id of the the database where the log record came from. This is a 'scoped' database hence
            // while connected to the diagnostic database, a user need to be able to determine which database
            // should be used when creating the hyperlinks to the selected values - while to log table
            // has all references, as we have array is a single variant element it doesn;t really help the user.
            // Since this logging lib is GLOBAL , we need to push all logs to our diagnostic DB and before I go
            // and modify app server, ai server, better fix the library so it doesn't break all others
            target.Parameters.Add(new DatabaseParameterInfo
            {
                Name = "@panelId",
                Layout = "${db-null}",
                AllowDbNull = true
            });

            target.Parameters.Add(new DatabaseParameterInfo
            {
                Name = "@itemId",
                Layout = "${db-null}",
                AllowDbNull = true
            });

            target.Parameters.Add(new DatabaseParameterInfo
            {
                Name = "@action",
                Layout = "${event-context:item=Action}",
                AllowDbNull = true
            });

            target.Parameters.Add(new DatabaseParameterInfo
            {
                Name = "@message",
                Layout = "${message}"
            });

            // Only the exception's stack trace is stored; events without an exception render it
            // empty.
            target.Parameters.Add(new DatabaseParameterInfo
            {
                Name = "@stacktrace",
                Layout = "${exception:format=StackTrace}"
            });

            return target;
        }

        private string PrependCallingMethod(string message)
        {
            var fullMsg = message ?? String.Empty;

            // Using StackFrame will cause the required overhead, but this is not a 
            // performace critical module
            var frame = new StackFrame(2, true);
            if (frame != null)
            {
                var className = frame.GetMethod().DeclaringType.FullName;
                var methodName = frame.GetMethod().Name;
                var lineNumber = frame.GetFileLineNumber();

                fullMsg = $"{className}.{methodName} Line:{lineNumber}";

                if (!string.IsNullOrEmpty(message))
                {
                    fullMsg += " | " + message;
                }
            }

            return fullMsg;
        }

        /// <summary>
        /// args are formatted into message using the current culture. The context ids are read at
        /// each call, so a SetSessionInfo call made after construction still appears in later
        /// entries.
        /// </summary>
        private void Log(LogLevel level, string message, string action = null, Exception exception = null, params object[] args)
        {
            var eventInfo =
                new LogEventInfo(level, $"{Application.WordImport}", CultureInfo.CurrentCulture, message, args, exception);

            eventInfo.Properties["LevelValue"] = level.Ordinal;
            eventInfo.Properties["ClientId"] = Context.ClientId;
            eventInfo.Properties["UserId"] = Context.UserId;
            eventInfo.Properties["SurveyId"] = Context.SurveyId;
            eventInfo.Properties["Action"] = action;

            _logger.Log(eventInfo);
        }

        /// <summary>
        /// Trace, Debug and Info pass the message unchanged; only Warning and Error add the caller
        /// prefix.
        /// </summary>
        public void Trace(string message, string action = null, params object[] args)
        {
            if (_enabledLogSources.Contains(LogSource.Trace))
            {
                Log(LogLevel.Trace, message, action, null, args);
            }
        }

        public void Debug(string message, string action = null, params object[] args)
        {
            if (_enabledLogSources.Contains(LogSource.Debug))
            {
                Log(LogLevel.Debug, message, action, null, args);
            }
        }

        public void Warning(string message, string action = null, params object[] args)
        {
            if (_enabledLogSources.Contains(LogSource.Warning))
            {
                Log(LogLevel.Warn, PrependCallingMethod(message), action, null, args);
            }
        }

        public void Info(string message, string action = null, params object[] args)
        {
            if (_enabledLogSources.Contains(LogSource.Info))
            {
                Log(LogLevel.Info, message, action, null, args);
            }
        }

        /// <summary>
        /// Nothing is logged when Error is disabled or ex is null. With an inner exception, two
        /// rows are written: first "Inner Exception:" plus the inner message with the inner stack
        /// trace, then message plus the outer exception's message, which in that case replaces the
        /// caller prefix. Only one level of inner exception is followed.
        /// </summary>
        public void Error(Exception ex, string message, string action = null, params object[] args)
        {
            // The prefix is computed directly inside Error so that frame 2 is Error's caller;
            // calling it from a nested helper would shift the frame.
            var prependedMessage = PrependCallingMethod(message);
            if (_enabledLogSources.Contains(LogSource.Error) && ex != null)
            {
                if (ex.InnerException != null)
                {
                    var innerException = "Inner Exception: " + ex.InnerException.Message;
                    Log(LogLevel.Error, innerException, action, ex.InnerException, args);

                    prependedMessage = message + " " + ex.Message;
                }

                Log(LogLevel.Error, prependedMessage, action, ex, args);
            }
        }
    }
}
