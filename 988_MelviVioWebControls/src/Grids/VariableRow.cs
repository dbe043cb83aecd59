/*
 * A grid row that holds questions, keeping variable ids, names and hide-if logic as arrays in
 * AxisSettings that are looked up by column position. The axis constructor treats an Unknown
 * RowType as Variable and rejects any other type.
 */
using Evsano.API;
using Evsano.API.Entities;
using MelviVio.Web.Controls.Logic;

namespace MelviVio.Web.Controls.Grids
{
    public class VariableRow : Row
    {
        public VariableRow()
        {
            RowType = RowType.Variable;

        }

        protected internal VariableRow(Axis axis) : base(axis)
        {
            // An Unknown RowType is promoted to Variable and written back to AxisSettings before
            // the type check runs.
            if (RowType == RowType.Unknown)
            {
                RowType = RowType.Variable;
            }
            if (RowType != RowType.Variable)
            {
                throw new System.InvalidOperationException("RowType must be VariableRow");
            }
        }

        public bool AnswerRequired
        {
            get { return GetRowSettingValue<bool>("AnswerRequired"); }
            set { SetRowSettingValue<bool>("AnswerRequired", value); }
        }

        public int GetVariableId(int columnPosition)
        {
            var ints = this.VariableIds;
            // Returns 0 when ids are missing or the position is past the end; for example, 3 ids
            // at position 3 gives 0.
            return (ints == null || ints.Length == 0 || ints.Length <= columnPosition) ? 0 : ints[columnPosition];
        }

        public int[] VariableIds
        {
            get { return GetRowSettingValue<int[]>("VariableIds"); }
            set { SetRowSettingValue<int[]>("VariableIds", value); }
        }

        public string[] VariableNames
        {
            get { return GetRowSettingValue<string[]>("VariableNames"); }
            set { SetRowSettingValue<string[]>("VariableNames", value); }
        }

        public ISkipLogic[] VariableHideIfs
        {
            get
            {
                var hideIfs = GetRowSettingValue<ClientSkipLogic[]>("VariableHideIfs");
                return hideIfs;
            }
            set
            { SetRowSettingValue<ISkipLogic[]>("VariableHideIfs", value); }
        }

        /// <summary>
        /// A plain auto-property, held apart from the VariableHideIfs value stored in AxisSettings.
        /// </summary>
        public ISkipLogic[] CachedVariableHideIfs { get; set; }
    }
}
