/*
 * Holds the connection settings of one SQL Server and turns them into an ADO.NET connection
 * string. The values start as empty strings, port 1433 and SQL authentication, and each Set method
 * overwrites one of them. GetConnectionString reads the fields only when it is called, so a
 * setting changed later shows up in the next string built.
 */
using System;
using System.Data.SqlClient;

namespace Torrira.Common.Sql
{
    /// <summary>
    /// Connection settings of one SQL Server, filled by DirectoryServer.VxSQLServer from its page
    /// properties.
    /// </summary>
    [Serializable]
    public class SqlServer : ISqlServer
    {
        private string hostName = "";
        private string namedInstance = "";
        /// <summary>
        /// 1433 is the SQL Server default port and is left out of the data source; a port of zero
        /// or less is left out too.
        /// </summary>
        private int port = 1433;
        private string userName = "";
        private string password = "";
        private bool useWindowsAuthentication;
        private string systemDatabase = "";

        public string HostName() { return hostName; }
        public string NamedInstance() { return namedInstance; }
        public int Port() { return port; }
        public string UserName() { return userName; }
        public string Password() { return password; }
        public bool UseWindowsAuthentication() { return useWindowsAuthentication; }
        public string SystemDatabase() { return systemDatabase; }

        public void SetHostName(string _value) { hostName = _value; }
        public void SetNamedInstance(string _value) { namedInstance = _value; }
        public void SetPort(int _value) { port = _value; }
        public void SetUserName(string _value) { userName = _value; }
        public void SetPassword(string _value) { password = _value; }
        public void SetUseWindowsAuthentication(bool _value) { useWindowsAuthentication = _value; }
        public void SetSystemDatabase(string _value) { systemDatabase = _value; }

        public string GetConnectionString(string _database)
        {
            // Pooling is on unless a caller uses the two-argument overload.
            return GetConnectionString(_database, true);
        }

        /// <summary>
        /// The data source is the host, then \instance unless the host names one, then ,port
        /// unless it is 1433; a host that holds a comma already carries its port and is used as it is.
        /// </summary>
        public string GetConnectionString(string _database, bool _pooling)
        {
            string dataSource = hostName;
            // Example: host "db01", instance "SALES" and port 1500 give db01\SALES,1500; host
            // "db01,1600" is used unchanged, and the instance and port are ignored.
            if (dataSource.IndexOf(',') == -1)
            {
                if (dataSource.IndexOf('\\') == -1 && !string.IsNullOrEmpty(namedInstance))
                    dataSource += "\\" + namedInstance;
                if (port > 0 && port != 1433)
                    dataSource += "," + port;
            }
            // The builder escapes each value it writes, so a password that holds ; or = cannot
            // split the connection string.
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
            builder.DataSource = dataSource;
            builder.InitialCatalog = _database ?? "";
            if (useWindowsAuthentication)
                builder.IntegratedSecurity = true;
            else
            {
                // Only SQL authentication writes the user and password; with Windows
                // authentication they are left out even when they are set.
                builder.UserID = userName;
                builder.Password = password;
            }
            builder.Pooling = _pooling;
            return builder.ConnectionString;
        }
    }
}
