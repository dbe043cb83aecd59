/*
 * Builds a DataRow from an ExtendedRule with the shared ConvertToDataRow helper, then adds twelve
 * Bindable string columns to the table that owns that row.
 */
using CommandCenter.API.Definition.CallBack;
using System.Data;

namespace CommandCenter.WebAPI.Converters.CallBack
{
    public class ExtendedRuleConverter : DataTableConverter
    {
        public static DataRow Convert(ExtendedRule rule)
        {
            // The Bindable columns are added after the values are copied, so each holds DBNull;
            // Columns.Add throws DuplicateNameException if the helper already made a column of the
            // same name.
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
    }
}
