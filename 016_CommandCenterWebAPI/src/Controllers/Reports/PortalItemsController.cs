/*
 * Lists and removes portal publications, which pair a report, report folder, project or project
 * folder with a user or user group on a portal. Both actions first require directory administrator
 * rights or one of the USE_VIC_AS_PUBLISHER or USE_VIC_AS_ADMIN feature permissions, and answer
 * 403 otherwise. Get seeds the shared reporting session provider from the session, fetches
 * published rows, keeps those the caller may see and hands them to DataTableHelper. Delete picks a
 * removal call by subscriber type and item type.
 */
using Evsano.Framework.Security;
using CommandCenter.API.Definition.Portal;
using CommandCenter.API.Enums;
using CommandCenter.WebAPI.Filters;
using DirectoryServer;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http.Description;
using Torrira.Data.AppearanceScheme;
using Torrira.Data.Reporting;

namespace CommandCenter.WebAPI.Controllers.Reports
{
	[ApiExplorerSettings(IgnoreApi = true)]
	public class PortalItemsController : BaseApiController
	{
		/// <summary>
		/// Retrieves a list of portal items based on the specified parameters.
		/// </summary>
		/// <param name="offset">The offset to start retrieving portal items.</param>
		/// <param name="limit">The maximum number of portal items to retrieve.</param>
		/// <param name="sort">The sorting criteria for the portal items.</param>
		/// <param name="search">The search criteria for the portal items.</param>
		/// <param name="filter">The filter criteria for the portal items.</param>
		/// <returns>An HttpResponseMessage containing the list of portal items.</returns>
		[HttpResponseContentType(typeof(IEnumerable<PortalItem>))]
		[AuthorizeSecurityRole(SecurityRole.Client)]
		public HttpResponseMessage Get(int? offset = null, int? limit = null, string sort = null, string search = null, string filter = null)
		{

			// Both session values are cast directly, so a missing DirectoryServerClient or Ticket
			// entry surfaces as an exception when it is dereferenced.
			var ds = (DirectoryServerClient)HttpContext.Current.Session["DirectoryServerClient"];
			var user = (VxUser)ds.GetSessionUser();

			var ticket = (Evsano.Framework.Security.AuthorizationTicket)HttpContext.Current.Session["Ticket"];

			// GetInstance hands back one shared provider, and these assignments set its context,
			// language and user values before the reporting permission checks below run.
			Torrira.Data.Reporting.DefaultSessionInformationProvider.GetInstance().Context = ticket.Context;
			Torrira.Data.Reporting.DefaultSessionInformationProvider.GetInstance().ContextId = Convert.ToUInt64(HttpContext.Current.Session["usmContextId"]);
			Torrira.Data.Reporting.DefaultSessionInformationProvider.GetInstance().DataLanguage = user.Language;
			Torrira.Data.Reporting.DefaultSessionInformationProvider.GetInstance().ApplicationLanguage = user.Language;
			Torrira.Data.Reporting.DefaultSessionInformationProvider.GetInstance().User = ticket.UserName;
			Torrira.Data.Reporting.DefaultSessionInformationProvider.GetInstance().UserId = (ulong)ticket.UserId;
			// Access needs any one of three grants: directory administrator, the publisher feature
			// or the admin feature.
			if (!CurrentIdentity.DirectoryServerClient.IsUserAdministrator
				&& !SecurityHelper.HasPermissionOnFeature(CurrentIdentity, "USE_VIC_AS_PUBLISHER")
				&& !SecurityHelper.HasPermissionOnFeature(CurrentIdentity, "USE_VIC_AS_ADMIN"))
			{
				return Request.CreateResponse(HttpStatusCode.Forbidden);
			}

			IEnumerable<PortalItem> result = Enumerable.Empty<PortalItem>();
			DataTableHelper.FromQueryStringParams(offset, limit, sort, search, filter);
			// The search text goes to the data layer here and is passed again to
			// GetDataTableResult below.
			var data = Torrira.InformationCenter.Data.DataManager.PortalData.GetPublishedItemsForGrid(CurrentIdentity.USMContextId, search);

			// A null table or zero rows leaves result as the empty sequence, which still produces
			// a normal paged response.
			if (data != null && data.Rows != null && data.Rows.Count > 0)
			{
				// Each Select wraps the previous anonymous object, so a.a.a.a holds row and
				// itemType, a.a.a adds itemId, a.a adds subscriberType and a adds subscriberId.
				// Enum.Parse throws on text that names no enum member. A Report row with ItemId 42
				// is kept only if HasPermission("REPORT2", "42", VISIBLE) is true. Folders use
				// REPORT2_CTNR, projects and project folders need $UNLOCK on the id cast to uint,
				// and other item types are dropped.
				result = data.Rows.Cast<DataRow>()
					.Select(row => new { row, itemType = (ReportPublishItemType)Enum.Parse(typeof(ReportPublishItemType), row.SafeRead<string>("ItemType")) })
					.Select(a => new { a, itemId = a.row.SafeRead<int>("ItemId") })
					.Select(a => new { a, subscriberType = (ReportPublishSubscriberType)Enum.Parse(typeof(ReportPublishSubscriberType), a.a.row.SafeRead<string>("SubscriberType")) })
					.Select(a => new { a, subscriberId = a.a.a.row.SafeRead<int>("SubscriberId") })
					.Where(a =>
						(a.a.a.a.itemType == ReportPublishItemType.Report && Torrira.Data.Reporting.Manager.HasPermission("REPORT2", a.a.a.itemId.ToString(), Torrira.Data.Reporting.Manager.SecurityAction.VISIBLE))
						|| (a.a.a.a.itemType == ReportPublishItemType.ReportFolder && Torrira.Data.Reporting.Manager.HasPermission("REPORT2_CTNR", a.a.a.itemId.ToString(), Torrira.Data.Reporting.Manager.SecurityAction.VISIBLE))
						|| (a.a.a.a.itemType == ReportPublishItemType.Project && CurrentIdentity.DirectoryServerClient.UserHasRightForObject((uint)a.a.a.itemId, "$UNLOCK"))
						|| (a.a.a.a.itemType == ReportPublishItemType.ProjectFolder && CurrentIdentity.DirectoryServerClient.UserHasRightForObject((uint)a.a.a.itemId, "$UNLOCK"))
					)
					.Select(a => new PortalItem
					{
						PortalId = a.a.a.a.row.SafeRead<int>("PortalId"),
						PortalName = a.a.a.a.row.SafeRead<string>("PortalName"),
						ItemTypeEnum = a.a.a.a.itemType,
						ItemId = a.a.a.itemId,
						ItemName = a.a.a.a.row.SafeRead<string>("ItemName"),
						SubscriberTypeEnum = a.a.subscriberType,
						SubscriberId = a.subscriberId,
						SubscriberName = a.a.a.a.row.SafeRead<string>("SubscriberName")
					});
			}

			// The LINQ chain is deferred, so parsing and permission checks run while
			// GetDataTableResult enumerates result and applies offset, limit, sort, search and
			// filter in the caller's language.
			return HttpResponseMessageExtensions.CreateResponse(Request, DataTableHelper.GetDataTableResult(result, CurrentIdentity.Language, offset, limit, sort, search, filter, true));
		}

		[AuthorizeSecurityRole(SecurityRole.Client)]
		public HttpResponseMessage Delete(PortalItem item)
		{
			// This is the same three-way access check as in Get, made before any lookup or
			// removal.
			if (!CurrentIdentity.DirectoryServerClient.IsUserAdministrator
				&& !SecurityHelper.HasPermissionOnFeature(CurrentIdentity, "USE_VIC_AS_PUBLISHER")
				&& !SecurityHelper.HasPermissionOnFeature(CurrentIdentity, "USE_VIC_AS_ADMIN"))
			{
				return Request.CreateResponse(HttpStatusCode.Forbidden);
			}

			// Reports and report folders are removed by an id resolved from the external ItemId.
			// Projects and project folders pass item.ItemId directly, so itemId stays 0 for them.
			var itemId = 0;
			if (item.ItemTypeEnum == ReportPublishItemType.Report)
			{
				itemId = Torrira.InformationCenter.Data.DataManager.PortalData.GetReportIdFromExternalId(item.ItemId);
			}
			else if (item.ItemTypeEnum == ReportPublishItemType.ReportFolder)
			{
				itemId = Torrira.InformationCenter.Data.DataManager.PortalData.GetReportFolderIdFromExternalId(item.ItemId);
			}

			// Only the User subscriber type selects the per-user removals, and every other
			// subscriber type goes to the user-group removals.
			if (item.SubscriberTypeEnum == ReportPublishSubscriberType.User)
			{
				switch (item.ItemTypeEnum)
				{
					case ReportPublishItemType.Report:
						Torrira.InformationCenter.Data.DataManager.PortalData.RemoveReportFromPortalUser(itemId, item.SubscriberId, item.PortalId);
						break;
					case ReportPublishItemType.ReportFolder:
						Torrira.InformationCenter.Data.DataManager.PortalData.RemoveReportFolderFromPortalUser(itemId, item.SubscriberId, item.PortalId);
						break;
					case ReportPublishItemType.Project:
						Torrira.InformationCenter.Data.DataManager.PortalData.RemoveProjectFromPortalUser(item.ItemId, item.SubscriberId, item.PortalId);
						break;
					case ReportPublishItemType.ProjectFolder:
						Torrira.InformationCenter.Data.DataManager.PortalData.RemoveProjectFolderFromPortalUser(item.ItemId, item.SubscriberId, item.PortalId);
						break;
				}
			}
			else
			{
				switch (item.ItemTypeEnum)
				{
					case ReportPublishItemType.Report:
						Torrira.InformationCenter.Data.DataManager.PortalData.RemoveReportFromPortalUserGroup(itemId, item.SubscriberId, item.PortalId);
						break;
					case ReportPublishItemType.ReportFolder:
						Torrira.InformationCenter.Data.DataManager.PortalData.RemoveReportFolderFromPortalUserGroup(itemId, item.SubscriberId, item.PortalId);
						break;
					case ReportPublishItemType.Project:
						Torrira.InformationCenter.Data.DataManager.PortalData.RemoveProjectFromPortalUserGroup(item.ItemId, item.SubscriberId, item.PortalId);
						break;
					case ReportPublishItemType.ProjectFolder:
						Torrira.InformationCenter.Data.DataManager.PortalData.RemoveProjectFolderFromPortalUserGroup(item.ItemId, item.SubscriberId, item.PortalId);
						break;
				}
			}

			// An item type matching none of the four cases removes nothing yet still answers 200.
			return Request.CreateResponse(HttpStatusCode.OK);
		}
	}
}
