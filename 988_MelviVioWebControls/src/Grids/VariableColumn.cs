using System.Collections.Generic;

namespace MelviVio.Web.Controls.Grids
{
    /// <summary>
    /// A column that should display a question
    /// </summary>
    public class VariableColumn : Column
    {
        public VariableColumn(ColumnType type)
        {
            ColumnType = type;
        }

        public VariableColumn(Axis axis) : base(axis) { }

        public bool AnswerRequired
        {
            get { return GetColumnSettingValue<bool>("AnswerRequired"); }
            set { SetColumnSettingValue<bool>("AnswerRequired", value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the variable column should be sequentially fixed and never randomized
        /// </summary>
        /// <value>
        ///   <c>true</c> if sequentially fixed; otherwise, <c>false</c>.
        /// </value>
        public bool RandomizationDisabled
        {
            get { return GetColumnSettingValue<bool>("RandomizationDisabled"); }
            set { SetColumnSettingValue<bool>("RandomizationDisabled", value); }
        }

        /// <summary>
        /// Reads the column's own RandomizationDisabled setting rather than any base value.
        /// </summary>
        public override bool SequentiallyFixed => RandomizationDisabled;

        public override System.Collections.Generic.IDictionary<string, object> GetSerializableObjectForClient()
        {
            var obj = base.GetSerializableObjectForClient();
            // A value already set by the base serializer is kept.
            if (!obj.ContainsKey("AnswerRequired")) obj["AnswerRequired"] = AnswerRequired;
            return obj;
        }
    }
}
