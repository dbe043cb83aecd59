/*
 * Manages report object groups through stored procedures in the reporting database. The collection
 * loads all groups in the current data language, creates groups and deletes them by id, and finds
 * the groups of a report and object type by filtering its cached table. ObjectGroup wraps one row:
 * it reads its columns from Values, updates itself, and reaches its report objects through
 * Manager.ReportObjects. It also reads, clears and assigns its statistics, each with a fresh
 * stored procedure call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using Torrira.Common.DataAccessLayer;

namespace Torrira.Data.Reporting
{
    [Serializable]
    public class ObjectGroupCollection : Collection
    {
        const string tableName = "ObjectGroup";

        internal ObjectGroupCollection()
        {
        }

        protected override Object CreateInstance(int _id, DataRow _dataRow)
        {
            return new ObjectGroup(_id, _dataRow);
        }

        /// <summary>
        /// Loads every object group, because the filter is empty, in Manager.CurrentDataLanguage.
        /// The first table is renamed to ObjectGroup.
        /// </summary>
        protected override DataSet ObjectDataSet
        {
            get
            {
                DataSet ds = DbConnection.CreateReportingDbClient().ExecuteStoredProc("RPT_sp_GetObjectGroup",
                    new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@vcLanguageId", Manager.CurrentDataLanguage),
                    new VxDbParameter(VxDbType.Sql, "@nvcFilter", "")});
                ds.Tables[0].TableName = tableName;
                return ds;
            }
        }
        public new ObjectGroup GetObject( int _id )
        {
            return GetObject( _id, "ObjectGroupId"   ) as ObjectGroup;
        }
        public ObjectGroup Create( int _reportId, int _objectTypeId, int _number, string _name )
        {
            VxDbClient db = DbConnection.CreateReportingDbClient();

            int id = 0;
            VxDbParameter parameter = new VxDbParameter(VxDbType.Sql, "@iNewId", id);
            parameter.Direction = ParameterDirection.Output;
            db.ExecuteNonQueryStoredProc("RPT_sp_CreateObjectGroup",
                new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@iReportId", _reportId ),
                new VxDbParameter(VxDbType.Sql, "@iObjectTypeId", _objectTypeId ),
                new VxDbParameter(VxDbType.Sql, "@iNumber", _number ),
                new VxDbParameter(VxDbType.Sql, "@nvcName", _name),
                new VxDbParameter(VxDbType.Sql, "@nvcModifiedBy", Manager.CurrentUser),
                new VxDbParameter(VxDbType.Sql, "@vcLanguageId",  Manager.CurrentDataLanguage),
                parameter});

            return GetObject( (int)parameter.Value );
        }

        /// <summary>
        /// An id of 0 is skipped without any database call.
        /// </summary>
        protected override void DeleteObject( int _objectId )
        {
            if ( _objectId == 0 )
            {
                return;
            }
            VxDbClient db = DbConnection.CreateReportingDbClient();
            db.ExecuteStoredProc("RPT_sp_DeleteObjectGroup", new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@iId", _objectId)});
        }

        /// <summary>
        /// Filters the collection's cached DataSet rather than the database, matching the group id,
        /// the report id and the numeric object type together. Returns the first match, or null if
        /// there is none.
        /// </summary>
        public ObjectGroup GetGroup(int _objectGroupId, Report _report, ObjectType.Types _objectType)
        {
            DataRow[] rows= DataSet.Tables[0].Select("ObjectGroupId=" + _objectGroupId.ToString() + " AND ReportId=" + _report.Id.ToString() + " AND ObjectTypeId=" + ((int)_objectType).ToString());
            if ( rows.Length > 0 )
            {
                return GetObject((int)rows[0]["ObjectGroupId"]);
            }
            return null;
        }
        /// <summary>
        /// Returns one ObjectGroup for each cached row with this report and object type, in row
        /// order. The list is empty when none match.
        /// </summary>
        public List<ObjectGroup> GetGroups(Report _report, ObjectType.Types _objectType)
        {
            DataRow[] rows = DataSet.Tables[0].Select("ReportId=" + _report.Id.ToString() + " AND ObjectTypeId=" + ((int)_objectType).ToString());
            List<ObjectGroup> list = new List<ObjectGroup>();
            foreach ( DataRow row in rows )
            {
                list.Add(GetObject((int)row["ObjectGroupId"]));
            }
            return list;
        }



    }
    [Serializable]
    public class ObjectGroup : Object
    {
        /// <summary>
        /// Cached culture for Language; it is reset whenever Language is assigned.
        /// </summary>
        CultureInfo cultureInfo = null;
        private string _language = "";
        internal ObjectGroup(int _id, DataRow _dataRow)
            : base(_id, _dataRow)
        {
        }
        /// <summary>
        /// An empty stored language falls back to Manager.CurrentDataLanguage, which is read on
        /// each get.
        /// </summary>
        public string Language
        {
            get { 
                if ( _language == "" )
                {
                    return Manager.CurrentDataLanguage;
                }
                return _language;
            }
            set { 
                _language = value;  cultureInfo = null;
            }
        }
        /// <summary>
        /// These properties cast the raw Values entries directly, so a column missing or of another
        /// type throws rather than giving a default.
        /// </summary>
        public bool IsColumn
        {
            get
            {
                return(bool)Values["ObjectGroupIsColumn"];
            }
        }
        public int ObjectTypeId
        {
            get
            {
                return (int)Values["ObjectTypeId"];
            }
        }
        public int Number
        {
            get
            {
                return (int)Values["ObjectGroupNumber"];
            }
        }
        public string Name
        {
            get
            {
                return Values["ObjectGroupName"] as string;
            }
        }
        /// <summary>
        /// Maps "fr" to fr-CA and "de" to de-DE, ignoring case, and anything else to en-CA. The
        /// result is built once and kept until Language changes.
        /// </summary>
        private CultureInfo CultureInfo
        {
            get  
            {
                if ( cultureInfo == null )
                {
                    string code = "en-CA";      // Default 
                    string language = Language.ToLower();
                    if ( "fr" == language )
                    {
                        code = "fr-CA";
                    }
                    else if ( "de" == language )
                    {
                        code = "de-DE";
                    }
                    cultureInfo = new CultureInfo(code);
                }
                return cultureInfo;
            }
        }

        /// <summary>
        /// Does nothing for Id 0. Otherwise sends this group's Language, not the current data
        /// language, along with the current user as modifier.
        /// </summary>
        public void Update( int _number, string _name)
        {
            if ( Id == 0 )
            {
                return;
            }
            VxDbClient db = DbConnection.CreateReportingDbClient();
            db.ExecuteStoredProc("RPT_sp_UpdateObjectGroup",
                new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@iObjectGroupId", Id ),
                new VxDbParameter(VxDbType.Sql, "@iNumber", _number ),
                new VxDbParameter(VxDbType.Sql, "@nvcName", _name),
                new VxDbParameter(VxDbType.Sql, "@nvcModifiedBy", Manager.CurrentUser),
                new VxDbParameter(VxDbType.Sql, "@vcLanguageId", Language)});
        }
        public ReportObject AddReportObject(string _value, string _text)
        {
            return AddReportObject( _value, _text, true );
        }
        /// <summary>
        /// Forwards this group's Id and ObjectTypeId to Manager.ReportObjects.Create. The flag is
        /// passed through unchanged.
        /// </summary>
        public ReportObject AddReportObject(string _value, string _text, bool _returnObject)
        {
            return Manager.ReportObjects.Create( Id, ObjectTypeId, _value, _text, _returnObject );
        }
        public void ClearReportObjects()
        {
            Manager.ReportObjects.ClearReportObjectsInObjectGroup( Id );
        }
        /// <summary>
        /// Queries Manager.ReportObjects on every access instead of caching the result.
        /// </summary>
        public Dictionary<string, string> ReportObjects
        {
            get
            {
                return Manager.ReportObjects.GetReportObjects( Id );
            }
        }
        /// <summary>
        /// Runs the stored procedure on every access and builds a new dictionary keyed by
        /// StatisticId. A StatisticId repeated in the results would make Dictionary.Add throw.
        /// </summary>
        public Dictionary<int, string> Statistics
        {
            get
            {
                Dictionary<int, string> stats = new Dictionary<int, string>();
                DataSet ds = DbConnection.CreateReportingDbClient().ExecuteStoredProc("RPT_sp_GetObjectGroupStatistics",
                    new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@iObjectGroupId", Id), new VxDbParameter( VxDbType.Sql, "@vcLanguageId",  Manager.CurrentDataLanguage)});

                foreach ( DataRow row in ds.Tables[0].Rows)
                {
                    stats.Add( (int)row["StatisticId"], row["StatisticName"] as string );
                }
                return stats;
            }
        }
        public void ClearStatistics()
        {
            VxDbClient db = DbConnection.CreateReportingDbClient();
            db.ExecuteStoredProc("RPT_sp_ClearStatisticFromObjectGroup", new VxDbParameter[] {new VxDbParameter( VxDbType.Sql, "@iObjectGroupId", Id ) });
        }
        public void AssignStatistic(int _statisticId)
        {
            VxDbClient db = DbConnection.CreateReportingDbClient();
            db.ExecuteStoredProc("RPT_sp_AssignStatisticToObjectGroup", new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@iObjectGroupId", Id), new VxDbParameter(VxDbType.Sql, "@iStatisticId", _statisticId)});
        }
        /// <summary>
        /// Reloads this group alone, using the filter text "ObjectGroupId = " plus the id and this
        /// group's Language. The code takes the first row, so it relies on the group existing; Id 0
        /// is skipped.
        /// </summary>
        protected override void LoadFromDatabase()
        {
            if ( Id == 0 )
            {
                return;
            }
            DataSet ds = DbConnection.CreateReportingDbClient().ExecuteStoredProc("RPT_sp_GetObjectGroup",
                new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@vcLanguageId", Language),
                new VxDbParameter(VxDbType.Sql, "@nvcFilter", "ObjectGroupId = " + Id.ToString())});
            Values = base.ConvertDataRow( ds.Tables[0].Rows[0] );
        }
    }
}
