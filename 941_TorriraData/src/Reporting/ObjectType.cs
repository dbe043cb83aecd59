using System;
using System.Data;

using Torrira.Common.DataAccessLayer;

namespace Torrira.Data.Reporting
{
    /// <summary>
    /// One kind of report object (interviewers, result codes, dates, time slices, statistics), read
    /// from the reporting database's object types.
    /// </summary>
    [Serializable]
    public class ObjectType : Object
    {
        /// <summary>
        /// Ids of the object types; the callers use several names for the same kind.
        /// </summary>
        public enum Types
        {
            Interviewer = 1,
            ResultCode = 2,
            Date = 3,
            Time = 4,
            Statistic = 5,
        }

        internal ObjectType(int _id, DataRow _dataRow) : base(_id, _dataRow) { }

        public override string Name
        {
            get { return Values != null && Values.ContainsKey("ObjectTypeName") ? Values["ObjectTypeName"] as string : base.Name; }
            set { base.Name = value; }
        }
    }

    /// <summary>
    /// Object types loaded through the reporting stored procedures, like the other collections.
    /// </summary>
    [Serializable]
    public class ObjectTypeCollection : Collection
    {
        private const string tableName = "ObjectType";

        internal ObjectTypeCollection() { }

        protected override Object CreateInstance(int _id, DataRow _dataRow)
        {
            return new ObjectType(_id, _dataRow);
        }

        protected override DataSet ObjectDataSet
        {
            get
            {
                DataSet ds = DbConnection.CreateReportingDbClient().ExecuteStoredProc("RPT_sp_GetObjectType", new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@vcLanguageId", Manager.CurrentDataLanguage),
                                                                                       new VxDbParameter(VxDbType.Sql, "@nvcFilter", "")});
                ds.Tables[0].TableName = tableName;
                return ds;
            }
        }

        public ObjectType GetObject(int _id)
        {
            return GetObject(_id, "ObjectTypeId") as ObjectType;
        }
    }
}
