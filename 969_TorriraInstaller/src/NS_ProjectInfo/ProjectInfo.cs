/*
 * Holds a project's ID, name, context ID and SQL Server connection details as a plain mutable
 * record. Each property reads and writes its backing field directly, without checks.
 */
using Torrira.Installer.NS_SqlServerInfo;

namespace Torrira.Installer.NS_ProjectInfo
{
    public  class ProjectInfo
    {
        private int projectID;

        private string projectName;

        private int contextID;


        /// <summary>
        /// Stays null until ProjectSqlServerInfo is set, because the constructor does not create
        /// one.
        /// </summary>
        SqlServerInfo projectSqlServerInfo;

        public int ProjectID
        {
            get { return projectID; }
            set { projectID = value; }
        }
        public string ProjectName
        {
            get { return projectName; }
            set { projectName = value; }
        }

        public int ProjectContextID
        {
            get { return contextID; }
            set { contextID = value; }
        }
        public SqlServerInfo ProjectSqlServerInfo
        {
            get { return projectSqlServerInfo; }
            set { projectSqlServerInfo = value; }
        }

        public ProjectInfo()
        { 
        }
    }
}
