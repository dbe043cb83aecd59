/*
 * Gives access to the reporting database. Instances come only from CreateInstance.
 * GetReportFolderTree logs its arguments at trace level and gets a connection built from the
 * reporting connection string. It then passes that connection to DataManager.CloseConnection in a
 * finally block, whatever the body does.
 */
#region

using System;
using System.Data;
using System.Data.SqlClient;
using NLog;

#endregion

namespace Torrira.Data
{
    /// <summary>
    /// Class with methods that execute all the reporting calls to the database
    /// </summary>
    public class ReportingData
    {
        #region Constructors

        /// <summary>
        /// protected to ensure it doesn not create instance directly
        /// </summary>
        protected ReportingData()
        {

        }

        /// <summary>
        /// Create instance of object
        /// </summary>
        /// <returns></returns>
        internal static ReportingData CreateInstance()
        {
            return new ReportingData();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Uses DataManager.ReportingDBConnectionString rather than the default connection used by
        /// the other data classes.
        /// </summary>
        private SqlConnection CreateNewConnection()
        {
            return DataManager.CreateNewConnection(DataManager.ReportingDBConnectionString);
        }

        /// <summary>
        /// With no explicit values, the members are numbered 0 to 9 in the order listed.
        /// </summary>
        public enum ReportTypes
        {
            Productivity,
            Questionnaire,
            Quotas,
            CallResult,
            Monitoring,
            OpenEnd,
            CrossTab,
            CapiTracking,
            PauseTime,
            CallInbound
        }

        public virtual DataTable GetReportFolderTree(int _userId, int _contextId)
        {
            Logger logger = LogManager.GetLogger("Torrira.Framework");
            logger.Trace("GetReportFolderTree _userId={0} _contextId={1}", _userId, _contextId);

            // The connection is created before the try block, so the finally block always has a
            // connection to close.
            SqlConnection conn = CreateNewConnection();
            try
            {
                throw new NotImplementedException("Wrote this code as example, SP not written");
            }
            finally
            {
                DataManager.CloseConnection(conn);
            }
        }

        #endregion
    }
}
