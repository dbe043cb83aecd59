/*
 * VxTrace brackets one function call in trace output. The constructor writes a START line, Add
 * writes steps that pass the level filter, and End writes the elapsed time. Every line starts with
 * "TID:id|".
 */
using System;
using NLog;

namespace Torrira.Common.Logging
{
    public class VxTrace
    {
        int id;
        string className;
        string function;
        Logger logger;
        DateTime startTime;

        internal VxTrace(int _id, TraceGroup _group, Type _class, string _function)
            : this(_id, _group, _class.FullName, _function)
        {
        }

        internal VxTrace(int _id, TraceGroup _group, string _className, string _function)
        {
            id = _id;
            className = _className;
            function = _function;

            // For example, Report looks up "TRACE_Report". For NoGroup, logger stays null here.
            if (_group != TraceGroup.NoGroup)
                logger = LogManager.GetLogger("TRACE_" + _group.ToString());

            // Falls back when there was no group, or when the group logger has Trace disabled.
            if (logger == null || !logger.IsTraceEnabled)
                logger = LogManager.GetLogger("TRACE_DEFAULT");

            startTime = DateTime.Now;

            if (logger != null)
                logger.Trace(GetBaseMessage() + string.Format("|CLASS:{0};FUNCTION:{1}|START", className, function));
        }

        public int ID
        {
            get { return id; }
        }

        public void Add(string _message)
        {
            Add(TraceLevel.InterStep, _message);
        }

        public void Add(TraceLevel _level, string _message)
        {
            Add(_level, _message, null);
        }

        public void Add(TraceLevel _level, string _message, params object[] _additionalInfos)
        {
            // With the threshold set to InterStep, an InAndOut step (1 < 3) is dropped.
            if (logger != null && _level >= VxLogger.Instance.TraceExceptionLevel)
            {
                logger.Trace(GetBaseMessage() + _message);
            }
        }

        public void End()
        {
            if (logger != null)
                logger.Trace(GetBaseMessage() + "END;TIMEELAPSED:" + DateTime.Now.Subtract(startTime).ToString());
        }

        public void End(string _message)
        {
            if (logger != null)
            {
                // The message goes through Add at InterStep level, so it can be filtered out while
                // the END line is still written.
                Add(_message);
                logger.Trace(GetBaseMessage() + "END;TIMEELAPSED:" + DateTime.Now.Subtract(startTime).ToString());
            }
        }

        string GetBaseMessage()
        {
            return string.Format("TID:{0}|", id);
        }
    }
}
