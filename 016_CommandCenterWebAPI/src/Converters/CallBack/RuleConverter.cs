/*
 * Turns one Rule, or a sequence of Rules, into DataTable form through ConvertToDataRow. Both paths
 * end with the same twelve Bindable string columns on the resulting table. The single-rule path
 * returns a row inside its own table; the sequence path gathers rows into the first table of a new
 * DataSet.
 */
using System.Collections.Generic;
using System.Data;
using CommandCenter.API.Definition.CallBack;
using Rule = CommandCenter.API.Definition.CallBack.Rule;
using CommandCenter.API.Enums;

namespace CommandCenter.WebAPI.Converters.CallBack
{
    public class RuleConverter : DataTableConverter
    {
        public static DataRow Convert(Rule rule)
        {           
            // Same column additions as for an ExtendedRule; each new column is empty for this row.
            DataRow row = ConvertToDataRow(rule, true);
            row.Table.Columns.Add("BindableResult");
            row.Table.Columns.Add("BindableFrequency");
            row.Table.Columns.Add("BindableConsecutive");
            row.Table.Columns.Add("BindableCaseResult");
            row.Table.Columns.Add("BindableResultSequence");
            row.Table.Columns.Add("BindableDelay");
            row.Table.Columns.Add("BindableCallBack");
            row.Table.Columns.Add("BindableUnit");
            row.Table.Columns.Add("BindablePriority");
            row.Table.Columns.Add("BindableWaveInc");
            row.Table.Columns.Add("BindableDialingMode");
            row.Table.Columns.Add("BindableExtended");
            return row;
        }
        /// <summary>
        /// With an empty sequence the result is one table holding only the twelve Bindable columns
        /// and no rows.
        /// </summary>
        public static DataSet Convert(IEnumerable<Rule> rules)
        {
            // The DataSet always gets exactly one table, so callers can read Tables[0].
            DataSet ds=new DataSet();
            ds.Tables.Add(new DataTable());
            foreach (Rule rule in rules)
            {
                // ImportRow copies the row's values by column name into this table; the source row
                // and its table are left as they were.
                ds.Tables[0].ImportRow(ConvertToDataRow(rule, true));
            }
            // The columns are added after the loop, so every imported row reads DBNull in each
            // Bindable column.
            ds.Tables[0].Columns.Add("BindableResult");
            ds.Tables[0].Columns.Add("BindableFrequency");
            ds.Tables[0].Columns.Add("BindableConsecutive");
            ds.Tables[0].Columns.Add("BindableCaseResult");
            ds.Tables[0].Columns.Add("BindableResultSequence");
            ds.Tables[0].Columns.Add("BindableDelay");
            ds.Tables[0].Columns.Add("BindableCallBack");
            ds.Tables[0].Columns.Add("BindableUnit");
            ds.Tables[0].Columns.Add("BindablePriority");
            ds.Tables[0].Columns.Add("BindableWaveInc");
            ds.Tables[0].Columns.Add("BindableDialingMode");
            ds.Tables[0].Columns.Add("BindableExtended");
            return ds; 
        }
    }
}
