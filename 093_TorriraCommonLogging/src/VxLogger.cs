using System;
using System.Diagnostics;
using NLog;
    
namespace Torrira.Common.Logging
{
    /// <summary>
    /// Class to log to file
    /// </summary>
    public sealed class VxLogger
    {
        
        #region Private Constants

        private const string TRACE_LOGGER_NAME = "Torrira.Logger.Trace";
        private const string ERROR_LOGGER_NAME = "Torrira.Logger.Error";
        private const string DEBUG_LOGGER_NAME = "Torrira.Logger.Debug";
        private const string MESSAGE_LOGGER_NAME = "Torrira.Logger.Message";
        private const string LEGAL_NOTICE_LOGGER_NAME = "Torrira.Logger.LegalNotice";
        private const string DIRSRVCLIENT_LOGGER_NAME = "Torrira.Logger.DirSrvClient";

        #endregion Private Constants

        #region Private Members

        // logging specific
        private Logger traceLogger;

        private Logger debugLogger;
        private Logger errorLogger;
        private Logger messageLogger;
        private Logger legalNoticeLogger;
        private Logger dirsrvClientLogger;

        /// <summary>
        /// Source of trace ids. It is incremented without a lock, so concurrent StartTrace calls
        /// can end up with the same id.
        /// </summary>
        private int _traceCount = 0;

        #endregion Private Members

        #region Constructors/Instance

        /// <summary>
        /// Created by the static initializer, which the runtime runs only once, so every caller
        /// shares this instance.
        /// </summary>
        private static readonly VxLogger vxLogger = new VxLogger();

        public static VxLogger Instance
        {
            get
            {
                return vxLogger;
            }
        }

        #endregion Constructors/Instance

        /// <summary>
        /// One lock object per channel. The calls below that lock do not share a lock across
        /// channels, and some calls on the same channel take no lock.
        /// </summary>
        private object syncTraceLogger= new object();
        private object syncDebugLogger = new object();
        private object syncErrorLogger = new object();
        private object syncMessageLogger = new object();
        private object syncLegalNoticeLogger = new object();

        private TraceLevel _traceLevel = TraceLevel.InAndOut;

        private VxLogger() { }

        #region Properties

        public Logger LegalNoticeLogger
        {
            get
            {
                // Loggers are fetched lazily by name, so whatever NLog configuration is loaded at
                // the first access applies. Only TraceLogger does this under a lock.
                if (this.legalNoticeLogger == null)
                {
                    this.legalNoticeLogger = LogManager.GetLogger(LEGAL_NOTICE_LOGGER_NAME);
                }

                return this.legalNoticeLogger;
            }
        }

        public Logger TraceLogger
        {
            get
            {
                lock (this.syncTraceLogger)
                {
                    if (this.traceLogger == null)
                    {
                        this.traceLogger = LogManager.GetLogger(TRACE_LOGGER_NAME);
                    }

                    return this.traceLogger;
                }
            }
        }
 
        public Logger MessageLogger
        {
            get
            {
                if (this.messageLogger == null)
                {
                    this.messageLogger = LogManager.GetLogger(MESSAGE_LOGGER_NAME);
                }

                return this.messageLogger;
            }
        }

        public Logger ErrorLogger
        {
            get
            {
                if (this.errorLogger == null)
                {
                        this.errorLogger = LogManager.GetLogger(ERROR_LOGGER_NAME);
                }

                return this.errorLogger;
            }
        }

        public Logger DebugLogger
        {
            get
            {
                if (this.debugLogger == null)
                {
                    this.debugLogger = LogManager.GetLogger(DEBUG_LOGGER_NAME);
                }

                return this.debugLogger;
            }
        }



        public Logger DirSrvClientLogger
        {
            get
            {
                if (this.dirsrvClientLogger == null)
                {
                    this.dirsrvClientLogger = LogManager.GetLogger(DIRSRVCLIENT_LOGGER_NAME);
                }

                return this.dirsrvClientLogger;
            }
        }

        /// <summary>
        /// Returns value to indicate if debug messages are to be logged
        /// </summary>
        public bool IsDebugEnabled
        {
            get
            {
                // Lets callers skip building costly debug text when the debug logger is disabled.
                if (this.DebugLogger != null && this.DebugLogger.IsDebugEnabled)
                    return true;
                else
                    return false;
            }
        }

        #endregion Properties

        #region LogMessage

        /// <summary>
        /// Log exception to 'message' and 'error' log files
        /// </summary>
        /// <param name="_message">Message to be logged.</param>
        public void Log(Exception _ex)
        {
            Log(_ex.ToString());
        }

        /// <summary>
        /// Log message to 'message' and 'error' log files
        /// </summary>
        /// <param name="_message">Message to be logged.</param>
        public void Log(string _message)
        {
            // Writes the same text to both the error and the message channel, error first.
            this.LogError(_message);
            this.LogMessage(_message);
        }

        public void Log(string _message, Exception _ex)
        {
            this.LogError(_message, _ex);
            this.LogMessage(_message, _ex);
        }

        /// <summary>
        /// Log warning message to 'Message' logger
        /// </summary>
        /// <param name="_message">Message to be logged.</param>
        public void LogWarning(string _message)
        {
            // The leading space is added to every Warn and Info entry written through these
            // helpers, so the channel formats stay the same.
            this.MessageLogger.Warn(" " + _message);
        }

        /// <summary>
        /// Log exception message to 'Error' logger
        /// </summary>
        /// <param name="_message">Message to be logged.</param>
        public void LogError(string _message)
        {
            this.ErrorLogger.Error(" " + _message);
        }

        public void LogError(Exception _ex)
        {
            LogError(_ex.ToString(), _ex);
        }

        public void LogError(string _message, Exception _ex)
        {
            lock (this.syncErrorLogger)
            {
                this.ErrorLogger.ErrorException(_message, _ex);
            }
        }

        /// <summary>
        /// Log info message to 'LegalNotice' logger
        /// </summary>
        /// <param name="_message">Message to be logged.</param>
        public void LogLegalNotice(string _message)
        {
            lock (this.syncLegalNoticeLogger)
            {
                this.LegalNoticeLogger.Info(" " + _message);
            }
        }

        /// <summary>
        /// Log info message to 'Message' logger
        /// </summary>
        /// <param name="_message">Message to be logged.</param>
        public void LogMessage(string _message)
        {
            lock (this.syncMessageLogger)
            {
                this.MessageLogger.Info(" " + _message);
            }
        }

        /// <summary>
        /// Log info message and exception to 'Message' logger
        /// </summary>
        /// <param name="_message">Message to be logged.</param>
        public void LogMessage(string _message, Exception _ex)
        {
            lock (this.syncMessageLogger)
            {
                // The exception text follows the message with no separator.
                this.MessageLogger.Info(" " + _message + _ex.ToString());
            }
        }

        public void LogTrace(string message, params object[] args)
        {
            lock (this.syncTraceLogger)
            {
                this.TraceLogger.Trace(message, args);
            }
        }

        public void LogMessage(string message, params object[] args)
        {
            // The message is formatted here with string.Format, so a brace in the message without
            // arguments throws FormatException.
            LogMessage(string.Format(message, args));
        }

        /// <summary>
        /// Log debug info to Nlog
        /// </summary>
        /// <param name="_message">Message to be logged.</param>
        public void LogDebugInfo(string _message)
        {
            lock (this.syncDebugLogger)
            {
                this.DebugLogger.Debug(_message);
            }
        }

        /// <summary>
        /// Log debug messages to debug log file
        /// </summary>
        /// <param name="_message">Message to be logged.</param>
        public void LogDebug(string _message)
        {
            this.DebugLogger.Debug(_message);
        }

        /// <summary>
        /// Log debug messages to debug log file
        /// </summary>
        /// <param name="_message">Message to be logged.</param>
        public void LogDebug(Exception _ex)
        {
            this.DebugLogger.DebugException(_ex.ToString(), _ex);
        }

        /// <summary>
        /// Log debug messages to debug log file
        /// </summary>
        /// <param name="_message">Message to be logged.</param>
        public void LogDebug(string _message, Exception _ex)
        {
            this.DebugLogger.DebugException(_message, _ex);
        }
        /// <summary>
        /// Log debug messages to dirsrv debug log file
        /// </summary>
        /// <param name="_message">Message to be logged.</param>
        public void LogDirSrvClientDebug(string _message)
        {
            this.DirSrvClientLogger.Debug(_message);
        }

        /// <summary>
        /// Log debug messages to dirsrv debug log file
        /// </summary>
        /// <param name="_message">Message to be logged.</param>
        public void LogDirSrvClientDebug(Exception _ex)
        {
            this.DirSrvClientLogger.DebugException(_ex.ToString(), _ex);
        }

        /// <summary>
        /// Log debug messages to dirsrv debug log file
        /// </summary>
        /// <param name="_message">Message to be logged.</param>
        public void LogDirSrvClientDebug(string _message, Exception _ex)
        {
            this.DirSrvClientLogger.DebugException(_message, _ex);
        }

        public void LogEventViewer(string _source, string _message, EventLogEntryType _entryType)
        {
            try
            {
                // Checking for or creating an event source needs administrative rights; any
                // failure, including on the write, goes to the error log instead of reaching the
                // caller.
                if (!EventLog.SourceExists(_source))
                    EventLog.CreateEventSource(_source, "Application");

                EventLog.WriteEntry(_source, _message, _entryType);
            }
            catch(Exception ex)
            {
                LogError(string.Format("Unable to write in event viewer. Source={0}, Message={1}", _source, _message), ex);
            }
        }

        #endregion LogMessage

        public TraceLevel TraceExceptionLevel
        {
            set { _traceLevel = value; }
            get { return _traceLevel; }
        }

        /// <summary>
        /// Traces without a group use the TRACE_DEFAULT logger.
        /// </summary>
        public VxTrace StartTrace(Type _type, string _function)
        {
            return StartTrace(TraceGroup.NoGroup, _type, _function);
        }

        public VxTrace StartTrace(string _className, string _function)
        {
            return StartTrace(TraceGroup.NoGroup, _className, _function);
        }

        public VxTrace StartTrace(TraceGroup _group, Type _type, string _function)
        {
            // Each trace takes the next id and writes its START line straight away.
            return new VxTrace(_traceCount++, _group, _type, _function);
        }

        public VxTrace StartTrace(TraceGroup _group, string _className, string _function)
        {
            return new VxTrace(_traceCount++, _group, _className, _function);
        }

    }
}
