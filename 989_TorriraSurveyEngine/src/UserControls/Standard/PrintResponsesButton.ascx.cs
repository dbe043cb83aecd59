/*
 * Desktop print-responses button. The theme supplies its caption and visibility, its text
 * alignment comes from the theme's button location, and a click hands the request to Print.aspx.
 */
using System;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Evsano.API.Enums;
using Torrira.SurveyEngine.Web;

namespace Torrira.SurveyEngine.UserControls.Standard
{
	public class PrintResponsesButton : SurveyBaseControl
	{
		protected HtmlGenericControl PrintResponsesButtonContainer;
		protected Button PrintResponses_Button;

		protected void Page_Load(object sender, EventArgs e)
		{
			this.PrintResponses_Button.Text = Resources.Labels.PrintResponses;
		}

		protected void PrintResponses_Button_Click(object sender, EventArgs e)
		{
			this.Server.Transfer(this.Page.ResolveUrl("Print.aspx"));
		}

		protected override void LoadTheme()
		{
			if (pageDefinition != null && pageDefinition.Theme != null)
			{
				this.PrintResponses_Button.Text = GetTranslatableText(ThemeDefaultTextItem.PrintResponsesButton, true);

				this.PrintResponsesButtonContainer.Visible = pageDefinition.Theme.PrintResponsesButtonVisible;

				// Strips Top and Bottom from the location's enum name and lower-cases what is
				// left, so a name such as TopRight would give "right" for text-align.
				var position = pageDefinition.Theme.PrintResponsesButtonLocation.ToString().Replace("Top", string.Empty).Replace("Bottom", string.Empty).ToLowerInvariant();
				this.PrintResponsesButtonContainer.Style.Add(System.Web.UI.HtmlTextWriterStyle.TextAlign, position);
			}

		}
	}
}
