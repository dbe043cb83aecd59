/*
 * Turns rows of an import-history DataTable into ImportationLog objects by column name, one object
 * per row, produced lazily when the result is enumerated.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CommandCenter.API.Definition.Importation;

namespace CommandCenter.WebAPI.Converters
{
    public class ImportationHistoryConverter
    {
        public static IEnumerable<ImportationLog> Convert(DataTable dt)
        {
            // Column names that the incoming table must contain; a missing column makes the read
            // throw when that row is enumerated.
            const string actionnid = "ActionId";
            const string datasourcename = "DataSourceName";
            const string firstcase = "FirstCase";
            const string lastcase = "LastCase";
            const string casecount = "CaseCount";
            const string modified = "Modified";
            const string modifiedby = "ModifiedBy";

            // Field<T> unboxes each cell, so CaseCount must be stored as Int64 and ActionId as
            // Int32, and a DBNull in the int, long or DateTime columns throws.
            return dt.Rows
                .Cast<DataRow>()
                .Select(dr => new ImportationLog()
                {
                    ActionId = dr.Field<int>(actionnid),
                    DataSourceName = dr.Field<string>(datasourcename),
                    FirstCase = dr.Field<string>(firstcase),
                    LastCase = dr.Field<string>(lastcase),
                    CaseCount = dr.Field<long>(casecount),
                    Modified = dr.Field<System.DateTime>(modified),
                    ModifiedBy = dr.Field<string>(modifiedby)
                });
        }
    }
}
