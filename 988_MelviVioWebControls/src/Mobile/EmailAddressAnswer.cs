/*
 * A text answer control whose input is rendered with the HTML email type, so browsers apply their
 * own email input handling on top of the base text attributes.
 */
using Evsano.API.Entities;

using System.Web.UI;

namespace MelviVio.Web.Controls.Mobile
{
	[ToolboxData("<{0}:EmailAddressAnswer AccessibleHeaderText=\"\" Alignment=\"Left\" BackImageUrl=\"\" Runat=\"server\"></{0}:EmailAddressAnswer>")]
	public class EmailAddressAnswer : BaseTextControl
	{
		protected override void RenderAttributes(HtmlTextWriter htmlWriter, IVariable variable)
		{
			base.RenderAttributes(htmlWriter, variable);

			htmlWriter.AddAttribute(HtmlTextWriterAttribute.Type, "email");
		}
	}
}
