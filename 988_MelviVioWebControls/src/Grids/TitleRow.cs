/*
 * A title row whose Labels array holds one translatable label per column, alongside three merge
 * flags stored in AxisSettings. SetLabel accepts either a key of the form "Labels_N", which is
 * 1-based, or a 0-based index; it grows the array as needed and writes the grown array back
 * through Labels. Serialization HTML-encodes non-null labels for the client and decodes them for
 * the database, leaving null slots as null.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using Evsano.API;

namespace MelviVio.Web.Controls.Grids
{
    public class TitleRow : Row
    {
        public TitleRow()
        {
            RowType = RowType.Title;

        }

        protected internal TitleRow(Axis axis) : base(axis)
        {
            // Throws InvalidOperationException unless the axis already carries RowType Title.
            if (RowType != RowType.Title)
            {
                throw new System.InvalidOperationException("RowType must be ContentRow");
            }
            ValidateSettingIsTranslatable("Labels");
        }

        public bool MergeCells
        {
            get { return GetSettingValue<bool>(AxisSettings, "MergeCells"); }
            set { SetSettingValue<bool>(AxisSettings, "MergeCells", value); }
        }

        public bool MergeLeftLabel
        {
            get { return GetSettingValue<bool>(AxisSettings, "MergeLeftLabel"); }
            set { SetSettingValue<bool>(AxisSettings, "MergeLeftLabel", value); }
        }

        public bool MergeRightLabel
        {
            get { return GetSettingValue<bool>(AxisSettings, "MergeRightLabel"); }
            set { SetSettingValue<bool>(AxisSettings, "MergeRightLabel", value); }
        }

        public string[] Labels
        {
            // A missing setting reads as an empty array, so Labels is never null to callers.
            get { return GetTranslatableSettingValue<string[]>("Labels") ?? new string[0]; }
            set { SetTranslatableSettingValue<string[]>("Labels", value); }
        }

        public bool SetLabel(string labelKey, string value)
        {
            // Example: "Labels_3" gives index 2, "Labels_0" gives -1 and is rejected by the index
            // overload, and any key not matching the pattern returns false.
            var match = Regex.Match(labelKey, @"^Labels_(\d+)$");
            if (match.Success)
            {
                var index = int.Parse(match.Groups[1].Value);
                return SetLabel(index - 1, value);
            }
            return false;
        }

        public bool SetLabel(int index, string value)
        {
            // Can't set a label on anything but the first column
            if (MergeCells && index != 0)
            {
                return false;
            }
            // With MergeCells off, a negative index is rejected here; with it on, any index other
            // than 0 has already been rejected above.
            if (index < 0)
            {
                return false;
            }
            var labels = Labels ?? new string[0];
            // Example: Labels has 2 entries and index is 4; a 5-slot array receives the old
            // entries at 0 and 1, keeps nulls at 2 and 3, and is stored before slot 4 is written.
            if (labels.Length <= index)
            {
                var temp = new string[index + 1];
                labels.CopyTo(temp, 0);
                Labels = labels = temp;
            }
            labels[index] = value;
            return true;
        }

        public override IDictionary<string, object> GetSerializableObjectForClient()
        {
            var obj = base.GetSerializableObjectForClient();
            // Select is lazy, so the encoding runs whenever the returned dictionary is enumerated
            // for serialization.
            obj["Labels"] = Labels.Select(l => l != null ? HttpUtility.HtmlEncode(l) : l);
            return obj;
        }

        public override IDictionary<string, object> GetSerializableObjectForTranslatableDatabaseSettings()
        {
            var db = base.GetSerializableObjectForTranslatableDatabaseSettings();
            db["Labels"] = Labels.Select(l => l != null ? HttpUtility.HtmlDecode(l) : l);
            return db;
        }
    }
}
