/*
 * Reads Dnis names from the system database: rows of tblPages whose name starts with MultiIvrDnis,
 * joined to tblObjects. They come back as DataSets whose Id column is renumbered 1..n after the
 * query. The GetDnis overloads all lead to the list-based overload. That overload either queries
 * directly or, when Manager.ObjectCachingEnabled is set, returns a copy of a shared cached DataSet
 * that is rebuilt once it is more than five seconds old. ObjectDataSet runs the same query across
 * all projects for the base Collection. Dnis wraps one row and exposes Name and a Language that
 * falls back to the current data language.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using Torrira.Common.DataAccessLayer;

namespace Torrira.Data.Reporting
{
    [Serializable]
    public class DnisCollection : Collection
    {
        const string tableName = "Dnis";

        internal DnisCollection()
        {
        }

        /// <summary>
        /// The base Collection calls this factory to wrap each row it loads as a Dnis.
        /// </summary>
        protected override Object CreateInstance(int _id, DataRow _dataRow)
        {
            return new Dnis(_id, _dataRow);
        }

        public DataSet GetDnis(int _projectId)
        {
            return GetDnis(_projectId, false);
        }
        /// <summary>
        /// The single id is wrapped in a one-element list, and the flag is passed on as the list
        /// overload's _useIntersect argument.
        /// </summary>
        public DataSet GetDnis(int _projectId, bool _isGeneric)
        {
            List<int> projectIds = new List<int>(new int[] { _projectId });
            return GetDnis(projectIds, _isGeneric);
        }
        public DataSet GetDnis(List<int> _projectIds)
        {
            return GetDnis(_projectIds, false);
        }
        /// <summary>
        /// Returns null for a null list. Otherwise the result comes either from the shared cache or
        /// straight from GetProjectDnis.
        /// </summary>
        public DataSet GetDnis(List<int> _projectIds, bool _useIntersect)
        {
            if ( _projectIds == null )
            {
                return null;
            }
            if ( Manager.ObjectCachingEnabled )
            {
                // Every caller shares one DataSetCaching entry, so the lock serializes the
                // staleness check and the rebuild.
                DataSetCaching caching = CachedDataSet;
                lock ( caching )
                {
                    // The cached DataSet is rebuilt when none exists yet or when it is more than
                    // five seconds old; otherwise the stored one is reused.
                    int refreshSeconds = 5;     // refresh will take place after this many seconds 
                    TimeSpan tmSpan = DateTime.Now - caching.Time;
                    if ( caching.DataSet == null || (tmSpan.TotalSeconds > refreshSeconds) )
                    {
                        caching.DataSet = this.GetProjectDnis( _projectIds, _useIntersect);
                        // Makes Id the primary key of the cached table; Copy carries this key into
                        // the returned DataSet.
                        caching.DataSet.Tables[0].PrimaryKey = new DataColumn[] { caching.DataSet.Tables[0].Columns["Id"] };
                        caching.Time = DateTime.Now;
                    }
                    if ( caching.DataSet != null )
                    {
                        // A copy is returned so that callers can change their rows without
                        // touching the shared cached DataSet.
                        return caching.DataSet.Copy();
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            else
            {
                return this.GetProjectDnis( _projectIds, _useIntersect);
            }
        }

        /// <summary>
        /// Joins the ids with commas, so [3, 7] becomes "3,7". This text is placed inside the IN
        /// clause, and the query runs on a system database client.
        /// </summary>
        private DataSet GetProjectDnis( List<int> _projectIds, bool _useIntersect)
        {
            string liststr = string.Empty;
            foreach ( int projectId in _projectIds )
            {
                if ( liststr.Length > 0 )
                {
                    liststr += ",";
                }
                liststr += projectId.ToString();
            }

            // The query selects a constant 0 as Id for every row, so ids are assigned afterwards
            // by position.
            string stQuery = @"SELECT 0 as Id,
                                        modpg.StaticValue as name
                                        FROM [tblObjects] AS dbmod
                                        INNER JOIN [tblPages] AS modpg
                                        ON  modpg.[k_Id]=dbmod.[k_Id]
                                                       and modpg.[kInd]=1001
                                                       and modpg.[Type] = 6
                                                       and modpg.[name] like 'MultiIvrDnis%'
                                        WHERE dbmod.k_id in (" + liststr + ")";

            VxDbClient db = DbConnection.CreateTorriraSystemDbClient();
            DataSet dsProjectDnis = new DataSet();
            // The finally block closes and disposes the client even when the method returns null
            // because no table came back.
            try
            {

                dsProjectDnis = db.ExecuteQuery(stQuery);
                if (dsProjectDnis.Tables.Count == 0)
                {
                    return null;
                }
            }
            finally
            {
                db.CloseConnection();
                db.Dispose();
            }
            // Numbers the rows 1, 2, 3… in result order. A result with three rows gets Ids 1, 2
            // and 3.
            int newId = 0;

            foreach (DataRow row in dsProjectDnis.Tables[0].Rows)
            {
                newId = newId + 1;
                row["Id"] = newId;
            }
            // AcceptChanges marks the renumbered rows as unchanged, so the Id edits do not appear
            // as pending modifications.
            dsProjectDnis.AcceptChanges();
            return dsProjectDnis;
        }
        
        /// <summary>
        /// Builds an empty table with two string columns, ID and Name.
        /// </summary>
        private DataTable getDnisListsSchema()
        {
            return new DataTable()
            {
                Columns = 
                { 
                    { "ID" , Type.GetType("System.String") },
                    { "Name" , Type.GetType("System.String") }
                }
            };
        }

        /// <summary>
        /// Runs the same Dnis query without the project restriction, so it covers every project.
        /// Ids are renumbered 1..n the same way.
        /// </summary>
        protected override DataSet ObjectDataSet
        {
            get
            {
                string stQuery = @"SELECT 0 as Id,
                                        modpg.StaticValue as name
                                        FROM [tblObjects] AS dbmod
                                        INNER JOIN [tblPages] AS modpg
                                        ON  modpg.[k_Id]=dbmod.[k_Id]
                                                       and modpg.[kInd]=1001
                                                       and modpg.[Type] = 6
                                                       and modpg.[name] like 'MultiIvrDnis%' ";

                VxDbClient db = DbConnection.CreateTorriraSystemDbClient();
                DataSet dsProjectDnis = new DataSet();
                try
                {

                    dsProjectDnis = db.ExecuteQuery(stQuery);
                    if (dsProjectDnis.Tables.Count == 0)
                    {
                        return null;
                    }
                }
                finally
                {
                    db.CloseConnection();
                    db.Dispose();
                }
                int newId = 0;
                foreach (DataRow row in dsProjectDnis.Tables[0].Rows)
                {
                    newId = newId + 1;
                    row["Id"] = newId;
                }
                dsProjectDnis.AcceptChanges();
                return dsProjectDnis;
            }
        }
        /// <summary>
        /// Looks the id up through the base GetObject using the DnisId column name.
        /// </summary>
        public new Dnis GetObject(int _id)
        {
            return GetObject(_id, "DnisId") as Dnis;
        }
    }

    [Serializable]
    public class Dnis : Object
    {
        /// <summary>
        /// Holds the CultureInfo built from Language. Setting Language resets it to null, so the
        /// next read rebuilds it.
        /// </summary>
        CultureInfo cultureInfo = null;
        private string _language = "";

        internal Dnis(int _id, DataRow _dataRow)
            : base(_id, _dataRow)
        {
        }
        /// <summary>
        /// An empty stored language means "use Manager.CurrentDataLanguage", which is read again on
        /// every get.
        /// </summary>
        public string Language
        {
            get
            {
                if (_language == "")
                {
                    return Manager.CurrentDataLanguage;
                }
                return _language;
            }
            set
            {
                _language = value; cultureInfo = null;
            }
        }

        public string Name
        {
            get
            {
                return Values["Name"] as string;
            }
        }
        /// <summary>
        /// Maps the language case-insensitively: "fr" gives fr-CA, "de" gives de-DE, and anything
        /// else gives en-CA. The result is kept until Language is set again.
        /// </summary>
        private CultureInfo CultureInfo
        {
            get
            {
                if (cultureInfo == null)
                {
                    string code = "en-CA";      // Default 
                    string language = Language.ToLower();
                    if ("fr" == language)
                    {
                        code = "fr-CA";
                    }
                    else if ("de" == language)
                    {
                        code = "de-DE";
                    }
                    cultureInfo = new CultureInfo(code);
                }
                return cultureInfo;
            }
        }
    }
}
