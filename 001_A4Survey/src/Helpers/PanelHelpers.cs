/*
 * Renders an HTML import summary and chooses the panel that the session works with.
 */
using System.Collections.Generic;
using System.Text;
using System.Web;
using Resources;
using System.Web.Mvc;
using Torrira.A4Panel.Services;
using A4Survey.StateManagement;
using Evsano.API.Panel;

namespace A4Survey.Helpers
{
	public static class PanelHelpers
	{
		public static MvcHtmlString GetImportSummary(int importedItemsCount, IEnumerable<string> messages)
		{
			var sb = new StringBuilder();
			sb.AppendFormat("<div>{0}</div>", string.Format(InlineTexts.ImportedItems, importedItemsCount));
			foreach (string message in messages)
			{
				// Each message goes in its own div and is HTML-encoded, while the count line comes
				// first.
				sb.AppendFormat("<div>{0}</div>", HttpUtility.HtmlEncode(message));
			}
			return MvcHtmlString.Create(sb.ToString());
		}

		public static PanelPropertiesDTO GetSessionPanelOrLoadLastModified(PanelServicesFacade panelService, A4Survey.StateManagement.Session session)
		{
			// PanelId 0 means no panel has been chosen yet. In that case the last modified panel
			// is loaded and its Id is stored in the session, so later calls fetch that panel by
			// Id. If no panel exists, null is returned and PanelId stays 0.
			var panel = session.PanelId != 0 ? panelService.Panel.Get(session.PanelId) : panelService.Panel.GetLastModifiedPanel();
			if (session.PanelId == 0 && panel != null)
			{
				session.PanelId = panel.Id;
			}
			return panel;
		}
	}
}
