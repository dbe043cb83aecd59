/*
 * Reads modification log rows into ModifLog objects. The Source text has its spaces removed before
 * Enum.Parse maps it to ModifLogTypeEnum; the last three fields are read through SafeRead.
 */
using System;
using CommandCenter.API.Definition.Respondents;
using CommandCenter.API.Enums;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace CommandCenter.WebAPI.Converters.Respondents
{
    public class ModifLogConverter : DataTableConverter
    {
        public static IEnumerable<ModifLog> Convert(DataSet ds, int timeZone)
        {
            // Deferred: parsing, and any exception it raises, happens only when the result is
            // enumerated.
            return ds.Tables[0].Rows.Cast<DataRow>().Select(
                row => new ModifLog
                {
                    Id = row.Field<int>("Id"),
                    RespondentId = row.Field<string>("Respondent"),
                    Action = row.Field<string>("Action"),
                    FieldName = row.Field<string>("FieldName"),
                    FieldValue = row.Field<string>("FieldValue"),
                    OldFieldValue = row.Field<string>("OldFieldValue"),
                    Source = (ModifLogTypeEnum)Enum.Parse(typeof(ModifLogTypeEnum), StringToEnum(row.Field<string>("Source"))),
                    Comment = row.Field<string>("Comment"),
                    ModifiedBy = row.SafeRead<string>("modifiedBy"),
                    Modified = row.SafeRead<DateTime>("modified"),
                    ActionId = row.SafeRead<int>("ActionId")
                });
        }

        /// <summary>
        /// Removes every space and turns null into an empty string; e.g. "A B C" becomes "ABC".
        /// Enum.Parse then throws ArgumentException for an empty string or a name with no matching
        /// member.
        /// </summary>
        public static string StringToEnum(string value) => value?.Replace(" ", "") ?? "";
    }
}
