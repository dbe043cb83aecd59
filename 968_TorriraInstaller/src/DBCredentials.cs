/*
 * Holds the parts of a SQL Server connection (server, instance, port, catalog, user, password and
 * security flags) and converts between them and a connection string. GenerateConnectionString and
 * GetDataSource compose the server part the same way: server, then \instance, then ,port unless
 * the port is 1433. GenerateConnectionString can pass its result through BaseTools.VxMethod1.
 * ReadConnectionString works in reverse: it resets the fields to the SetDefaultValues defaults,
 * optionally passes the text through BaseTools.VxMethod2, then splits it back into fields.
 */
using System;

namespace Torrira.Installer
{
    public class DBCredentials
    {
        #region DECLARATION

        private string userName;
        private string userPassword;
        private string initialCatalog;
        private string dataSource;
        private string port;
        private bool trustedConnection;
        private bool persistedSecurity;
        private string applicationName;
        private string sqlInstance;

        #endregion DECLARATION

        #region CONSTRUCTOR

        public DBCredentials()
        {
            SetDefaultValues();
        }

        /// <summary>
        /// Starts every string at empty rather than null and both flags at false, so the Trim calls
        /// in the generators do not fail on a new object. ApplicationName defaults to a fixed name.
        /// </summary>
        private void SetDefaultValues()
        {
            userName = string.Empty;
            userPassword = string.Empty;
            initialCatalog = string.Empty;
            sqlInstance = string.Empty;
            dataSource = string.Empty;
            port = string.Empty;
            trustedConnection = false;
            persistedSecurity = false;
            applicationName = "Torrira";
        }

        #endregion CONSTRUCTOR

        #region PROPERTIES

        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }

        public string UserPassword
        {
            get { return userPassword; }
            set { userPassword = value; }
        }

        public string InitialCatalog
        {
            get { return initialCatalog; }
            set { initialCatalog = value; }
        }

        /// <summary>
        /// The getter trims surrounding whitespace and passes null through, so readers see " db1 "
        /// as "db1" while the field keeps the raw value.
        /// </summary>
        public string DataSource
        {
            get
            {
                if (dataSource != null)
                {
                    return dataSource.Trim();
                }
                return null;
            }
            set { dataSource = value; }
        }

        /// <summary>
        /// Trimmed and null-preserving like DataSource; an empty value adds nothing to the server
        /// part.
        /// </summary>
        public string Instance
        {
            get
            {
                if (sqlInstance != null)
                {
                    return sqlInstance.Trim();
                }
                return null;
            }
            set
            {
                sqlInstance = value;
            }
        }

        public bool TrustedConnection
        {
            get { return trustedConnection; }
            set { trustedConnection = value; }
        }

        public bool PersistedSecurity
        {
            get { return persistedSecurity; }
            set { persistedSecurity = value; }
        }

        /// <summary>
        /// Kept as text; "1433" and empty are both left out of the composed server part.
        /// </summary>
        public string Port
        {
            get { return port; }
            set { port = value; }
        }

        public string ApplicationName
        {
            get { return applicationName; }
            set { applicationName = value; }
        }

        #endregion PROPERTIES

        #region PUBLIC METHODS

        /// <summary>
        /// Full form, with Persist Security Info and Trusted_Connection included.
        /// </summary>
        public string GenerateConnectionString(bool _enc)
        {
            return GenerateConnectionString(_enc, false);
        }

        /// <summary>
        /// Returns an empty string when the trimmed DataSource or UserName is blank. Otherwise it
        /// builds the server part and formats a string with a 120-second connection timeout. Single
        /// quotes in the password are doubled so the value fits its quotes: password a'b is written
        /// as Password='a''b'. DataSource "db1", Instance "SQLEXPRESS" and Port "1500" give Data
        /// Source=db1\SQLEXPRESS,1500. _bareMinimum drops the two flag keys. ApplicationName is
        /// never written, and flags print as True or False.
        /// </summary>
        public string GenerateConnectionString(bool _enc, bool _bareMinimum)
        {
            string sRes = string.Empty;
            var sDataSource = DataSource;
            // sDebugStep records each stage, with the password masked as ***, and goes into the
            // messages of the exceptions thrown below.
            string sDebugStep = "";

            try
            {
                // A null DataSource or UserName throws NullReferenceException here, which the
                // outer catch wraps like any other failure.
                if (sDataSource.Trim().Length == 0 || this.UserName.Trim().Length == 0)
                {
                    return string.Empty;
                }

                sDebugStep += string.Format("1 DataSource = [{0}];", sDataSource);
                if (!string.IsNullOrEmpty(Instance))
                {
                    sDataSource = sDataSource + @"\" + Instance;
                }
                sDebugStep += string.Format("2 DataSource = [{0}];", sDataSource);
                if (!string.IsNullOrEmpty(Port) && string.Compare(Port, "1433") != 0)
                {
                    sDataSource = sDataSource + "," + Port;
                }
                sDebugStep += string.Format("3 DataSource = [{0}];", sDataSource);

                sDebugStep += string.Format("4 InitialCatalog = [{0}];", this.InitialCatalog);
                sDebugStep += string.Format("5 UserName = [{0}];", this.UserName);
                sDebugStep += string.Format("6 UserPassword = [{0}];", string.IsNullOrEmpty(this.UserPassword) ? "" : "***");
                sDebugStep += string.Format("7 PersistedSecurity = [{0}];", this.PersistedSecurity);
                sDebugStep += string.Format("8 TrustedConnection = [{0}];", this.TrustedConnection);

                if (_bareMinimum)
                {
                    sRes = string.Format(@"Connection Timeout=120;Data Source={0};Initial Catalog={1};User Id={2};Password='{3}'",
                        sDataSource, this.InitialCatalog, this.UserName, this.UserPassword.Replace("'", "''"));
                }
                else
                {
                    sRes = string.Format(@"Connection Timeout=120;Data Source={0};Initial Catalog={1};User Id={2};Password='{3}';Persist Security Info={4};Trusted_Connection={5}",
                       sDataSource, this.InitialCatalog, this.UserName, this.UserPassword.Replace("'", "''"), this.PersistedSecurity, this.TrustedConnection);
                }

                // The logged copy replaces the exact quoted password text with ***, using the same
                // quote doubling as the real string so the match succeeds.
                sDebugStep += string.Format("9 _connstring = [{0}];",
                    string.IsNullOrEmpty(this.UserPassword) ? sRes : sRes.Replace("Password='" + this.UserPassword.Replace("'", "''") + "'", "Password='***'"));

                // VxMethod1's bool result is not checked: when it reports false, sRes keeps the
                // unprocessed text. An exception restores sRes and is rethrown, then the outer
                // catch wraps it a second time.
                if (_enc)
                {
                    string sPrevious = sRes;
                    try
                    {
                        Torrira.Installer.BaseTools.VxMethod1(sRes, out sRes);
                    }
                    catch (Exception ex)
                    {
                        sRes = sPrevious;
                        throw new Exception(string.Format("GenerateConnectionString ENCRYPTION (Datasource = {0}) encryption failed with exception: {1}", sDebugStep, ex.Message), ex);
                    }
                }

                return sRes;
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("GenerateConnectionString (_DebugStep = {0})  exception: {1}", sDebugStep, ex.Message), ex);
            }
        }

        /// <summary>
        /// Builds the same server part as GenerateConnectionString, such as "db1\SQLEXPRESS,1500".
        /// It also returns empty when the user name is blank, although the user name is not part of
        /// the result.
        /// </summary>
        public string GetDataSource()
        {
            string sRes = string.Empty;
            var sDataSource = DataSource;

            try
            {
                if (sDataSource.Trim().Length == 0 || this.UserName.Trim().Length == 0)
                {
                    return string.Empty;
                }

                if (!string.IsNullOrEmpty(Instance))
                {
                    sDataSource = sDataSource + @"\" + Instance;
                }

                if (!string.IsNullOrEmpty(Port) && string.Compare(Port, "1433") != 0)
                {
                    sDataSource = sDataSource + "," + Port;
                }

                return sDataSource;
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("GetDataSource exception: {0}", ex.Message), ex);
            }
        }

        /// <summary>
        /// Parses a connection string back into fields after resetting them, so any key absent from
        /// the text ends at its default. Each ';' item is split on '=' and used only when that
        /// yields exactly two parts, so an item whose value contains '=' is skipped. Keys are
        /// matched trimmed and case-insensitively; values are stored as written. Unknown keys such
        /// as Connection Timeout are ignored.
        /// </summary>
        public void ReadConnectionString(string _connectionString, bool _enc)
        {
            string sValue;
            int iIndex;
            string[] arrParameterItem, arrParameters;

            this.SetDefaultValues();

            // If VxMethod2 reports false, the out argument receives the input, so parsing goes on
            // with the text as given.
            if (_enc)
            {
                BaseTools.VxMethod2(_connectionString, out _connectionString);
            }

            arrParameters = _connectionString.Split(';');

            foreach (string sParameter in arrParameters)
            {
                arrParameterItem = sParameter.Split('=');
                if (arrParameterItem.Length == 2)
                {
                    sValue = arrParameterItem[0];
                    string sValue2 = arrParameterItem[1];

                    iIndex = 0;
                    switch (sValue.Trim().ToLower())
                    {
                        // The port is split off at the first comma before the instance at the
                        // first backslash, the reverse of the composed order:
                        // "db1\SQLEXPRESS,1500" gives Port "1500", Instance "SQLEXPRESS" and
                        // DataSource "db1".
                        case "data source":

                            iIndex = sValue2.IndexOf(',');
                            if (iIndex != -1)
                            {
                                this.Port = sValue2.Substring(iIndex + 1);
                                sValue2 = sValue2.Substring(0, iIndex);
                            }

                            iIndex = sValue2.IndexOf('\\');
                            if (iIndex != -1)
                            {
                                this.Instance = sValue2.Substring(iIndex + 1);
                                sValue2 = sValue2.Substring(0, iIndex);
                            }

                            this.DataSource = sValue2;
                            break;

                        case "initial catalog":
                            this.InitialCatalog = sValue2;
                            break;

                        case "user":
                        case "user id":
                            this.UserName = sValue2;
                            break;

                        case "password":
                            this.userPassword = sValue2;
                            break;

                        // bool.TryParse accepts only true or false text, ignoring case, and leaves
                        // false for anything else.
                        case "persist security info":
                            {
                                bool blValue = false;
                                bool.TryParse(sValue2, out blValue);
                                this.PersistedSecurity = blValue;
                                break;
                            }
                        // Integrated Security sets the same flag; a value such as SSPI fails
                        // bool.TryParse and sets TrustedConnection to false.
                        case "integrated security":
                        case "trusted_connection":
                            {
                                bool blValue = false;
                                bool.TryParse(sValue2, out blValue);
                                this.TrustedConnection = blValue;
                                break;
                            }
                        case "application name":
                            {
                                this.ApplicationName = sValue2;
                                break;
                            }
                    }
                }
            }
        }

        #endregion PUBLIC METHODS
    };
}
