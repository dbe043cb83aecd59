using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;

namespace MelviVio.Web.Controls.Grids
{
    /// <summary>
    /// A row of texts: per column, one text per cell (or the choice texts of the column), with
    /// the cells of the row merged when MergeCells is set.
    /// </summary>
    public class TextRow : Row
    {
        public TextRow()
        {
            RowType = RowType.Text;
        }

        protected internal TextRow(Axis axis) : base(axis)
        {
            if (RowType != RowType.Text)
            {
                throw new System.InvalidOperationException("RowType must be TextRow");
            }
            ValidateSettingIsTranslatable("Labels");
        }

        public bool UseChoiceTexts
        {
            get { return GetRowSettingValue<bool>("UseChoiceTexts"); }
            set { SetRowSettingValue<bool>("UseChoiceTexts", value); }
        }

        public bool MergeCells
        {
            get { return GetRowSettingValue<bool>("MergeCells"); }
            set { SetRowSettingValue<bool>("MergeCells", value); }
        }

        public bool MergeLeftLabel
        {
            get { return GetRowSettingValue<bool>("MergeLeftLabel"); }
            set { SetRowSettingValue<bool>("MergeLeftLabel", value); }
        }

        public bool MergeRightLabel
        {
            get { return GetRowSettingValue<bool>("MergeRightLabel"); }
            set { SetRowSettingValue<bool>("MergeRightLabel", value); }
        }

        /// <summary>The texts of each column, one array per column.</summary>
        public string[][] Labels
        {
            get { return GetTranslatableSettingValue<string[][]>("Labels") ?? new string[0][]; }
            set { SetTranslatableSettingValue<string[][]>("Labels", value); }
        }

        public bool SetLabel(string labelKey, string value)
        {
            // Keys are 1-based column and line, so "Labels_3_2" writes the second line of the third column.
            var match = Regex.Match(labelKey, @"^Labels_(\d+)_(\d+)$");
            if (!match.Success)
                return false;
            var column = int.Parse(match.Groups[1].Value) - 1;
            var line = int.Parse(match.Groups[2].Value) - 1;
            if (column < 0 || line < 0)
                return false;
            var labels = Labels;
            if (labels.Length <= column)
            {
                var temp = new string[column + 1][];
                labels.CopyTo(temp, 0);
                labels = temp;
            }
            var lines = labels[column] ?? new string[0];
            if (lines.Length <= line)
            {
                var temp = new string[line + 1];
                lines.CopyTo(temp, 0);
                lines = temp;
            }
            lines[line] = value;
            labels[column] = lines;
            Labels = labels;
            return true;
        }

        public override IDictionary<string, object> GetSerializableObjectForClient()
        {
            var obj = base.GetSerializableObjectForClient();
            obj["Labels"] = Labels.Select(column => column == null ? null : column.Select(l => l != null ? HttpUtility.HtmlEncode(l) : l).ToArray());
            return obj;
        }

        public override IDictionary<string, object> GetSerializableObjectForTranslatableDatabaseSettings()
        {
            var db = base.GetSerializableObjectForTranslatableDatabaseSettings();
            db["Labels"] = Labels.Select(column => column == null ? null : column.Select(l => l != null ? HttpUtility.HtmlDecode(l) : l).ToArray());
            return db;
        }
    }
}
