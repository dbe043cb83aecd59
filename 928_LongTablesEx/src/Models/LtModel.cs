/*
 * Serves lookup-table data for a web request as DataSets held in the ASP.NET cache, with table,
 * ordering, filter and connection details read from the query string. A request names either a
 * "database\table" pair, which is queried with settings from app configuration, or a connection
 * string and command text carried inside an encoded "Request" parameter. GetDataSet picks the
 * mode, the two loader methods query SQL Server on a cache miss, and every cache operation goes
 * through one key builder. The decoded request is kept in a static field that GetValueRequest
 * reuses across calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using System.Linq;
using System.Web;
using System.Configuration;
using System.Text;
using System.Runtime.InteropServices;

namespace LongTablesEx.Models
{
    public class ViewModel
    {
        public int MaxAnswer { get; set; }
        public string SelectionCount { get; set; }
        public string CodeField { get; set; }
        public string DefaultCodeSearchField { get; set; }
        public string SessionCashName { get; set; }
        
    }

    public static class LtModel
    {
        public const string PageSize = "PageSize";
        public const string OrderBy = "OrderBy";
        public const string ClearCache = "ClearCache";
        public const string TableName = "TableName";
        public const string Question = "question";
        public const string Filter = "filter";
        public const string Language = "language";
        public const string Codefield = "codefield";
        public const string Labelfield = "labelfield";
        public const string Selections = "selections";
        public const string HideCodes = "hideCodes";
        public const string ColumnsWidth = "ColumnsWidth";
        public const string Request = "Request";
        public const string MaxAnswer = "maxAnswer";
        /// <summary>
        /// These three are prefixes of "{Key=value}" segments inside the decoded Request parameter,
        /// and GetValueRequest searches for them with the opening brace included.
        /// </summary>
        public const string TimeStamp = "{TimeStamp=";
        public const string ConnectionString = "{ConnectionString=";
        public const string CommandText = "{CommandText=";
        public static string DefaultCodeField = "CODE";
        public static string DefaultLabelField = "LABEL";
        public static string DefaultCodeSearchField = "CODE";
        public static string DefaultLabelSearchField = "LABEL";
        public static string LookupTableDataSet = "LookupTableDataSet";

        /// <summary>
        /// Static, so it is shared by all requests in the process: once GetParameterValue(Request)
        /// fills it, GetValueRequest reuses it instead of decoding again.
        /// </summary>
        public static string RequestString = "";

        /// <summary>
        /// The wrapper methods VxMethod2 and VxMethod1 call these native functions with a
        /// caller-sized output buffer and treat a return of 0 as failure.
        /// </summary>
        [DllImport("TorriraString.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int Method_2(string _sIn, [Out]StringBuilder _lpBuffer, uint _outSize);

        [DllImport("TorriraString.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int Method_1(string _sIn, [Out]StringBuilder _lpBuffer, uint _outSize);

        /// <summary>
        /// Appends the time elapsed since the cached "TraceDateTime" value. If that entry is
        /// missing, Convert.ToDateTime(null) yields DateTime.MinValue, so the elapsed span is
        /// measured from that value.
        /// </summary>
        public static void WriteToTrace(HttpContextBase context, string log)
        {
            context.Trace.Write(
                string.Format("{0} {1}", log, DateTime.Now - Convert.ToDateTime(HttpContext.Current.Cache["TraceDateTime"]))
                );

        }

        /// <summary>
        /// Returns the value of the requested URL parameter, or its default when the parameter is missing.
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string GetParameterValue(string key)
        {
            // Each known key falls back to a fixed or configured default when the query string
            // lacks it. Any other key, including the brace prefixes, returns null.
            switch (key)
            {
                case PageSize:

                    return HttpContext.Current.Request.QueryString[PageSize] ?? ConfigurationManager.AppSettings["maxpagesize"];

                // OrderBy has no query parameter of its own: it sorts by the requested code field,
                // or by DefaultCodeSearchField when that is absent or empty.
                case OrderBy:
                    if (!string.IsNullOrEmpty(HttpContext.Current.Request.QueryString[Codefield])) return HttpContext.Current.Request.QueryString[Codefield];
                    else return DefaultCodeSearchField;

                case ClearCache:
                    return HttpContext.Current.Request.QueryString[ClearCache] ?? "0";

                case TableName:
                    return HttpContext.Current.Request.QueryString[TableName] ?? "";

                case Question:
                    return HttpContext.Current.Request.QueryString[Question] ?? "BLANK";

                case Filter:
                    return HttpContext.Current.Request.QueryString[Filter] ?? "";

                case Language:
                    return HttpContext.Current.Request.QueryString[Language] ?? "";

                case Codefield:
                    return HttpContext.Current.Request.QueryString[Codefield] ?? "CODE";
                case Labelfield:
                    return HttpContext.Current.Request.QueryString[Labelfield] ?? "LABEL";

                case Selections:
                    return HttpContext.Current.Request.QueryString[Selections] ?? "";

                case HideCodes:
                    return HttpContext.Current.Request.QueryString[HideCodes] ?? "0";

                case ColumnsWidth:
                    return HttpContext.Current.Request.QueryString[ColumnsWidth] ?? "";

                case MaxAnswer:
                    return HttpContext.Current.Request.QueryString[MaxAnswer] ?? "1";

                case Request:
                    // The raw parameter goes through VxMethod2 and the result is stored in the
                    // static RequestString. If the native call fails, VxMethod2 hands back the raw
                    // text unchanged.
                    VxMethod2(HttpContext.Current.Request.QueryString[Request] ?? "", out RequestString);
                    return RequestString;

                default:
                    return null;
            }
        }

        /// <summary>
        /// Returns the value of one "{Key=value}" segment. For example,
        /// "{TimeStamp=5}{CommandText=SELECT 1}" split on '}' gives "{TimeStamp=5",
        /// "{CommandText=SELECT 1" and "". Searching with key "{CommandText=" finds the second
        /// piece, and removing the key leaves "SELECT 1". A key that is not present yields "".
        /// </summary>
        public static string GetValueRequest(string key)
        {
            string requestString = !string.IsNullOrEmpty(RequestString) ? RequestString : GetParameterValue(Request);

            RequestString = requestString;
            string requestAsString = requestString;
            string[] strValues = requestAsString.Split('}');

            if (!string.IsNullOrEmpty(requestAsString))
                return (Array.Find(strValues, s => s.Contains(key)) ?? "").Replace(key, "");
            else
                return "";

        }

        /// <summary>
        /// Method used to get CacheKey based on connection string and table name
        /// </summary> 
        /// <returns> </returns>
        public static string GetSessionCashName()
        {
            // With neither a connection string nor command text in the request, the database and
            // table come from the TableName parameter. Otherwise the request's own connection
            // string is used.
            string dbName = "";
            string tableName = "";
            if (string.IsNullOrEmpty(GetValueRequest(ConnectionString)) && string.IsNullOrEmpty(GetValueRequest(CommandText)))
            {
                ParseTableName(GetParameterValue(TableName), ref dbName, ref tableName);
            }
            string connectionString = string.IsNullOrEmpty(GetValueRequest(ConnectionString)) && string.IsNullOrEmpty(GetValueRequest(CommandText))
                                        ? GetConnectionString(dbName) : GetValueRequest(ConnectionString);

            string key = "";

            // The table, order and filter arguments follow the same two patterns the loader
            // methods use: (table, order, filter, "") in table mode and (command, "", "", command)
            // in command mode. The key then passes through Encrypt, which copies it unchanged, so
            // GetFromCache(string) can find the entry after Decrypt.
            Encrypt(GetCacheKey(connectionString, // Connection string
                                string.IsNullOrEmpty(tableName) ? GetValueRequest(CommandText) : tableName,   // Table name / Command Text
                                string.IsNullOrEmpty(GetValueRequest(CommandText)) ? GetParameterValue(OrderBy) : "", // orderby
                                string.IsNullOrEmpty(GetValueRequest(CommandText)) ? GetParameterValue(Filter) : "", // filter
                                GetValueRequest(CommandText)), out key);

            return key;
        }
        /// <summary>
        /// Method used to get CacheKey based on connection string and table name, leaving out the password
        /// </summary>
        /// <param name="_connectionstring"></param>
        /// <param name="_tablename"></param>
        /// <returns></returns>
        private static string GetCacheKey(string _connectionstring, string _tablename, string _orderby, string _filter, string commandtext)
        {
            // The password entry is removed before the connection string becomes part of the key,
            // so the key does not carry it.
            DbConnectionStringBuilder connectionStringBuilder = new DbConnectionStringBuilder();
                                      connectionStringBuilder.ConnectionString = _connectionstring;
                                      connectionStringBuilder.Remove("password");

            // The stripping and lowercasing make variants map to one key. For example, the filter
            // "NAME = 'A'" contributes "name=a".
            return (LookupTableDataSet + connectionStringBuilder.ConnectionString + _tablename + _orderby + _filter + commandtext).Replace("'", "").Replace("\"", "").Replace(" ", "").Replace(")", "").Replace("(", "").Replace("%", "").Replace("\\", "").ToLower();
        }
        public static DataSet GetFromCache(string _connectionstring, string _tablename, string _orderby, string _filter, string commandtext)
        {
            string key = GetCacheKey(_connectionstring, _tablename, _orderby, _filter, commandtext);

            return (DataSet)HttpContext.Current.Cache[key];
        }
        // Gets the cached DataSet by its encrypted key.
        public static DataSet GetFromCache(string cashKey)
        {
            string key = "";
            Decrypt(cashKey, out key);
            return (DataSet)HttpContext.Current.Cache[key];
        }
        public static void AddToCache(string _connectionstring, string _tablename, string _orderby, string _filter, string commandtext, object data)
        {
            string key = GetCacheKey(_connectionstring, _tablename, _orderby, _filter, commandtext);
            // Cache.Add does not replace an existing entry, which is why the loaders call
            // RemoveFromCache before this. The entry expires after five minutes without access.
            HttpContext.Current.Cache.Add(key, data, null, System.Web.Caching.Cache.NoAbsoluteExpiration, TimeSpan.FromMinutes(5), System.Web.Caching.CacheItemPriority.Normal, null);
        }

        public static void RemoveFromCache(string _connectionstring, string _tablename, string _orderby, string _filter, string commandtext)
        {
            string key = GetCacheKey(_connectionstring, _tablename, _orderby, _filter, commandtext);
            HttpContext.Current.Cache.Remove(key);
        }

        /// <summary>
        /// Loads the lookup table, from the cache unless the cache is to be cleared
        /// </summary>
        /// <param name="_clearcache"></param>
        /// <param name="_connectionstring"></param>
        /// <param name="_tablename"></param>
        /// <param name="_orderby"></param>
        /// <param name="_filter"></param>
        /// <returns></returns>
        private static DataSet GetLookupTableDataSet(bool _clearcache, string _connectionstring, string _tablename, string _orderby, string _filter)
        {

            DataSet ds;

                // Clearing the cache forces ds to null, so the query below always runs and
                // refreshes the entry.
                if (_clearcache)
                {
                    RemoveFromCache(_connectionstring, _tablename, _orderby, _filter, "");
                    ds = null;
                }
                else
                {
                    ds = GetFromCache(_connectionstring, _tablename, _orderby, _filter, "");
                }

                if (ds == null)
                {
                    SqlConnection connection = new SqlConnection(_connectionstring);

                    // Fill opens and closes the connection itself. _orderby must be non-empty,
                    // because the text always ends with " ORDER BY " followed by it.
                    SqlDataAdapter adapter = new SqlDataAdapter(
                        "SELECT * "
                        + " FROM " + _tablename
                        + (!string.IsNullOrEmpty(_filter) ? string.Format(" WHERE {0}", _filter) : "")
                        + " ORDER BY " + _orderby,
                        connection);

                    ds = new DataSet();

                    adapter.Fill(ds);

                    // These columns are dropped from the first table before the DataSet is cached,
                    // so cached copies never contain them.
                    if (ds.Tables[0].Columns.Contains("INDCODE"))
                    {
                        ds.Tables[0].Columns.Remove("INDCODE");
                    }
                    if (ds.Tables[0].Columns.Contains("INDLABEL"))
                    {
                        ds.Tables[0].Columns.Remove("INDLABEL");
                    }
                    if (ds.Tables[0].Columns.Contains("Id"))
                    {
                        ds.Tables[0].Columns.Remove("Id");
                    }
                    RemoveFromCache(_connectionstring, _tablename, _orderby, _filter, "");

                    AddToCache(_connectionstring, _tablename, _orderby, _filter, "", ds);
                }
            
            
            return ds;
        }
        // Gets the DataSet from a query
        private static DataSet GetLookupTableDataSetEx(bool _clearcache, string _connectionstring, string _commandText)
        {


            // Works like GetLookupTableDataSet but runs the command text as given. The command
            // text serves as both the table argument and the command argument of the cache key.
            DataSet ds;

                if (_clearcache)
                {
                    RemoveFromCache(_connectionstring, _commandText, "", "", _commandText);
                    ds = null;
                }
                else
                {
                    ds = GetFromCache(_connectionstring, _commandText, "", "", _commandText);
                }

                if (ds == null)
                {
                    SqlConnection connection = new SqlConnection(_connectionstring);

                    SqlDataAdapter adapter = new SqlDataAdapter(
                        _commandText, connection);

                    ds = new DataSet();

                    adapter.Fill(ds);

                    RemoveFromCache(_connectionstring, _commandText, "", "", _commandText);

                    AddToCache(_connectionstring, _commandText, "", "", _commandText, ds);
                }
            
            
            return ds;
        }

        /// <summary>
        /// Splits "database\table" at the first backslash. For "MyDb\Codes", pos is 4, giving
        /// "MyDb" and Substring(5, 10 - 4 - 1 = 5) = "Codes". A non-empty name must contain a
        /// backslash: otherwise pos is -1 and Substring(0, -1) throws. Both ref arguments must be
        /// non-null on entry.
        /// </summary>
        public static void ParseTableName(string _fulltablename, ref string _dbname, ref string _tablename)
        {
            if (_dbname == null) throw new ArgumentNullException("_dbname");
            if (_tablename == null) throw new ArgumentNullException("_tablename");

            if (_fulltablename == "")
            {
                _dbname = "";
                _tablename = "";
                return;
            }

            int pos = _fulltablename.IndexOf("\\");
            _dbname = _fulltablename.Substring(0, pos);
            _tablename = _fulltablename.Substring(pos + 1, _fulltablename.Length - pos - 1);
        }

        public static bool VxMethod2(string _sIn, out string _sOut)
        {
            // The output buffer is sized at twice the input length.
            uint lpBufferSize = (uint)(_sIn.Length * 2);

            // On a zero return from the native call the method reports false and hands back the
            // input unchanged. Callers such as GetConnectionString rely on this fallback and
            // ignore the result flag.
            StringBuilder outBuffer = new StringBuilder((int)lpBufferSize);

            _sOut = string.Empty;
            if (Method_2(
                _sIn, outBuffer, lpBufferSize) != 0)
            {
                _sOut = outBuffer.ToString();
                return true;
            }

            _sOut = _sIn;
            return false;
        }

        public static bool VxMethod1(string _sIn, out string _sOut)
        {
            // Same contract as VxMethod2, but calls Method_1: the buffer is twice the input length
            // and the input is returned unchanged on a zero result.
            uint lpBufferSize = (uint)(_sIn.Length * 2);
            
            StringBuilder outBuffer = new StringBuilder((int)lpBufferSize);

            _sOut = string.Empty;
            if (Method_1(_sIn, outBuffer, lpBufferSize) != 0)
            {
                _sOut = outBuffer.ToString();
                return true;
            }

            _sOut = _sIn;
            return false;
        }

        public static bool Decrypt(string _sIn, out string _sOut)
        {
            _sOut = _sIn;

            return true;
        }

        /// <summary>
        /// Copies its input to its output and always reports success, matching Decrypt, so the key
        /// from GetSessionCashName works directly as a cache key.
        /// </summary>
        public static bool Encrypt(string _sIn, out string _sOut)
        {
            _sOut = _sIn;
            return true;
        }

        /// <summary>
        /// Builds a SQL Server connection string from the appSettings entries servername, username,
        /// password, useencryption and usewindowsauthentication. An empty _dbname leaves out
        /// "initial catalog", so the server's default database applies.
        /// </summary>
        public static string GetConnectionString(string _dbname)
        {
            string _servername = ConfigurationManager.AppSettings["servername"];

                bool _useencryption;
                try
                {
                    // A missing "useencryption" setting makes ToLower throw on null, and the catch
                    // then turns encryption off.
                    _useencryption = ConfigurationManager.AppSettings["useencryption"].ToLower() == "true";
                }
                catch
                {
                    _useencryption = false;
                }

                string _username = ConfigurationManager.AppSettings["username"];

                string _password = ConfigurationManager.AppSettings["password"];

                // When enabled, both credentials pass through VxMethod2. Each keeps its configured
                // text if the native call fails.
                if (_useencryption)
                {
                    VxMethod2(_username, out _username);
                    VxMethod2(_password, out _password);
                }

                string _usewindowsauthentication = ConfigurationManager.AppSettings["usewindowsauthentication"];

                string _connectionstring = "";
                if (!string.IsNullOrEmpty(_dbname))
                {
                    _connectionstring = @"data source=" + _servername + ";initial catalog=" + _dbname + ";password=" + _password + ";persist security info=False;user id=" + _username + ";packet size=4096;pooling=false;";
                }
                else
                {
                    _connectionstring = @"data source=" + _servername + ";password=" + _password + ";persist security info=False;user id=" + _username + ";packet size=4096;pooling=false;";
                }

                // Only the exact setting "1" adds integrated security; the user id and password
                // stay in the string either way.
                if (_usewindowsauthentication == "1")
                {
                    _connectionstring += "integrated security=SSPI;";
                }

            return _connectionstring;
        }

        /// <summary>
        /// Table mode applies only when both _connectionString and _commandText are empty. An empty
        /// table name then returns null without any query.
        /// </summary>
        public static DataSet GetDataSet(bool _clearcache, string _fulltablename, string _orderby, string _connectionString, string _commandText, string _filter)
        {            
            string _tablename = "";
            string _dbname = "";

            if (string.IsNullOrEmpty(_connectionString) && string.IsNullOrEmpty(_commandText))
            {
                ParseTableName(_fulltablename, ref _dbname, ref _tablename);

                if (_tablename == "")
                {
                    return null;
                }
                return GetLookupTableDataSet(_clearcache, GetConnectionString(_dbname), _tablename, _orderby, _filter);
            }
            //if defined connection string then construct the connection
            return GetLookupTableDataSetEx(_clearcache, string.IsNullOrEmpty(_connectionString) ? GetConnectionString("") : _connectionString, _commandText);
        }
       
    }
}
