/*
 * Collects the client scripts a mixed grid needs. It starts from the grid base, adds the scripts
 * of eight standard controls it can contain, and then adds DisableIf.js and ChoiceGrid.js.
 */
using MelviVio.Web.Controls;
using Evsano.API;
using Evsano.API.Enums;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace MelviVio.Web.Controls.Standard
{
	class HybridGrid : BaseGridControl
	{
		public override IEnumerable<string> GetJavascriptPrerequisites()
		{
			// A throwaway instance of each control is created only to ask for its script list.
			var tmp = new List<string>(base.GetJavascriptPrerequisites());
			tmp.AddRange((new Standard.TextAnswer()).GetJavascriptPrerequisites());
			tmp.AddRange((new Standard.NumericAnswer()).GetJavascriptPrerequisites());
			tmp.AddRange((new Standard.RadioButton()).GetJavascriptPrerequisites());
			tmp.AddRange((new Standard.DropDown()).GetJavascriptPrerequisites());
			tmp.AddRange((new Standard.CheckBox()).GetJavascriptPrerequisites());
			tmp.AddRange((new Standard.ImageSelector()).GetJavascriptPrerequisites());
			tmp.AddRange((new Standard.Slider()).GetJavascriptPrerequisites());
			tmp.AddRange((new Standard.StarRating()).GetJavascriptPrerequisites());
			tmp.Add($"{ScriptsBaseDirectory}DisableIf.js");
			tmp.Add($"{ScriptsBaseDirectory}ChoiceGrid.js");
			// Distinct drops repeated paths, keeping the first occurrence, so a script shared by
			// several controls is listed once.
			return tmp.Distinct();
		}

		public override bool SupportQuestionCss
		{
			get
			{
				return true;
			}
		}
	}
}
