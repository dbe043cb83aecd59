/*
 * Renders the signed-in user's header menu with the HTML-encoded full name, followed by profile
 * and log-off links. Only when the user has more than one portal does it also show the current
 * portal's name and a labelled list of links for switching to the others.
 */
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Mvc;
using Evsano.API.Reporting;
using Resources;

namespace A4Survey.Helpers
{
	public static class PortalHelpers
	{

		public static MvcHtmlString GetHomeMenuActions(this HtmlHelper helper, PortalUserDTO user, PortalDTO currentPortal)
		{
			var sb = new StringBuilder();
			var url = new UrlHelper(helper.ViewContext.RequestContext);
			// The count is taken once and reused both for the name suffix and for the switch list.
			var portalCount = user.Portals.Count();

			sb.AppendLine("<div class=\"actions\">");
			sb.AppendLine("<ul class=\"navigation actions\">");
			sb.AppendLine("<li class=\"button-group dropdown-container\">");
			sb.AppendLine("<a class=\"dropdown-toggle\">");
			sb.AppendFormat("<span class=\"v-userName\">{0}</span>", HttpUtility.HtmlEncode(string.Format("{0} {1}", user.FirstName, user.LastName)));

			if (portalCount > 1)
			{
				sb.AppendFormat("<span class=\"portal-name\">({0})</span>", HttpUtility.HtmlEncode(currentPortal.Name));
			}

			sb.Append(helper.RenderIcon("caret-down"));

			sb.AppendLine("</a>");
			sb.AppendLine("<ul class=\"dropdown-menu\">");

			if (portalCount > 1)
			{
				sb.AppendFormat("<li class=\"label\">{0}</li>", Labels.Portals);
				// The current portal is left out of the list. Each link goes to Home/Index in the
				// Portal area with the portal id as the Portal route value, and both the URL and
				// the name are encoded.
				foreach (var portal in user.Portals.Where(p => p.Id != currentPortal.Id))
				{
					sb.AppendFormat("<li><a href=\"{0}\">{1}</a></li>", HttpUtility.HtmlAttributeEncode(url.Action("Index", "Home", new { area = "Portal", Portal = portal.Id })), HttpUtility.HtmlEncode(portal.Name));
				}
				sb.AppendLine("<li class=\"divider\"></li>");
			}

			sb.AppendFormat("<li><a href=\"{0}\" class=\"accountLink\">{1}</a></li>", url.Action("UserProfile", "Home", new { area = "Portal" }), Labels.Profile);
			sb.AppendLine("<li class=\"divider\"></li>");
			sb.AppendFormat("<li class=\"logoff\"><a href=\"{0}\"><span></span>{1}</a></li>", url.Action("LogOff", "Account", new { area = "Portal" }), Labels.LogOff);

			sb.AppendLine("</ul>");
			sb.AppendLine("</div>");

			return MvcHtmlString.Create(sb.ToString());
		}
	}
}
