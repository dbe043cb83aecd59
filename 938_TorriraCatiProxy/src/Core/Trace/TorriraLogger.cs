/*
 * Wraps an NLog logger named by class with composite-format messages and an optional prefix, plus
 * a Tag helper that builds an agent prefix for log lines. Each level method returns at once when
 * the NLog logger couldn't be created or that level is disabled. Otherwise it formats the message
 * under a per-instance lock through Get and writes it, dropping the line when Get gave an empty
 * string.
 */
using System;

using Torrira.CatiProxy.Core.Trace;
using NLog;

namespace Torrira.CatiProxy.Core.Trace
{
    public class Tag
    {
        private String m_szTag;

        public Tag(String szTag)
        {
            // For szTag "42" the tag reads "agentid: 42 |", which callers put in front of the
            // message text.
            m_szTag = String.Format("agentid: {0} |", szTag);
        }

        public String getTag()
        {
            return m_szTag;
        }
    }

    public class TorriraLogger
    {
        private String m_szClassName = "";
        private String m_szPrefix;
        private Object m_Lock = new Object();
        Logger m_NLogLogger = null;

        public TorriraLogger(String szClassName)
            : this(szClassName, null)
        {
        }

        public TorriraLogger(String szClassName, String szPrefix)
        {
            try
            {
                this.m_szClassName = szClassName;
                this.m_szPrefix = szPrefix;
                // A failure here leaves m_NLogLogger null, which makes every level method a no-op.
                this.m_NLogLogger = NLog.LogManager.GetLogger(szClassName);
            }
            catch (Exception ex)
            {
                this.m_NLogLogger = null;
                ex.ToString();
            }
        }

        private String Get(String szFmt, params object[] paramlist)
        {
            String szString = String.Empty;

            // A null format or argument array yields an empty string, as does a format error
            // caught below; the level methods treat empty as nothing to log.
            if (szFmt == null || paramlist == null)
            {
                return szString;
            }

            try
            {
                // With prefix "P>", format "id {0}" and argument 7 the result is "P>id 7"; a null
                // prefix adds nothing.
                if (this.m_szPrefix != null)
                {
                    szString = this.m_szPrefix + String.Format(szFmt, paramlist);
                }
                else
                {
                    szString = String.Format(szFmt, paramlist);
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }

            return szString;
        }

        public void _debug(String fmt, params object[] paramlist)
        {
            if (this.m_NLogLogger == null || m_NLogLogger.IsDebugEnabled == false)
            {
                return;
            }

            // The lock keeps the formatting and write of one call together per logger instance.
            lock (this.m_Lock)
            {
                String szstr = Get(fmt, paramlist);
                // Empty text from Get is skipped, so a message whose formatting failed is dropped
                // rather than logged.
                if (szstr.Length == 0)
                {
                    return;
                }

                m_NLogLogger.Debug(szstr);
            }
        }

        public void _info(String fmt, params object[] paramlist)
        {

            if (this.m_NLogLogger == null || m_NLogLogger.IsInfoEnabled == false)
            {
                return;
            }

            lock (this.m_Lock)
            {
                String szstr = Get(fmt, paramlist);
                if (szstr.Length == 0)
                {
                    return;
                }

                m_NLogLogger.Info(szstr);
            }
        }

        public void _warning(String fmt, params object[] paramlist)
        {

            if (this.m_NLogLogger == null || m_NLogLogger.IsWarnEnabled == false)
            {
                return;
            }

            lock (this.m_Lock)
            {
                String szstr = Get(fmt, paramlist);
                if (szstr.Length == 0)
                {
                    return;
                }

                m_NLogLogger.Warn(szstr);
            }
        }


        public void _trace(String fmt, params object[] paramlist)
        {

            if (this.m_NLogLogger == null || m_NLogLogger.IsTraceEnabled == false)
            {
                return;
            }

            lock (this.m_Lock)
            {
                String szstr = Get(fmt, paramlist);
                if (szstr.Length == 0)
                {
                    return;
                }

                m_NLogLogger.Trace(szstr);
            }
        }

        public void _error(String fmt, params object[] paramlist)
        {
            if (this.m_NLogLogger == null || m_NLogLogger.IsErrorEnabled == false)
            {
                return;
            }

            lock (this.m_Lock)
            {
                String szstr = Get(fmt, paramlist);
                if (szstr.Length == 0)
                {
                    return;
                }

                m_NLogLogger.Error(szstr);
            }
        }

    }
}
