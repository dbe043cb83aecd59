/*
 * Single-select drop-down control: each variable's choice list is routed to the base
 * RenderDropDownList, and the client side loads DropDown.js. DrillDown and DragDropRanking build
 * on this class.
 */
using Evsano.API.Entities;
using System.Collections.Generic;
using System.Web.UI;

namespace MelviVio.Web.Controls.Mobile
{
	/// <summary>
	/// Dropdown Single
	/// </summary>
	/// <seealso cref="MelviVio.Web.Controls.Mobile.BaseChoiceControl" />
	[ToolboxData("<{0}:DropDown AccessibleHeaderText=\"\" Alignment=\"Left\" BackImageUrl=\"\" Runat=\"server\"></{0}:DropDown>")]
	public class DropDown : BaseChoiceControl
	{
		protected override void RenderChoiceList(HtmlTextWriter htmlWriter, IVariable variable)
		{
			RenderDropDownList(htmlWriter, variable);
		}

		public override IEnumerable<string> GetJavascriptPrerequisites()
		{
			yield return $"{this.ScriptsBaseDirectory}DropDown.js";
		}
	}
}
