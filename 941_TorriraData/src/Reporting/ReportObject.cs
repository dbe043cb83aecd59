using System; 
using System.Data;
using System.Data.SqlClient;

using Torrira.Common.DataAccessLayer;

namespace Torrira.Data.Reporting
{	
    /// <summary>
    /// One report object row with its value, text, group and object type.
    /// </summary>
    [Serializable]
	public class ReportObject: Object
	{
        internal ReportObject(int _id, DataRow _dataRow) : base(_id,_dataRow) { }

        /// <summary>
        /// Gets the value of the report object
        /// </summary>
        public string Value
		{
            get { return Values["ReportObjectValue"] as string; }
		}

        /// <summary>
        /// Gets the text of the report object
        /// </summary>
        public string Text
        {
            get { return Values["ReportObjectText"] as string; }
        }

        public int objectGroupId
        {
            // The cast throws if the column is DBNull.
            get { return (int)Values["objectGroupId"]; }
        }

        /// <summary>
        /// Gets the name of the report object.
        /// </summary>
        public string Name
        {
            get
            {
                // Always throws; callers must use Text.
                throw new NotImplementedException("Name not available for ReportObject. Use Text instead");
            }
        }

        /// <summary>
        /// Returns the objecttype for this object.
        /// </summary>
        public ObjectType ObjectType
        {
            // The cast throws if ObjectTypeId is DBNull.
            get { return Manager.ObjectTypes.GetObject((int)Values["ObjectTypeId"]); }
        }

        /// <summary>
        /// Updates the ReportObject with new parameters
        /// </summary>
        /// <param name="_name"></param>
        public void Update(string _name)
        {
            VxDbClient client = DbConnection.CreateReportingDbClient();
            client.ExecuteStoredProc("RPT_sp_UpdateReportObject", new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@iId", Id),
                                                new VxDbParameter(VxDbType.Sql, "@nvcName", _name)});
        }

        protected override void LoadFromDatabase()
        {
            // The filter names the table, as in "ReportObject.ReportObjectId=12"; unlike the other
            // types there is no guard against id zero.
            DataSet ds = DbConnection.CreateReportingDbClient().ExecuteStoredProc("RPT_sp_GetReportObject", new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@vcLanguageId", Manager.CurrentDataLanguage),
                                                                                        new VxDbParameter(VxDbType.Sql, "@nvcFilter", "ReportObject.ReportObjectId=" + Id.ToString())});
            // Throws if no row matches.
            Values = ConvertDataRow(ds.Tables[0].Rows[0]);

        }        
	}
}
