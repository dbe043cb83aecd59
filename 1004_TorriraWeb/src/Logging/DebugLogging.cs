/*
 * Builds a dated log file path under the application's Log folder and offers logging entry points
 * for debug builds. Every method except GenerateDefaultLogFileName carries Conditional("DEBUG"),
 * so the compiler removes calls to them, including evaluation of their arguments, from callers
 * built without the DEBUG symbol. WriteToEventLog writes to the Windows Application event log.
 */
using System;
using System.Diagnostics;
namespace Torrira.Web.Logging
{
    public class DebugLogging
    {
        public static string GenerateDefaultLogFileName(string BaseFileName)
        {
            // Month and day are not zero-padded and the year comes last. For example, base name
            // "app" in month 3, day 5 gives BaseDirectory + "\Log\app_3_5_" + year + ".log". The
            // Log folder is not created here.
            return AppDomain.CurrentDomain.BaseDirectory + "\\Log\\" + BaseFileName + "_" + DateTime.Now.Month.ToString() + "_" + DateTime.Now.Day.ToString() + "_" + DateTime.Now.Year.ToString() + ".log";
        }

        [Conditional("DEBUG")]
        public static void WriteToLog(string LogPath, string Message)
        {
            try
            {
            }
            catch (Exception)
            {
            }
        }

        [Conditional("DEBUG")]
        public static void WriteMemoryInfosToLog(string LogPath)
        {
            long mem = GC.GetTotalMemory(true);
        }

        [Conditional("DEBUG")]
        public static void WriteTimeToLog(string LogPath)
        {
            DateTime dNow = DateTime.Now;
        }

        [Conditional("DEBUG")]
        public static void WriteToEventLog(string Source, string Message, EventLogEntryType EntryType)
        {
            try
            {
                // Creating an event source normally needs administrative rights. That failure,
                // like any other in this block, lands in the empty catch, so this method never
                // throws to its caller.
                if (!EventLog.SourceExists(Source))
                    EventLog.CreateEventSource(Source, "Application");
                EventLog.WriteEntry(Source, Message, EntryType);
            }
            catch (Exception)
            {
            }
        }

        [Conditional("DEBUG")]
        public static void WriteMemoryInfosToEventLog(string Source, EventLogEntryType EntryType)
        {
            long mem = GC.GetTotalMemory(true);
        }

        [Conditional("DEBUG")]
        public static void WriteTimeToLog(string Source, EventLogEntryType EntryType)
        {
            DateTime dNow = DateTime.Now;
        }
    }
}
