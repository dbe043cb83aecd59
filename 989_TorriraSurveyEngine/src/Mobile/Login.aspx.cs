using System;
using System.Security.Claims;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace Torrira.SurveyEngine.Mobile
{
	/// <summary>
	/// Login page
	/// </summary>
	public class Login : Torrira.SurveyEngine.Login
	{
		protected HtmlHead Head1;

		/// <summary>
		/// Handles the Load event of the Page control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
		protected void Page_Load(object sender, EventArgs e)
		{
			var metaTag = new HtmlMeta();
			metaTag.Name = "og:title";
			// Falls back to "default" when no social media title is set.
			metaTag.Content = !string.IsNullOrEmpty(SocialMediaTitle) ? SocialMediaTitle : "default";
			this.MetaPlaceHolder.Controls.Add(metaTag);

			var metaTagImage = new HtmlMeta();
			metaTagImage.Name = "og:image";
			// Image tags hold only a scheme placeholder.
			metaTagImage.Content = "http://";
			this.MetaPlaceHolder.Controls.Add(metaTagImage);

			var metaTagImageSecuredUrl = new HtmlMeta();
			metaTagImageSecuredUrl.Name = "og:secure_url";
			metaTagImageSecuredUrl.Content = "http://";
			this.MetaPlaceHolder.Controls.Add(metaTagImageSecuredUrl);

			var metaTagTwitterImage = new HtmlMeta();
			metaTagTwitterImage.Name = "twitter:image";
			metaTagTwitterImage.Content = "http://";
			this.MetaPlaceHolder.Controls.Add(metaTagTwitterImage);

			var metaTagTwitterCard = new HtmlMeta();
			metaTagTwitterCard.Name = "twitter:card";
			metaTagTwitterCard.Content = "summary";
			this.MetaPlaceHolder.Controls.Add(metaTagTwitterCard);
		}

	}
}
