/*
 * Grid control that collects the scripts of the radio button, drop-down and check box controls
 * plus its own ChoiceGrid.js, and adds client-side hide classes to choice columns that have skip
 * logic.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using Evsano.API.Entities;
using Evsano.API.Enums;

namespace MelviVio.Web.Controls.Standard
{
    internal class ChoiceGrid : BaseGridControl
    {
        public override IEnumerable<string> GetJavascriptPrerequisites()
        {
            var result = new List<string>(base.GetJavascriptPrerequisites());

            result.AddRange(new RadioButton().GetJavascriptPrerequisites());
            result.AddRange(new DropDown().GetJavascriptPrerequisites());
            result.AddRange(new CheckBox().GetJavascriptPrerequisites());
            result.Add(string.Format("{0}ChoiceGrid.js", ScriptsBaseDirectory));

            // Distinct drops scripts that several of these controls declare.
            return result.Distinct();
        }

        /// <summary>
        /// Columns with skip logic get cssClasses plus the classes returned by the hide-if
        /// renderer. All other columns defer to the base class.
        /// </summary>
        protected override void WriteChoiceColumnHideIfLogic(HtmlTextWriter writer, IChoice choiceColumn, string cssClasses)
        {
            if (choiceColumn.SkipLogic != null)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, ConcatCssClasses(cssClasses, Logic.ClientLogicRenderer.RenderHideIfLogic(writer, Provider, choiceColumn.SkipLogic)));
            }      
            else
            {
                base.WriteChoiceColumnHideIfLogic(writer, choiceColumn, cssClasses);
            }              
        }
    }
}
