/*
 * Mobile print-responses button. Its caption comes from a resource label or from the theme's
 * translatable text, the theme decides whether its container shows, and a click hands the request
 * to Print.aspx.
 */
using System;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Evsano.API.Enums;
using Torrira.SurveyEngine.Web;

namespace Torrira.SurveyEngine.UserControls.Mobile
{
	public class PrintResponsesButton : SurveyBaseControl
    {
		protected HtmlGenericControl PrintResponsesButtonContainer;
		protected Button PrintResponses_Button;

        protected void Page_Load(object sender, EventArgs e)
		{
            this.PrintResponses_Button.Text = Resources.Labels.PrintResponses;
		}

        protected override void LoadTheme()
		{
            if (pageDefinition != null && pageDefinition.Theme != null)
            {
                this.PrintResponses_Button.Text = GetTranslatableText(ThemeDefaultTextItem.PrintResponsesButton, true);
                this.PrintResponsesButtonContainer.Visible = pageDefinition.Theme.PrintResponsesButtonVisible;
            }
		}
		

        protected void PrintResponses_Button_Click(object sender, EventArgs e)
		{
			// Server.Transfer carries on processing with Print.aspx inside the same request, so
			// the browser's address does not change.
			this.Server.Transfer(this.Page.ResolveUrl("Print.aspx"));
		}
	}
}
