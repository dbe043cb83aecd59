using System.Collections.Generic;
using System.Linq;

namespace MelviVio.Web.Controls.Grids
{
    /// <summary>
    /// A column whose cells answer with the choices of a choice list (radio buttons, check boxes,
    /// drop-down list, image selector or a slider over choices).
    /// </summary>
    public class ChoiceVariableColumn : VariableColumn
    {
        public ChoiceVariableColumn(ColumnType type, ColumnChoice[] choices) : base(type)
        {
            Choices = choices;
        }

        public ChoiceVariableColumn(Axis axis) : base(axis)
        {
            Choices = new ColumnChoice[0];
        }

        public ColumnChoice[] Choices { get; set; }

        public override IDictionary<string, object> GetSerializableObjectForClient()
        {
            var obj = base.GetSerializableObjectForClient();
            obj["Choices"] = (Choices ?? new ColumnChoice[0]).ToArray();
            return obj;
        }
    }
}
