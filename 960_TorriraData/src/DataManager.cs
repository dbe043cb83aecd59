/*
 * Holds process-wide static settings for the data layer and hands out one shared instance of each
 * data-access class. Initialize stores the application name and the system connection string.
 * CreateNewConnection builds SqlConnections from that string, and UserData calls it;
 * SynchronizationData reads DBConnectionString and ApplicationName directly. Each data-access
 * property creates its instance on first read under instanceLock, so every later caller gets the
 * same object, and a derived class can replace that object through the protected setter. The VIC
 * and reporting connection strings are separate settings that must be assigned before their
 * getters are read.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using NLog;

namespace Torrira.Data {
    /// <summary>
    /// DataManager
    /// </summary>
    public class DataManager {

        #region  --- Members ---
        /// <summary>
        /// The single lock shared by Initialize, by the first creation inside every lazy data
        /// property and by every protected setter, so creating one instance and replacing another
        /// never run at the same time.
        /// </summary>
        private static readonly object instanceLock = new object();

        // datamanager parameters
        private static string applicationName = "TorriraApplication";
        /// <summary>
        /// Each of these fields stays null until its property is first read; the property then
        /// fills it once through the class's CreateInstance.
        /// </summary>
        private static SecurityData securityData = null;
        private static ProjectData projectData = null;
        private static QuestionnaireData questionnaireData = null;
        private static UserData userData = null;
        private static MailData mailData = null;
        private static SynchronizationData synchronizationData = null;
        private static GlobalizationData globalizationData = null;
        private static VariableData variableData = null;
        private static FileManagementData fileManagementData = null;
        private static ReportingData reportingData = null;

        // database connection strings
        private static string torriraSystemDBConnectionString = "";
        /// <summary>
        /// Unlike the system string, which Initialize sets, these two are filled only through their
        /// public setters, and their getters throw while they are still null or empty.
        /// </summary>
        private static string vicDBConnectionString = "";
        private static string reportingDBConnectionString = "";
        #endregion

        #region  --- Constructors ---

        #endregion

        #region --- Methods ---

        /// <summary>
        /// Must run before TorriraSystemDBConnectionString is read, because that getter throws
        /// while the field is empty. Both arguments are checked before the lock is taken, so a null
        /// or empty value throws without changing either stored setting. A second call overwrites
        /// both.
        /// </summary>
        public static void Initialize(string _applicationName, string _dbConnectionString) {
            if (string.IsNullOrEmpty(_applicationName)) {
                throw new Exception("_application name cannot be null when initializing Torrira.Data.DataManager of Torrira.Framework");
            }

            if (string.IsNullOrEmpty(_dbConnectionString)) {
                throw new Exception("_dbConnectionString name cannot be null when initializing Torrira.Data.DataManager of Torrira.Framework");
            }

            lock (instanceLock) {
                applicationName = _applicationName;
                torriraSystemDBConnectionString = _dbConnectionString;
            }
        }

        /// <summary>
        /// Finds the tblObjects row whose Name equals the container type and whose parent tblPages
        /// row has the given context id in StaticValue and matches the fixed Kind and Name filters,
        /// then returns its k_id. string.Format writes the enum into the SQL by its member name and
        /// writes the context id as decimal digits. With no matching row, or a NULL id, the method
        /// returns 0, so 0 means not found.
        /// </summary>
        public static int GetContainerId(int _contextId, ContainerTypes _containerType) {
            NLog.LogManager.GetLogger("Torrira.Framework").Trace("GetContainerId _contextId={0} _containerType={1}", _contextId, _containerType);
            // The connection string comes from DBConnectionString, and the using block disposes
            // the connection even when the query throws.
            using (SqlConnection conn = DataManager.CreateNewConnection()) {
                conn.Open();
                Object result = new SqlCommand(string.Format("SELECT TOP 1 tblObjects.k_id as PortalsCtnrId \n " +
                    "FROM tblObjects \n " +
                    "     JOIN tblPages ON tblPages.k_id = tblObjects.ParentId \n" +
                    "                    AND tblPages.Kind=10025 \n " +
                    "                    AND tblPages.Name='USMId' \n" +
                    "                    and tblPages.StaticValue={0}\n" +
                    "WHERE tblObjects.Name = '{1}'", _contextId, _containerType), conn).ExecuteScalar();
                // The (int) cast expects k_id to come back as an int; any other boxed type throws
                // InvalidCastException.
                if (result != null && result != DBNull.Value) {
                    return (int)result;
                } else {
                    return 0;
                }
            }
        }

        #endregion

        #region  --- Properties ---

        /// <summary>
        /// Returns the built-in default name until Initialize replaces it. SynchronizationData uses
        /// this value to filter log rows.
        /// </summary>
        public static string ApplicationName {
            get {
                return applicationName;
            }
        }

        /// <summary>
        /// Double-checked lazy creation. The outer null test skips the lock once the instance
        /// exists. The inner test stops a thread that was waiting on the lock from creating a
        /// second instance. Every data property below repeats this pattern.
        /// </summary>
        public static SecurityData SecurityData {
            get {
                if (securityData == null) {
                    lock (instanceLock) {
                        if (securityData == null) {
                            securityData = SecurityData.CreateInstance();
                        }
                    }
                }

                return securityData;
            }

            // Assigning under the lock lets a derived class install a substitute instance. Later
            // reads return that substitute instead of creating a new one.
            protected set {
                lock (instanceLock) {
                    securityData = value;
                }
            }
        }

        public static ProjectData ProjectData {
            get {
                if (projectData == null) {
                    lock (instanceLock) {
                        if (projectData == null) {
                            projectData = ProjectData.CreateInstance();
                        }
                    }
                }

                return projectData;
            }

            protected set {
                lock (instanceLock) {
                    projectData = value;
                }
            }
        }

        public static QuestionnaireData QuestionnaireData {
            get {
                if (questionnaireData == null) {
                    lock (instanceLock) {
                        if (questionnaireData == null) {
                            questionnaireData = QuestionnaireData.CreateInstance();
                        }
                    }
                }

                return questionnaireData;
            }

            protected set {
                lock (instanceLock) {
                    questionnaireData = value;
                }
            }
        }        

        public static UserData UserData {
            get {
                if (userData == null) {
                    lock (instanceLock) {
                        if (userData == null) {
                            userData = UserData.CreateInstance();
                        }
                    }
                }

                return userData;
            }

            // UserData has a protected constructor and virtual query methods, so a subclass of it
            // can be installed here, and every caller of DataManager.UserData will then use the
            // subclass.
            protected set {
                lock (instanceLock) {
                    userData = value;
                }
            }
        }

        public static MailData MailData {
            get {
                if (mailData == null) {
                    lock (instanceLock) {
                        if (mailData == null) {
                            mailData = Data.MailData.CreateInstance();
                        }
                    }
                }

                return mailData;
            }

            protected set {
                lock (instanceLock) {
                    mailData = value;
                }
            }
        }

        public static SynchronizationData SynchronizationData {
            get {
                if (synchronizationData == null) {
                    lock (instanceLock) {
                        if (synchronizationData == null) {
                            synchronizationData = Data.SynchronizationData.CreateInstance();
                        }
                    }
                }

                return synchronizationData;
            }

            protected set {
                lock (instanceLock) {
                    synchronizationData = value;
                }
            }
        }

        public static GlobalizationData GlobalizationData {
            get {
                {
                    if (globalizationData == null) {
                        lock (instanceLock) {
                            if (globalizationData == null) {
                                globalizationData = Data.GlobalizationData.CreateInstance();
                            }
                        }
                    }

                    return globalizationData;
                }
            }

            protected set {
                lock (instanceLock) {
                    globalizationData = value;
                }
            }
        }        
        
        public static VariableData VariableData {
            get {
                if (variableData == null) {
                    lock (instanceLock) {
                        if (variableData == null) {
                            variableData = Data.VariableData.CreateInstance();
                        }
                    }
                }

                return variableData;
            }

            protected set {
                lock (instanceLock) {
                    variableData = value;
                }
            }
        }

        public static FileManagementData FileManagementData {
            get {
                if (fileManagementData == null) {
                    lock (instanceLock) {
                        if (fileManagementData == null) {
                            fileManagementData = Data.FileManagementData.CreateInstance();
                        }
                    }
                }

                return fileManagementData;
            }

            protected set {
                lock (instanceLock) {
                    fileManagementData = value;
                }
            }
        }

        public static ReportingData ReportingData {
            get {
                if (reportingData == null) {
                    lock (instanceLock) {
                        if (reportingData == null) {
                            reportingData = Data.ReportingData.CreateInstance();
                        }
                    }
                }

                return reportingData;
            }

            protected set {
                lock (instanceLock) {
                    reportingData = value;
                }
            }
        }
        #endregion

        #region --- Properties ---

        /// <summary>
        /// Returns the stored system string without the check that TorriraSystemDBConnectionString
        /// performs. Before Initialize it therefore yields the unset default instead of throwing.
        /// CreateNewConnection and SynchronizationData read this property.
        /// </summary>
        public static string DBConnectionString {
            get {
                return torriraSystemDBConnectionString;
            }
        }
        #endregion

        #region  --- Database Connection Properties ---

        /// <summary>
        /// Reading throws until Initialize or this setter has stored a non-empty string. The setter
        /// accepts any value, including an empty one, and an empty value makes the getter throw
        /// again.
        /// </summary>
        public static string TorriraSystemDBConnectionString {
            get {
                if (string.IsNullOrEmpty(torriraSystemDBConnectionString)) {
                    throw new Exception("You need to call Initialize on Torrira.Data.DataManager before you can use it.");
                }

                return torriraSystemDBConnectionString;
            }
            set {
                torriraSystemDBConnectionString = value;
            }
        }

        /// <summary>
        /// Has no default; assign it before reading it, because the getter throws while the value
        /// is null or empty.
        /// </summary>
        public static string VICDBConnectionString {
            get {
                if (string.IsNullOrEmpty(vicDBConnectionString)) {
                    throw new Exception("You need to set the VICDBConnectionString on Torrira.Data.DataManager before you can use it.");
                }

                return vicDBConnectionString;
            }
            set {
                vicDBConnectionString = value;
            }
        }

        /// <summary>
        /// Same rule as VICDBConnectionString: the getter throws until a non-empty reporting string
        /// has been assigned.
        /// </summary>
        public static string ReportingDBConnectionString {
            get {
                if (string.IsNullOrEmpty(reportingDBConnectionString)) {
                    throw new Exception("You need to set the ReportingDBConnectionString on Torrira.Data.DataManager before you can use it.");
                }

                return reportingDBConnectionString;
            }
            set {
                reportingDBConnectionString = value;
            }
        }
        #endregion

        #region  --- Create Sql Connection ---

        /// <summary>
        ///     CreateNewConnection will create a new SqlConnection.
        ///	    WARNING! Remember to call DataManager.CloseConnection(conn); in a finally block
        ///	    when the connection is no longer used
        /// </summary>
        /// <returns>SqlConnection instance</returns>
        public static SqlConnection CreateNewConnection() {
            // Builds the connection but does not open it. Callers open it themselves, then either
            // dispose it, as UserData does with using blocks, or close it through CloseConnection.
            return new SqlConnection(DBConnectionString);
        }

        /// <summary>
        ///     CreateNewConnection will create a new SqlConnection.
        ///	    WARNING! Remember to call DataManager.CloseConnection(conn); in a finally block
        ///	    when the connection is no longer used
        /// </summary>
        /// <returns>SqlConnection instance</returns>
        public static SqlConnection CreateNewConnection(string _connectionString) {
            // Rejects null and empty strings here, before a connection object exists, instead of
            // failing later when the connection is opened.
            if (string.IsNullOrEmpty(_connectionString)) {
                throw new Exception("Cannot use an empty _connectionString");
            }

            return new SqlConnection(_connectionString);
        }
        #endregion

        #region  --- CloseConnection ---

        /// <summary>
        ///	    CloseConnection will closeSqlConnection if it is not already closed 
        /// </summary>
        /// <param name="_conn"></param>
        public static void CloseConnection(SqlConnection _conn) {
            // Ignores both a null connection and one that is already closed, so it can sit in a
            // finally block even when the variable was never assigned; GetTimeZoneLabels relies on
            // this.
            if (_conn != null && _conn.State != ConnectionState.Closed) {
                _conn.Close();
            }
        }
        #endregion


    }
}
