/*
 * Maps each row of a data set's first table to a Strata holding the quota stratum, label, status
 * and increment value.
 */
using CommandCenter.API.Definition.Respondents;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace CommandCenter.WebAPI.Converters.Respondents
{
    /// <summary>
    /// Converter for the Respondents Stratas.
    /// </summary>
    public class StratasConverter : DataTableConverter
    {
        public static IEnumerable<Strata> Convert(DataSet ds)
        {
            // Lazy projection. Field<int> throws if any of the three integer columns is DBNull.
            return ds.Tables[0].Rows.Cast<DataRow>().Select(row => new Strata
            {
                QuotaStratum = row.Field<int>("qtstratum"),
                QuotaLabel = row.Field<string>("qtlabel"),
                QuotaStatus = row.Field<int>("qtstatus"),
                IncrementValue = row.Field<int>("IncrementValue")
            });
        }
    }
}
