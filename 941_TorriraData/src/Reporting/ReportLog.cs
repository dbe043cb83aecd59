/*
 * Every caller reads the same static NLog logger, created once at type initialization, and the
 * getter holds a private lock only while returning that reference.
 */
using System; 
using System.Data.SqlClient;
using NLog;

namespace Torrira.Data.Reporting
{
    /// <summary>
    /// Gives shared access to the "TorriraReporting" NLog logger.
    /// </summary>
    public class ReportLog
    {
        private static readonly Logger logger = LogManager.GetLogger("TorriraReporting");
        private static readonly object Object = new object();

        public static Logger Logger
        {
            get
            {
                lock (Object)
                    return logger;
            }
        }

    }
}
