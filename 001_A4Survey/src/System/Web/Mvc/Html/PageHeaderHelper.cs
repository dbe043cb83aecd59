/*
 * Builds the HTML breadcrumb headers shown at the top of pages as raw strings, starting from the
 * current route's area, controller and action. Titles and help links come from resource entries
 * keyed area_controller or area_controller_action. Each public Render...PageHeader method
 * (general, admin, survey, project, notification, panel) builds a root, which is a home link, an
 * area title or an item selector. It then builds a list of breadcrumb items, and RenderBreadCrumb
 * joins the root and items with arrow separators. Section dropdowns and the survey and project
 * mega menus are filled from PageInfo lists, which the Get...SectionPages methods build by
 * checking license features, client settings and permissions for the session's client and user.
 * The survey, project and panel headers also embed the loaded item as JSON in a hidden field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Configuration;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using Resources;
using A4Survey.StateManagement;
using Evsano.API.Survey;
using A4Survey.Helpers;
using Evsano.Data.Facades.Security;
using Evsano.API.Enums;
using Evsano.API.Enums.Security;
using Evsano.Data.Facades.Licensing;
using Evsano.Data;
using Evsano.API.Enums.Client;
using System.Globalization;
using Evsano.API.MultiMode;
using Evsano.API.Projects.DTO;
using A4Survey.Areas.Project.Models;
using Evsano.API.Panel;
using System.Web;
using System.Resources;
using Newtonsoft.Json;
using static Newtonsoft.Json.JsonConvert;
using System.Web.Routing;
using A4Survey.Controllers;
using Evsano.Framework;
using Evsano.Framework.Configuration;

namespace System.Web.Mvc.Html
{
    public static partial class PageHeaderHelper
    {
        /// <summary>
        /// Describes one link target for section dropdowns and menus: the route parts, optional
        /// extra route values and the text to display.
        /// </summary>
        private class PageInfo
        {
            /// <summary>
            /// When no title is passed, the constructor reads it from the Pages resources under
            /// "area_controller_action". For example, ("Survey", "Analyze", "Results") reads
            /// "Survey_Analyze_Results". A missing resource entry leaves Title null, and the link
            /// then renders with empty text.
            /// </summary>
            public PageInfo(string area, string controller, string action, object routeValues = null, string title = null)
            {
                Area = area;
                Controller = controller;
                Action = action;
                RouteValues = routeValues;
                Title = title ?? GetPageTitle(area, controller, action);
            }

            public string Area { get; set; }

            public string Controller { get; set; }

            public string Action { get; set; }

            /// <summary>
            /// An anonymous object such as new { surveyId = 5 }. GetPageLink copies its properties
            /// into a RouteValueDictionary and then adds the area, so it must not carry an area
            /// property of its own.
            /// </summary>
            public object RouteValues { get; set; }

            public string Title { get; set; }
        }

        /// <summary>
        /// Returns the title of the page being rendered. The area comes from the route's data
        /// tokens, where Convert.ToString turns a missing token into an empty string. Controller
        /// and action come from required route values, which throw when absent.
        /// </summary>
        public static string GetPageTitle(this HtmlHelper helper)
        {
            var area = Convert.ToString(helper.ViewContext.RouteData.DataTokens["area"]);
            var controller = helper.ViewContext.RouteData.GetRequiredString("controller");
            var action = helper.ViewContext.RouteData.GetRequiredString("action");
            return GetPageTitle(area, controller, action);
        }

        /// <summary>
        /// Builds the resource key by joining area, controller and action with underscores, leaving
        /// out the action part when it is null. The key is read in the current UI culture, and a
        /// missing key gives null. Example: ("Project", "Settings", null) reads "Project_Settings",
        /// the section title, while the action "Quota" reads "Project_Settings_Quota".
        /// </summary>
        private static string GetResourceText(ResourceManager rm, string area, string controller, string action)
        {
            var resourceName = area + "_" + controller;
            if (action != null)
                resourceName += "_" + action;
            return rm.GetString(resourceName);
        }

        /// <summary>
        /// Uses the same key as GetPageTitle but always reads it in the "en" culture, so the result
        /// does not change with the user's language.
        /// </summary>
        public static string GetEnglishPageTitle(string area, string controller, string action)
        {
            return GetEnglishResourceText(global::Resources.Pages.ResourceManager, area, controller, action);
        }

        /// <summary>
        /// Follows the same key rule as GetResourceText, so a null action again yields the two-part
        /// section key. The only difference is the explicit culture passed to GetString.
        /// </summary>
        private static string GetEnglishResourceText(ResourceManager rm, string area, string controller, string action)
        {
            var resourceName = area + "_" + controller;
            if (action != null)
                resourceName += "_" + action;
            return rm.GetString(resourceName, CultureInfo.GetCultureInfo("en"));
        }

        /// <summary>
        /// Returns the localized title from the Pages resources. With the action omitted it returns
        /// the section title. The breadcrumb builders compare that section title with the root and
        /// action titles to decide which items to show.
        /// </summary>
        public static string GetPageTitle(string area, string controller, string action = null)
        {
            return GetResourceText(global::Resources.Pages.ResourceManager, area, controller, action);
        }

        /// <summary>
        /// Reads the ContextualHelp resources with the same area_controller_action key, so a page's
        /// help link is stored under the same name as its title.
        /// </summary>
        public static string GetPageHelpLink(string area, string controller, string action = null)
        {
            return GetResourceText(ContextualHelp.ResourceManager, area, controller, action);
        }

        /// <summary>
        /// Performs the identical lookup as GetPageHelpLink, so both return the same entry for the
        /// same arguments.
        /// </summary>
        public static string GetPopupHelpLink(string area, string controller, string action = null)
        {
            return GetResourceText(ContextualHelp.ResourceManager, area, controller, action);
        }

        /// <summary>
        /// Renders a PageInfo as an anchor. The route values are copied into a RouteValueDictionary
        /// before "area" is added; a RouteValues object that already has an area property would
        /// make Add throw. The CSS class joins the route parts, for example
        /// "pageSurveyAnalyzeResults". The title is placed between the tags exactly as it is.
        /// </summary>
        private static MvcHtmlString GetPageLink(this UrlHelper urlHelper, PageInfo page)
        {
            var routeValues = new RouteValueDictionary(page.RouteValues);
            routeValues.Add("area", page.Area);
            var href = urlHelper.Action(page.Action, page.Controller, routeValues);
            var className = "page" + page.Area + page.Controller + page.Action;
            var target = GetActionTarget(page.Area, page.Controller, page.Action);
            return new MvcHtmlString("<a href=\"" + href + "\" target=\"" + target + "\" class=\"" + className + "\">" + page.Title + "</a>");
        }

        /// <summary>
        /// Public variant for views. Only the area is passed as a route value, and the title falls
        /// back to the Pages resource. A null className renders as class="" because string
        /// concatenation treats null as empty.
        /// </summary>
        public static MvcHtmlString GetPageLink(this UrlHelper urlHelper, string area, string controller, string action, string className = null, string title = null)
        {
            var href = urlHelper.Action(action, controller, new { area = area });
            if (title == null)
                title = GetPageTitle(area, controller, action);
            var target = GetActionTarget(area, controller, action);
            return new MvcHtmlString("<a href=\"" + href + "\" target=\"" + target + "\" class=\"" + className + "\">" + title + "</a>");
        }

        private static string GetActionTarget(string area, string controller, string action)
        {
            var openNewTab = false;
            // Only the Survey/Distribute/TorriraAudience page opens in a new tab; every other
            // page link targets "_self". The comparison ignores case, and area, controller and
            // action must all be non-null here or Equals throws.
            if (area.Equals("Survey", StringComparison.OrdinalIgnoreCase) && controller.Equals("Distribute", StringComparison.OrdinalIgnoreCase) && action.Equals("TorriraAudience", StringComparison.OrdinalIgnoreCase))
                openNewTab = true;
            return openNewTab ? "_blank" : "_self";
        }

        /// <summary>
        /// Renders a title-only link whose href does nothing, so a click only runs the onClick
        /// script. The script is written inside a double-quoted attribute and therefore must not
        /// contain unescaped double quotes.
        /// </summary>
        public static MvcHtmlString GetCustomActionLink(string area, string controller, string action, string onClick = null)
        {
            var title = GetPageTitle(area, controller, action);
            return new MvcHtmlString("<a href=\"javascript:;\" onclick=\"" + onClick + "\">" + title + "</a>");
        }

        /// <summary>
        /// Works out where the header's home icon points. The defaults are the Index action on the
        /// current controller in the current area, and area and controller rules then replace one
        /// or both. Examples: Project/Data goes to Project Home/Index. Project/Monitoring goes to
        /// Monitoring/LiveSessions. Any Survey or Panel page goes to Home/Index. An area with no
        /// rule here, such as Admin or Notification, goes to Index on the current controller.
        /// </summary>
        private static string GetHomeAction(this UrlHelper urlHelper, Session session, string area, string controller, string action)
        {
            // Read up front but used only by the Diagnostics rule below.
            var isDebugWebUI = session.HasFlag(ApplicationMode.DebugWebUI);
            var defaultAction = "Index";
            var defaultController = controller;
            // Project area rules: Home keeps the current action, Monitoring lands on LiveSessions,
            // TaskSchedules keeps its own Index, and every other controller goes back to
            // Home/Index.
            if (area == "Project")
            {
                if (controller == "Home")
                    defaultAction = action;
                else if (controller == "Monitoring")
                    defaultAction = "LiveSessions";
                else if (controller != "TaskSchedules")
                    defaultController = "Home";
            }
            else if (area == "Survey")
            {
                defaultController = "Home";
            }
            else if (area == "Panel")
            {
                defaultController = "Home";
            }
            else if (area == "Settings")
            {
                // Settings area rules: the controller is kept and only the action changes, so the
                // home link stays inside the current settings section.
                if (controller == "Surveys")
                {
                    defaultAction = "DefaultMessages";
                }
                else if (controller == "MultiMode")
                {
                    // Picks the first MultiMode settings page the user may open, trying each
                    // command center permission or feature in turn. If no check passes, the action
                    // stays "Index".
                    var security = MultiModeContext.GetMultiMode(session.ClientId).Security;
                    if (security.HasPermission(ObjectType.USM_CC_SYSTEM_CONFIG, ObjectPermission.Modify))
                        defaultAction = "Index";
                    else if (security.HasPermission(ObjectType.USM_CC_SYSTEM_CONFIG, ObjectPermission.Read))
                        defaultAction = "DoNotCall";
                    else if (security.HasPermission(ObjectType.PhoneTemplate, ObjectPermission.Read))
                        defaultAction = "PhoneTemplates";
                    else if (security.HasPermission(ObjectType.USM_CC_LONGTABLE_MANAGER, ObjectPermission.Read))
                        defaultAction = "LongTables";
                    else if (security.HasPermission(ObjectType.WebSpace, ObjectPermission.Read))
                        defaultAction = "WebSpaces";
                    else if (security.HasPermission(ObjectType.WorkStation, ObjectPermission.Read))
                        defaultAction = "Workstations";
                    else if (security.HasFeature(FeaturePermission.USM_CC_CAN_EDIT_WORKFLOW))
                        defaultAction = "Workflow";
                    else if (security.HasFeature(FeaturePermission.AgentGroups))
                        defaultAction = "SystemModules";
                    else if (security.HasFeature(FeaturePermission.CAPIFileManagement) && security.HasFeature(FeaturePermission.ManageCAPIInterviewers))
                        defaultAction = "CAPIFileManagement";
                }
                else if (controller == "Distributions")
                {
                    // Distributions tries distribution lists, then exclusions, and finally
                    // Incoming. GetSectionPages adds Incoming without any permission check.
                    if (DataContext.Get(session.ClientId).Security.HasPermission(Features.ViewDistributionLists, session.User.Id))
                        defaultAction = "Index";
                    else if (DataContext.Get(session.ClientId).Security.HasPermission(Features.ManageExclusionList, session.User.Id))
                        defaultAction = "Exclusions";
                    else
                        defaultAction = "Incoming";
                }
                else if (controller == "Diagnostics")
                {
                    // Index is chosen for system admins, or in DebugWebUI mode for client
                    // administrators outside SaaS. Otherwise SynchronizationLogs is chosen when
                    // the command center is active, and Connections in every other case.
                    if (session.User.IsSysAdmin || (isDebugWebUI && DataContext.Get(session.ClientId).Security.IsUserAdministrator(session.User.Id) && (!ConfigManager.ApplicationConfig.IsSaaS)))
                        defaultAction = "Index";
                    else if (session.HasFlag(ApplicationMode.CommandCenterActive))
                        defaultAction = "SynchronizationLogs";
                    else
                        defaultAction = "Connections";
                }
            }
            // The area is passed explicitly, so the URL stays in the current area even when the
            // controller was switched to Home.
            return urlHelper.Action(defaultAction, defaultController, new { area = area });
        }

        /// <summary>
        /// The root title is normally the Pages entry keyed by the bare area name, for example
        /// "Survey". Admin pages show the client's name instead. Project Home pages use their own
        /// action title, and TaskSchedules and Monitoring use their section title. This matches
        /// GetHomeAction, which keeps those controllers as their own home.
        /// </summary>
        private static string GetRootTitle(Session session, string area, string controller, string action)
        {
            var rootTitle = Pages.ResourceManager.GetString(area);
            if (area == "Admin")
            {
                rootTitle = session.ClientName;
            }
            else if (area == "Project")
            {
                if (controller == "Home")
                    rootTitle = GetPageTitle("Project", controller, action);
                else if ((controller == "TaskSchedules") || (controller == "Monitoring"))
                    rootTitle = GetPageTitle("Project", controller);
            }
            return rootTitle;
        }

        /// <summary>
        /// Lists the sibling pages shown in a section's breadcrumb dropdown for the generic header.
        /// A null area or controller is switched on as an empty string, so it matches no case. Any
        /// area or controller without a case, such as Panel, gives an empty list. Pages are added
        /// in display order, and each one is gated by license features or by permissions of the
        /// session's user.
        /// </summary>
        private static IEnumerable<PageInfo> GetSectionPages(Session session, string area, string controller)
        {
            var userId = session.User.Id;
            IList<PageInfo> pages = new List<PageInfo>();
            switch (area ?? "")
            {
                case "Reporting":
                    {
                        switch (controller ?? "")
                        {
                            case "Survey":
                                {
                                    // Survey reporting needs the Reports license before either
                                    // page is checked against the user's permissions.
                                    if (DataContext.Get(session.ClientId).License.HasFeature(FeatureType.Reports))
                                    {
                                        if (DataContext.Get(session.ClientId).Security.HasPermission(Features.ViewReporting, userId))
                                            pages.Add(new PageInfo(area, controller, "Index"));
                                        if (DataContext.Get(session.ClientId).Security.HasPermission(Features.PublishInPortal, userId))
                                            pages.Add(new PageInfo(area, controller, "Publish"));
                                    }

                                    break;
                                }
                            case "Project":
                                {
                                    // Project reporting is governed by command center feature
                                    // permissions rather than client permissions. The dashboard
                                    // feature alone is enough for both Index and Publish.
                                    var security = MultiModeContext.GetMultiMode(session.ClientId).Security;
                                    if (security.HasFeature(FeaturePermission.USM_CC_USE_REPORTING) || security.HasFeature(FeaturePermission.USM_CC_CAN_USE_DASHBOARD))
                                        pages.Add(new PageInfo(area, controller, "Index"));
                                    if (security.HasFeature(FeaturePermission.USM_CC_CAN_USE_DASHBOARD) || security.HasFeature(FeaturePermission.USM_CC_USE_REPORTING_PORTAL))
                                        pages.Add(new PageInfo(area, controller, "Publish"));
                                    break;
                                }
                        }

                        break;
                    }
                case "Messaging":
                    {
                        // The Messaging pages use the CAPI and Offline controllers rather than the
                        // current one. The title passed in is the section title of that
                        // controller, for example "Messaging_CAPI", instead of the action title
                        // the constructor would look up.
                        if (session.HasFlag(ApplicationMode.CommandCenterActive) && MultiModeContext.System.GetSystemSettings().CAPIEnabled && MultiModeContext.GetMultiMode(session.ClientId).Security.HasFeature(FeaturePermission.USM_CC_CAN_USE_MESSAGING))
                            pages.Add(new PageInfo(area, "CAPI", "Index", null, GetPageTitle(area, "CAPI")));
                        if (session.HasFlag(ApplicationMode.DebugWebUI) && DataContext.Get(session.ClientId).License.HasFeature(FeatureType.Offline))
                            pages.Add(new PageInfo(area, "Offline", "Index", null, GetPageTitle(area, "Offline")));
                        break;
                    }
                case "Settings":
                    {

                        switch (controller ?? "")
                        {
                            case "MultiMode":
                                {
                                    var security = MultiModeContext.GetMultiMode(session.ClientId).Security;
                                    var systemSettings = MultiModeContext.System.GetSystemSettings();
                                    // Each MultiMode page has its own permission or feature check.
                                    // The CAPI file management page also needs CAPI to be enabled
                                    // system-wide and both CAPI features.
                                    if (security.HasPermission(ObjectType.USM_CC_SYSTEM_CONFIG, ObjectPermission.Modify))
                                        pages.Add(new PageInfo(area, controller, "Index"));
                                    if (security.HasPermission(ObjectType.USM_CC_SYSTEM_CONFIG, ObjectPermission.Read))
                                        pages.Add(new PageInfo(area, controller, "DoNotCall"));
                                    if (security.HasPermission(ObjectType.PhoneTemplate, ObjectPermission.Read))
                                        pages.Add(new PageInfo(area, controller, "PhoneTemplates"));
                                    if (security.HasPermission(ObjectType.USM_CC_LONGTABLE_MANAGER, ObjectPermission.Read))
                                        pages.Add(new PageInfo(area, controller, "LongTables"));
                                    if (security.HasPermission(ObjectType.WebSpace, ObjectPermission.Read))
                                        pages.Add(new PageInfo(area, controller, "WebSpaces"));
                                    if (security.HasPermission(ObjectType.WorkStation, ObjectPermission.Read))
                                        pages.Add(new PageInfo(area, controller, "Workstations"));
                                    if (security.HasFeature(FeaturePermission.USM_CC_CAN_EDIT_WORKFLOW))
                                        pages.Add(new PageInfo(area, controller, "Workflow"));
                                    if (security.HasFeature(FeaturePermission.AgentGroups))
                                        pages.Add(new PageInfo(area, controller, "SystemModules"));
                                    if (systemSettings.CAPIEnabled && security.HasFeature(FeaturePermission.CAPIFileManagement) && security.HasFeature(FeaturePermission.ManageCAPIInterviewers))
                                        pages.Add(new PageInfo(area, controller, "CAPIFileManagement"));
                                    break;
                                }
                            case "Distributions":
                                {
                                    if (DataContext.Get(session.ClientId).Security.HasPermission(Features.ViewDistributionLists, userId))
                                        pages.Add(new PageInfo(area, controller, "Index"));
                                    if (DataContext.Get(session.ClientId).Security.HasPermission(Features.ManageExclusionList, userId))
                                        pages.Add(new PageInfo(area, controller, "Exclusions"));
                                    
                                    // Incoming and Outgoing have no permission check and are
                                    // always listed. OutgoingSMS needs the SMS license.
                                    pages.Add(new PageInfo(area, controller, "Incoming"));
                                    pages.Add(new PageInfo(area, controller, "Outgoing"));
                                    if (DataContext.Get(session.ClientId).License.HasFeature(FeatureType.SMS))
                                        pages.Add(new PageInfo(area, controller, "OutgoingSMS"));

                                    break;
                                }
                            case "Licenses":
                                {
                                    pages.Add(new PageInfo(area, controller, "Index"));
                                    pages.Add(new PageInfo(area, controller, "CompletedCases"));
                                    break;
                                }
                            case "Reporting":
                                {
                                    // Reporting settings replace the list with four fixed pages
                                    // and do no permission checks.
                                    pages = new[] { "Index", "UserGroups", "Portals", "Companies" }.Select(s => new PageInfo(area, controller, s)).ToList();
                                    break;
                                }
                            case "Diagnostics":
                                {
                                    // Index, RequestLogs, Sessions and SurveySessions need
                                    // DebugWebUI mode plus either a system admin or, outside SaaS,
                                    // a client administrator.
                                    bool isDebugWebUI = session.HasFlag(ApplicationMode.DebugWebUI);
                                    if (isDebugWebUI)
                                    {
                                        if (session.User.IsSysAdmin || (DataContext.Get(session.ClientId).Security.IsUserAdministrator(userId) && (!ConfigManager.ApplicationConfig.IsSaaS)))
                                        {
                                            pages.Add(new PageInfo(area, controller, "Index"));
                                            pages.Add(new PageInfo(area, controller, "RequestLogs"));
                                            pages.Add(new PageInfo(area, controller, "Sessions"));
                                            pages.Add(new PageInfo(area, controller, "SurveySessions"));
                                        }
                                    }

                                    if (session.HasFlag(ApplicationMode.CommandCenterActive))
                                        pages.Add(new PageInfo(area, controller, "SynchronizationLogs"));

                                    // Connections is offered only to users who are not system
                                    // admins, in DebugWebUI mode, and who hold the online
                                    // connections permission.
                                    if (!session.User.IsSysAdmin && isDebugWebUI && DataContext.Get(session.ClientId).Security.HasPermission(Features.ViewTabOnlineConnections, userId))
                                        pages.Add(new PageInfo(area, controller, "Connections"));

                                    // MobileOfflineLogs needs DebugWebUI, the Offline license and
                                    // a system admin or client administrator. The SaaS condition
                                    // from the group above is not part of this check.
                                    if (isDebugWebUI && DataContext.Get(session.ClientId).License.HasFeature(FeatureType.Offline) && (session.User.IsSysAdmin || DataContext.Get(session.ClientId).Security.IsUserAdministrator(userId)))
                                        pages.Add(new PageInfo(area, controller, "MobileOfflineLogs"));

                                    break;
                                }
                            case "Users":
                                {
                                    // Users gets its Index and Groups dropdown only when the
                                    // command center is active and the AgentGroups feature is
                                    // present. Otherwise the list stays empty and the breadcrumb
                                    // shows a plain title.
                                    if (session.HasFlag(ApplicationMode.CommandCenterActive) && MultiModeContext.GetMultiMode(session.ClientId).Security.HasFeature(FeaturePermission.AgentGroups))
                                        pages = new[] { "Index", "Groups" }.Select(s => new PageInfo(area, controller, s)).ToList();
                                    break;
                                }
                            case "Surveys":
                                {
                                    pages.Add(new PageInfo(area, controller, "DefaultMessages"));
                                    // Both lookup table pages depend on the LookupTables license.
                                    // DefaultMessages, CustomProperties and SampleProviders are
                                    // always listed.
                                    if (DataContext.Get(session.ClientId).License.HasFeature(FeatureType.LookupTables))
                                    {
                                        pages.Add(new PageInfo(area, controller, "LookupTables"));
                                        pages.Add(new PageInfo(area, controller, "LookupTablesTranslations"));
                                    }

                                    pages.Add(new PageInfo(area, controller, "CustomProperties"));
                                    pages.Add(new PageInfo(area, controller, "SampleProviders"));
                                    break;
                                }
                        }

                        break;
                    }
            }

            // The result is never null. An empty list makes RenderBreadCrumbItem fall back to a
            // plain title.
            return pages;
        }

        /// <summary>
        /// Entry point for general area pages. The result is a survey-block div holding the root
        /// and the breadcrumb items for the current route.
        /// </summary>
        public static MvcHtmlString RenderPageHeader(this HtmlHelper helper, Session session)
        {
            var sb = new StringBuilder();
            sb.Append("<div id=\"survey-block\">");
            // The PageHeader helper intentionally uses GetRequiredString instead of ValueOrDefault because ValueOrDefault has the potential to retrieve the wrong
            // values and will revert to the defaults in web.config if the action parameters are supplied. If issues arise with requests that have malformed
            // urls go back and fix those requests instead.

            var area = Convert.ToString(helper.ViewContext.RouteData.DataTokens["area"]);
            var controller = helper.ViewContext.RouteData.GetRequiredString("controller");
            var action = helper.ViewContext.RouteData.GetRequiredString("action");
            // RenderRoot and GetBreadCrumbItems both call GetRootTitle with the same arguments.
            // The root text and the comparisons that drop repeated titles therefore use the same
            // value.
            sb.Append(RenderBreadCrumb(helper, RenderRoot(helper, session, area, controller, action), GetBreadCrumbItems(helper, session, area, controller, action)));
            sb.Append("</div>");
            return new MvcHtmlString(sb.ToString());
        }

        /// <summary>
        /// The root is three h2 elements: the home icon linked through GetHomeAction, an arrow
        /// icon, and the root title as plain text.
        /// </summary>
        private static string RenderRoot(HtmlHelper helper, Session session, string area, string controller, string action)
        {
            var urlHelper = new UrlHelper(helper.ViewContext.RequestContext);
            var sb = new StringBuilder();

            sb.AppendFormat("<h2><a href=\"{0}\">{1}</a></h2>", GetHomeAction(urlHelper, session, area, controller, action), IconsHelpers.RenderIcon(helper, "home"));
            sb.AppendFormat("<h2>{0}</h2>", IconsHelpers.RenderIcon(helper, "angle-right"));
            sb.AppendFormat("<h2>{0}</h2>", GetRootTitle(session, area, controller, action));
            return sb.ToString();
        }

        /// <summary>
        /// Builds the breadcrumb items after the root. A section item is added when the section
        /// title exists and differs from the root title, followed by the action title when that
        /// differs from the section title. Without a usable section title, the action title alone
        /// follows when it differs from the root. Example: Settings/Distributions/Exclusions gives
        /// a "Settings_Distributions" item, which is a dropdown when the user has two or more
        /// pages, then the "Settings_Distributions_Exclusions" title.
        /// </summary>
        private static IEnumerable<string> GetBreadCrumbItems(HtmlHelper helper, Session session, string area, string controller, string action)
        {
            var urlHelper = new UrlHelper(helper.ViewContext.RequestContext);

            IList<string> items = new List<string>();
            // The Home/Index page of an area gets no items, so only the root is shown.
            if (controller != "Home" || action != "Index")
            {
                var rootTitle = GetRootTitle(session, area, controller, action);
                var sectionTitle = GetPageTitle(area, controller);
                var actionTitle = GetPageTitle(area, controller, action);
                if ((!string.IsNullOrWhiteSpace(sectionTitle)) && (rootTitle != sectionTitle))
                {
                    // The page links are built lazily by Select and are only turned into anchors
                    // inside RenderBreadCrumbItem.
                    var pages = GetSectionPages(session, area, controller).Select(p => urlHelper.GetPageLink(p));
                    items.Add(RenderBreadCrumbItem(helper, sectionTitle, pages));
                    // Lookup table pages show a LookupTables item and the table's name instead of
                    // an action title. The route must carry an "id" value, because ToString is
                    // called on it directly. A value that does not parse leaves the id at 0 before
                    // the lookup.
                    if (action == "LookupTableName")
                    {
                        items.Add(RenderBreadCrumbItem(helper, Titles.ResourceManager.GetString("LookupTables"), null));
                        int lookupTableId;
                        int.TryParse(helper.ViewContext.RouteData.Values["id"].ToString(), out lookupTableId);
                        var lutName = DataContext.Get(session.ClientId).LookupTables.GetLookupTable(lookupTableId).Name;
                        // Names longer than 40 characters are cut to their first 40, with no
                        // ellipsis, and then HTML encoded. A 55-character name therefore shows 40
                        // characters.
                        lutName = (lutName.Length > 40) ? lutName.Substring(0, 40) : lutName;
                        items.Add(RenderBreadCrumbItem(helper, HttpUtility.HtmlEncode(lutName), null));
                    }
                    else if ((!string.IsNullOrWhiteSpace(actionTitle)) && (sectionTitle != actionTitle))
                        items.Add("<h2>" + actionTitle + "</h2>");
                }
                else if ((!string.IsNullOrWhiteSpace(actionTitle)) && (rootTitle != actionTitle))
                    items.Add("<h2>" + actionTitle + "</h2>");
            }

            return items;
        }

        /// <summary>
        /// A title becomes a dropdown only when there are at least two links. With no link or a
        /// single link, the title renders as a plain h2 and the single link is not shown. The title
        /// is inserted as given, so callers that pass user text encode it first, as happens with
        /// the lookup table name.
        /// </summary>
        private static string RenderBreadCrumbItem(HtmlHelper helper, string title, IEnumerable<MvcHtmlString> links = null)
        {
            var sb = new StringBuilder();
            if ((links != null) && (links.Count() > 1))
            {
                sb.AppendFormat("<h2 class=\"button-group dropdown-container\">{0}{1}", title, IconsHelpers.RenderIcon(helper, "caret-down"));
                sb.Append("<ul class=\"dropdown-menu left-align\">");
                foreach (var link in links)
                {
                    sb.AppendFormat("<li>{0}</li>", link);
                }

                sb.Append("</ul>");
                sb.Append("</h2>");
            }
            else
                sb.AppendFormat("<h2>{0}</h2>", title);

            return sb.ToString();
        }

        /// <summary>
        /// Wraps the root and items in the survey-header div, with an arrow h2 before each item.
        /// Null, empty or whitespace items are skipped, so no separator is written without an item
        /// after it.
        /// </summary>
        private static string RenderBreadCrumb(HtmlHelper helper, string root, IEnumerable<string> items)
        {
            var sb = new StringBuilder();
            sb.Append("<div id=\"survey-header\" class=\"v-surveyHeader\">");
            sb.Append(root);
            foreach (var item in items)
            {
                if (!string.IsNullOrWhiteSpace(item))
                {
                    sb.AppendFormat("<h2>{0}</h2>", IconsHelpers.RenderIcon(helper, "angle-right"));
                    sb.Append(item);
                }
            }

            sb.Append("</div>");
            return sb.ToString();
        }

        /// <summary>
        /// Builds the header for the Admin area. For the General, Panel and Licensing controllers,
        /// the root is a home link to General/Clients followed by the Clients title. Every other
        /// controller shows only its Titles entry keyed by the controller name, with no home link.
        /// </summary>
        public static MvcHtmlString RenderAdminPageHeader(this HtmlHelper helper, Session session)
        {
            var sb = new StringBuilder();
            sb.Append("<div id=\"survey-block\">");
            var controller = helper.ViewContext.RouteData.GetRequiredString("controller");
            var action = helper.ViewContext.RouteData.GetRequiredString("action");
            var rootTitle = string.Empty;
            if (controller == "General" || controller == "Panel" || controller == "Licensing")
            {
                var urlHelper = new UrlHelper(helper.ViewContext.RequestContext);
                // Action is called without an area, so the URL uses the area of the current
                // request.
                rootTitle = string.Format("<h2><a href=\"{0}\">{1}</a></h2><h2>{2}</h2><h2>{3}</h2>", urlHelper.Action("Clients", "General"), IconsHelpers.RenderIcon(helper, "home"), IconsHelpers.RenderIcon(helper, "angle-right"), Titles.Clients);
            }
            else
            {
                // If Titles has no entry for the controller, GetString returns null and the root
                // renders as an empty h2.
                rootTitle = string.Format("<h2>{0}</h2>", Titles.ResourceManager.GetString(controller));
            }

            sb.Append(RenderBreadCrumb(helper, rootTitle, GetAdminBreadCrumbItems(helper, session, controller, action)));
            sb.Append("</div>");
            return new MvcHtmlString(sb.ToString());
        }

        /// <summary>
        /// Builds up to two items. The root title used for comparison is the client name from
        /// GetRootTitle. Each title is added only when it is not blank and differs from the one
        /// before it, so a repeated title appears once. General/Clients itself gets no items. For a
        /// controller outside the three client controllers, the single item is the page title under
        /// "Admin_controller_action".
        /// </summary>
        public static IEnumerable<string> GetAdminBreadCrumbItems(HtmlHelper helper, Session session, string controller, string action)
        {
            IList<string> items = new List<string>();
            var rootTitle = GetRootTitle(session, "Admin", controller, action);
            string secondTitle = null;
            string thirdTitle = null;
            if (controller == "General" || controller == "Panel" || controller == "Licensing")
            {
                if (controller != "General" || action != "Clients")
                {
                    secondTitle = session.ClientName;
                    thirdTitle = GetPageTitle("Admin", controller, action);
                }
            }
            else
            {
                secondTitle = GetPageTitle("Admin", controller, action);
            }

            if (!string.IsNullOrWhiteSpace(secondTitle) && (rootTitle != secondTitle))
                items.Add(RenderBreadCrumbItem(helper, secondTitle));
            if (!string.IsNullOrWhiteSpace(thirdTitle) && (secondTitle != thirdTitle))
                items.Add(RenderBreadCrumbItem(helper, thirdTitle));
            return items;
        }

        #region Survey Helpers

        /// <summary>
        /// Lists the pages of one survey menu section, keyed by controller. Survey permissions are
        /// checked per survey for the session's user, and license checks use the session's client.
        /// A controller without its own case, including Questionnaire as the menu passes it, falls
        /// to the default case with the questionnaire and design pages.
        /// </summary>
        private static IEnumerable<PageInfo> GetSurveySectionPages(Evsano.API.Survey.SurveyDTO survey, Session session, string controller)
        {
            var surveyId = survey.Id;
            var userId = session.User.Id;
            var security = DataContext.Get(session.ClientId).Security;
            var license = DataContext.Get(session.ClientId).License;
            var client = DataContext.System.GetClient(session.ClientId, true);
            var isSaas = ConfigManager.ApplicationConfig.IsSaaS;
            IList<PageInfo> pages = new List<PageInfo>();
            var area = "Survey";
            // Every page built below carries the survey id in its links, except TorriraAudience.
            var routeValues = new { surveyId = survey.Id };
            switch (controller ?? "")
            {
                case "Settings":
                    {
                        if (security.HasPermission(Permissions.ModifyQuestionnaire, surveyId, userId))
                        {
                            // Settings pages all require ModifyQuestionnaire. Mobile is added only
                            // for surveys that do not use UseS2, and Offline needs both the
                            // license and an offline survey.
                            pages = pages.Concat(new[] { "General", "Questionnaire", "Access", "Session", "Termination" }.Select(s => new PageInfo(area, controller, s, routeValues))).ToList();
                            if (!survey.UseS2)
                                pages.Add(new PageInfo(area, controller, "Mobile", routeValues));
                            if (license.HasFeature(FeatureType.Offline) && survey.IsOffline)
                                pages.Add(new PageInfo(area, controller, "Offline", routeValues));
                        }

                        break;
                    }
                case "Translate":
                    {
                        // All Translate pages share one check on a combined flag value.
                        // FindAndReplace adds a second check that combines Modify with translation
                        // rights.
                        if (security.HasPermission(Permissions.ModifyQuestionnaire | Permissions.ModifyQuestionnaireTranslation | Permissions.ModifyQuestionnaireTranslation, surveyId, userId))
                        {
                            pages = new[] { "Questions", "Messages", "LookAndFeel" }.Select(s => new PageInfo(area, controller, s, routeValues)).ToList();
                            if (security.HasPermission(Permissions.Modify | Permissions.ModifyQuestionnaireTranslation, surveyId, userId))
                                pages.Add(new PageInfo(area, controller, "FindAndReplace", routeValues));
                        }

                        break;
                    }
                case "Offline":
                    {
                        // Offline pages need the Offline license and an offline survey before any
                        // individual permission is checked.
                        if (license.HasFeature(FeatureType.Offline) && survey.IsOffline)
                        {
                            if (security.HasPermission(Permissions.ViewOfflineActivity, surveyId, userId))
                                pages.Add(new PageInfo(area, "Offline", "CaseAssignmentRules", routeValues));
                            if (license.HasFeature(FeatureType.Quotas) && security.HasPermission(Permissions.ModifyQuota, surveyId, userId))
                                pages.Add(new PageInfo(area, "Offline", "Quotas", routeValues));
                            if (security.HasPermission(Permissions.QualityControl, surveyId, userId))
                                pages.Add(new PageInfo(area, "Offline", "QualityControl", routeValues));
                        }

                        break;
                    }
                case "Distribute":
                    {
                        if (security.HasPermission(Permissions.ViewDistribution, surveyId, userId))
                            pages.Add(new PageInfo(area, "Distribute", "Index", routeValues));
                        if (license.HasFeature(FeatureType.ExportResponses) && security.HasPermission(Permissions.ImportSample, surveyId, userId))
                            pages.Add(new PageInfo(area, "Distribute", "ImportSample", routeValues));

                        // TorriraAudience depends on a client setting read through
                        // DataContext.Current. It is added without route values, so its link
                        // carries only the area, and GetActionTarget makes it open in a new tab.
                        if (!DataContext.Current.Configuration.GetClientSetting<bool>("EnableTorriraAudience"))
                            break;
                        pages.Add(new PageInfo(area, "Distribute", "TorriraAudience"));
                        break;
                    }
                case "Analyze":
                    {
                        if (security.HasPermission(Permissions.ViewSurveyStatus, surveyId, userId))
                            pages.Add(new PageInfo(area, "Analyze", "Participation", routeValues));
                        if (security.HasPermission(Permissions.ViewQuickResults, surveyId, userId))
                            pages.Add(new PageInfo(area, "Analyze", "Results", routeValues));
                        if (security.HasPermission(Permissions.ViewRespondent, surveyId, userId))
                            pages.Add(new PageInfo(area, "Analyze", "Respondents", routeValues));
                        if (license.HasFeature(FeatureType.ExportResponses) && security.HasPermission(Permissions.ExtractResults, surveyId, userId))
                            pages.Add(new PageInfo(area, "Analyze", "ExportResponses", routeValues));
                        if (license.HasFeature(FeatureType.Offline) && survey.IsOffline && security.HasPermission(Permissions.ViewOfflineActivity, surveyId, userId))
                            pages.Add(new PageInfo(area, "Analyze", "OfflineActivity", routeValues));
                        // Analytics needs the ExportResponses license, a MarketSight user id on
                        // the session and a dataset id on the survey. No survey permission is
                        // checked for it.
                        if (license.HasFeature(FeatureType.ExportResponses) && !string.IsNullOrWhiteSpace(session.MarketSight.UserId) && !string.IsNullOrWhiteSpace(survey.MarketSightDatasetId))
                            pages.Add(new PageInfo(area, "Analyze", "Analytics", routeValues));
                        break;
                    }
                case "AdvancedAnalytics":
                    {
                        // These pages point to the NpsAnalytics, TextHighlighter and ImageHeatMap
                        // controllers even though the section is AdvancedAnalytics.
                        // RenderSurveyPageHeader maps those controllers back to AdvancedAnalytics
                        // so that their breadcrumbs find this list.
                        var isAdvancedAnalyticsFeatureEnabled = DataContext.Current.Configuration.GetClientSetting<bool>(FeatureToggleKey.Advanced_Analytics.ToString(), false);
                        var isUserAdmin = session.User.IsSysAdmin || DataContext.Current.Security.IsUserAdministrator(userId);
                        // The sentiment and NPS dashboards each need the advanced analytics
                        // toggle, a SaaS deployment, a UseS2 survey and the matching dashboard
                        // permission.
                        if (isAdvancedAnalyticsFeatureEnabled && isSaas && survey.UseS2 && security.HasPermission(AdvancedAnalytics.ViewSentimentDashboard, userId))
                            pages.Add(new PageInfo(area, "AdvancedAnalytics", "TextAndSentimentAnalysis", routeValues));

                        if (isAdvancedAnalyticsFeatureEnabled && isSaas && survey.UseS2 && security.HasPermission(AdvancedAnalytics.ViewNpsDashboard, userId))
                            pages.Add(new PageInfo(area, "NpsAnalytics", "NpsAnalyticsResults", routeValues));

                        if (survey.UseS2)
                        {
                            var isTopicExtractionFeatureEnabled = DataContext.Current.Configuration.GetClientSetting<bool>(FeatureToggleKey.EnableTextHighlighter.ToString(), false);
                            // The text highlighter does not depend on the advanced analytics
                            // toggle or on SaaS. It needs its own toggle plus either an admin user
                            // or the dashboard permission.
                            if (isTopicExtractionFeatureEnabled && (isUserAdmin || security.HasPermission(AdvancedAnalytics.ViewTextHighlighterDashboard, userId)))
                                pages.Add(new PageInfo(area, "TextHighlighter", "TextHighlighterResults", routeValues));
                        }

                        // The heat map needs the advanced analytics toggle, its own heat map
                        // toggle, a UseS2 survey and the dashboard permission, but not SaaS.
                        if (isAdvancedAnalyticsFeatureEnabled && survey.UseS2 && DataContext.Current.Configuration.GetClientSetting<bool>(FeatureToggleKey.EnableHeatMap.ToString(), false) && security.HasPermission(AdvancedAnalytics.ViewImageHeatMapDashboard, userId))
                            pages.Add(new PageInfo(area, "ImageHeatMap", "ImageHeatMapResults", routeValues));

                        break;
                    }
                default:
                    {
                        // The questionnaire editor, the theme page, import, export and word import
                        // all sit behind ModifyQuestionnaire. The theme page is Theme for UseS2
                        // surveys and LookAndFeel otherwise. Quotas, Simulation and ChangeLog are
                        // checked separately, so a user without edit rights can still get a
                        // non-empty list.
                        if (security.HasPermission(Permissions.ModifyQuestionnaire, surveyId, userId))
                        {
                            pages.Add(new PageInfo(area, "Questionnaire", "Edit", routeValues));
                            if(survey.UseS2)
                                pages.Add(new PageInfo(area, "Theme", "Index", routeValues));
                            else
                                pages.Add(new PageInfo(area, "LookAndFeel", "Index", routeValues));
                            if (security.HasPermission(Permissions.ModifyQuestionnaire, surveyId, userId))
                                pages.Add(new PageInfo(area, "ImportExport", "Import", routeValues));
                            pages.Add(new PageInfo(area, "ImportExport", "Export", routeValues));
                            if(DataContext.Current.Configuration.GetClientSetting<bool>(FeatureToggleKey.EnableWordImport.ToString(), false) && security.HasPermission(Permissions.ModifyQuestionnaire, surveyId, userId))
                                pages.Add(new PageInfo(area, "WordImport", "Index", routeValues));
                        }

                        if (license.HasFeature(FeatureType.Quotas) && security.HasPermission(Permissions.ViewQuota, surveyId, userId))
                            pages.Add(new PageInfo(area, "Quotas", "Index", routeValues));
                        // Simulation and ChangeLog use client-wide feature permissions rather than
                        // per-survey ones.
                        if (license.HasFeature(FeatureType.Simulation) && security.HasPermission(Features.Simulation, userId))
                            pages.Add(new PageInfo(area, "Simulation", "Index", routeValues));
                        if (security.HasPermission(Features.ViewChangeLog, userId))
                            pages.Add(new PageInfo(area, "ChangeLog", "Index", routeValues));
                        break;
                    }
            }

            return pages;
        }

        /// <summary>
        /// Entry point for survey pages. An explicit controller, action or survey id overrides the
        /// route, and missing ones are read from it. The survey is loaded only for a positive id.
        /// The resolved controller, action and id are written as data attributes on the
        /// survey-block div.
        /// </summary>
        public static MvcHtmlString RenderSurveyPageHeader(this HtmlHelper helper, Session session, string currentController = null, string currentAction = null, int surveyId = 0)
        {
            var sb = new StringBuilder();
            SurveyDTO survey = null;
            var dataContext = DataContext.Get(session.ClientId);
            if (string.IsNullOrWhiteSpace(currentController))
                currentController = helper.ViewContext.RouteData.GetRequiredString("controller");
            // The three analytics controllers are shown as the AdvancedAnalytics section, so its
            // title and page list are used in their breadcrumbs.
            if (currentController == "NpsAnalytics" || currentController == "TextHighlighter" || currentController == "ImageHeatMap")
                currentController = "AdvancedAnalytics";
            if (string.IsNullOrWhiteSpace(currentAction))
                currentAction = helper.ViewContext.RouteData.GetRequiredString("action");
            // This runs only when no id was passed. The route's surveyId is used first. If it is
            // missing, unparsable or names a survey that does not exist, the user's latest survey
            // is taken instead. An id passed by the caller skips the existence check.
            if (surveyId == 0)
            {
                int.TryParse(Convert.ToString(helper.ViewContext.RouteData.Values["surveyId"]), out surveyId);
                if (surveyId == 0 || !dataContext.Survey.SurveyExists(surveyId))
                    surveyId = dataContext.Survey.GetUserLatestSurveyId(session.User.Id);
            }

            // With no positive id, survey stays null. The root then shows a plain title, no mega
            // menu and no breadcrumb items.
            if (surveyId > 0)
                survey = SurveyHelper.RetrieveSurveyInfo(session.ClientId, surveyId, session.TimeZone);

            sb.AppendFormat("<div id=\"survey-block\" data-controller=\"{0}\" data-action=\"{1}\" data-surveyid=\"{2}\">", currentController, currentAction, surveyId);
            sb.Append(RenderBreadCrumb(helper, RenderSurveyRoot(helper, survey, session, currentController, currentAction), GetSurveyBreadCrumbItems(helper, survey, session, currentController, currentAction)));
            if (survey != null)
            {
                // The survey is serialized to JSON and written into a hidden input named
                // survey-data. Html.Hidden encodes the value for the attribute.
                sb.Append(helper.Hidden("survey-data", SerializeObject(survey)));
            }
            sb.Append("</div>");
            return new MvcHtmlString(sb.ToString());
        }

        /// <summary>
        /// Wizard pages are actions ending in "Wizard" on Analyze, Distribute or Extraction, for
        /// example Analyze/ExportWizard. On those pages the root shows a plain title instead of the
        /// item selector. The action must not be null.
        /// </summary>
        private static bool IsWizard(string controller, string action)
        {
            return (controller == "Analyze" || controller == "Distribute" || controller == "Extraction") && action.EndsWith("Wizard");
        }

        /// <summary>
        /// Builds the survey root: the home link, an arrow, then either a searchable survey
        /// selector or a plain title. The selector appears only when a survey is loaded, the page
        /// is not a wizard and it is not Home/Index. A loaded survey that is not deleted then gets
        /// the mega menu toggle, which has a status class and the whole survey menu nested inside
        /// it.
        /// </summary>
        private static string RenderSurveyRoot(HtmlHelper helper, SurveyDTO survey, Session session, string controller, string action)
        {
            var urlHelper = new UrlHelper(helper.ViewContext.RequestContext);
            var sb = new StringBuilder();
            sb.AppendFormat("<h2><a href=\"{0}\">{1}</a></h2>", GetHomeAction(urlHelper, session, "Survey", controller, action), IconsHelpers.RenderIcon(helper, "home"));
            sb.AppendFormat("<h2>{0}</h2>", IconsHelpers.RenderIcon(helper, "angle-right"));
            var rootTitle = GetRootTitle(session, "Survey", controller, action);
            if ((survey != null) && !IsWizard(controller, action) && (controller != "Home" || action != "Index"))
            {
                sb.Append(RenderItemSelector(helper, "h-surveySelector", rootTitle));
            }
            else
            {
                sb.AppendFormat("<h2>{0}</h2>", rootTitle);
            }

            if (survey != null && survey.StatusEnum != SurveyStatus.Deleted)
            {
                if (sb.Length > 0)
                    sb.AppendFormat("<h2>{0}</h2>", IconsHelpers.RenderIcon(helper, "angle-right"));
                // The status CSS class comes from EvaluatedStatusEnum. The start and stop buttons
                // in RenderSurveyMenuInfo are chosen from StatusEnum instead.
                sb.AppendFormat("<h2 class=\"h-megaMenuToggle mega-menu-toggle {0}\">", survey.EvaluatedStatusEnum.ToLowerString());
                // When changes are waiting to be deployed, the warning icon is shown even for
                // stopped or completed surveys. Otherwise stopped and completed surveys get their
                // own icons, and other statuses get none.
                if (DeployNeeded(survey))
                {
                    sb.Append(IconsHelpers.RenderIcon(helper, "exclamation-triangle", "survey-status-icon"));
                }
                else if (survey.EvaluatedStatusEnum == SurveyStatus.Stopped)
                {
                    sb.Append(IconsHelpers.RenderIcon(helper, "stop-circle", "survey-status-icon"));
                }
                else if (survey.EvaluatedStatusEnum == SurveyStatus.Completed)
                {
                    sb.Append(IconsHelpers.RenderIcon(helper, "check-circle", "survey-status-icon"));
                }

                // Names over 43 characters show their first 40 plus "...", with the full name in
                // the title tooltip. A 43-character name is shown whole, so the shortened text is
                // never longer than the original. Both the visible text and the tooltip are HTML
                // encoded.
                if (survey.Name.Length > 43)
                    sb.AppendFormat("<span class=\"survey-name\" title=\"{0}\">{1}...</span>", HttpUtility.HtmlEncode(survey.Name), HttpUtility.HtmlEncode(survey.Name.Substring(0, 40)));
                else
                    sb.AppendFormat("<span class=\"survey-name\">{0}</span>", HttpUtility.HtmlEncode(survey.Name));

                sb.Append(IconsHelpers.RenderIcon(helper, "caret-down"));
                // The menu is nested inside the h2 toggle, so it is part of the same element the
                // mega menu toggle class is on.
                sb.Append(RenderSurveyMenu(helper, survey, session));
                sb.Append("</h2>");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Follows the same title rules as GetBreadCrumbItems but uses the survey section pages. No
        /// items are produced when no survey is loaded or on Home/Index.
        /// </summary>
        private static IEnumerable<string> GetSurveyBreadCrumbItems(HtmlHelper helper, SurveyDTO survey, Session session, string controller, string action)
        {
            var urlHelper = new UrlHelper(helper.ViewContext.RequestContext);
            IList<string> items = new List<string>();
            if (survey != null)
            {
                if (controller != "Home" || action != "Index")
                {
                    var rootTitle = GetRootTitle(session, "Survey", controller, action);
                    var sectionTitle = GetPageTitle("Survey", controller);
                    var actionTitle = GetPageTitle("Survey", controller, action);
                    // Because the controller was rewritten to AdvancedAnalytics, the action title
                    // would otherwise be read under "Survey_AdvancedAnalytics_action". These three
                    // actions are read under their real controllers instead, for example
                    // "Survey_NpsAnalytics_NpsAnalyticsResults".
                    if (controller == "AdvancedAnalytics")
                    {
                        switch (action)
                        {
                            case "NpsAnalyticsResults":
                                actionTitle = GetPageTitle("Survey", "NpsAnalytics", action);
                                break;
                            case "TextHighlighterResults":
                                actionTitle = GetPageTitle("Survey", "TextHighlighter", action);
                                break;
                            case "ImageHeatMapResults":
                                actionTitle = GetPageTitle("Survey", "ImageHeatMap", action);
                                break;
                        }
                    }

                    if ((!string.IsNullOrWhiteSpace(sectionTitle)) && (rootTitle != sectionTitle))
                    {
                        // The section list comes from the rewritten controller, so all analytics
                        // pages share one dropdown.
                        var pages = GetSurveySectionPages(survey, session, controller).Select(p => urlHelper.GetPageLink(p));
                        items.Add(RenderBreadCrumbItem(helper, sectionTitle, pages));
                        if ((!string.IsNullOrWhiteSpace(actionTitle)) && (sectionTitle != actionTitle))
                            items.Add("<h2>" + actionTitle + "</h2>");
                    }
                    else if ((!string.IsNullOrWhiteSpace(actionTitle)) && (rootTitle != actionTitle))
                        items.Add("<h2>" + actionTitle + "</h2>");
                }
            }

            return items;
        }

        /// <summary>
        /// The mega menu holds the section link columns first, then the status and information
        /// panel.
        /// </summary>
        private static string RenderSurveyMenu(HtmlHelper helper, SurveyDTO survey, Session session)
        {
            var sb = new StringBuilder();
            sb.Append("<div id=\"survey-menu\">");
            sb.Append(RenderSurveyMenuLinks(helper, survey, session));
            sb.Append(RenderSurveyMenuInfo(helper, survey, session));
            sb.Append("</div>");
            return sb.ToString();
        }

        /// <summary>
        /// Renders one menu section, or nothing when the user has no pages in it. The li's class is
        /// the lowercased controller, and its heading is that controller's section title. Each page
        /// goes through GetPageLink, so TorriraAudience keeps its new-tab target here as well.
        /// </summary>
        private static string RenderSurveyMenuSection(HtmlHelper helper, SurveyDTO survey, Session session, string controller, string icon)
        {
            var urlHelper = new UrlHelper(helper.ViewContext.RequestContext);
            var sb = new StringBuilder();
            var pages = GetSurveySectionPages(survey, session, controller);
            if (pages.Count() > 0)
            {
                sb.Append("<ul class=\"cont\">");
                sb.AppendFormat("<li class=\"main {0}\">{1}{2}", controller.ToLowerInvariant(), IconsHelpers.RenderIcon(helper, icon), GetPageTitle("Survey", controller));
                sb.Append("<ul>");
                foreach (var page in pages)
                {
                    // These two pages get an onclick that pushes a trackEvent entry onto the
                    // page's _paq array before the link is followed. The action comparison ignores
                    // case.
                    if (page.Action.Equals("TorriraAudience", StringComparison.OrdinalIgnoreCase))
                        sb.AppendFormat("<li onclick=\"_paq.push(['trackEvent', 'Survey-Distribute-TorriraAudience', 'Open Torrira Audience', 'Survey Menu']);\">{0}</li>", urlHelper.GetPageLink(page));
                    else if (page.Action.Equals("TextAndSentimentAnalysis", StringComparison.OrdinalIgnoreCase))
                        sb.AppendFormat("<li onclick=\"_paq.push(['trackEvent', 'Survey-AdvancedAnalytics-TextAnalysis', 'Open Text Analysis', 'Survey Menu']);\">{0}</li>", urlHelper.GetPageLink(page));
                    else
                        sb.AppendFormat("<li>{0}</li>", urlHelper.GetPageLink(page));
                }

                sb.Append("</ul>");
                sb.Append("</li>");
                sb.Append("</ul>");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Lays out the seven sections in three columns. The Questionnaire section is served by the
        /// default case of GetSurveySectionPages. The survey must not be null, because its id is
        /// read for the permission check and the token.
        /// </summary>
        private static string RenderSurveyMenuLinks(HtmlHelper helper, SurveyDTO survey, Session session)
        {
            var sb = new StringBuilder();
            sb.Append("<div id=\"option-lists\" class=\"clearfix\">");

            sb.Append("<div class=\"top\">");
            sb.Append("<div class=\"column\">");
            sb.Append(RenderSurveyMenuSection(helper, survey, session, "Questionnaire", "pencil"));
            sb.Append(RenderSurveyMenuSection(helper, survey, session, "Translate", "globe"));
            sb.Append("</div>");
            sb.Append("<div class=\"column\">");
            sb.Append(RenderSurveyMenuSection(helper, survey, session, "Distribute", "share-alt"));
            sb.Append(RenderSurveyMenuSection(helper, survey, session, "Settings", "gear"));
            sb.Append("</div>");
            sb.Append("<div class=\"column\">");
            sb.Append(RenderSurveyMenuSection(helper, survey, session, "Analyze", "line-chart"));
            sb.Append(RenderSurveyMenuSection(helper, survey, session, "AdvancedAnalytics", "pie-chart"));
            sb.Append(RenderSurveyMenuSection(helper, survey, session, "Offline", "tablet"));
            sb.Append("</div>");
            sb.Append("</div>");
            // The preview, test, take and print buttons need ModifyQuestionnaire on this survey.
            // Their anchors point to "#" and carry only ids.
            if (DataContext.Get(session.ClientId).Security.HasPermission(Permissions.ModifyQuestionnaire, survey.Id, session.User.Id))
            {
                sb.Append("<div class=\"bottom\">");
                sb.Append("<ul class=\"cont\">");
                sb.Append("<li class=\"preview\"><a id=\"h-preview-survey\" href=\"#\"><div class=\"bottomIcon\"><span></span></div><div class=\"bottomText\">" + Titles.PreviewSurvey + "</div></a></li>");
                sb.Append("<li class=\"test\"><a id=\"h-test-survey\" href=\"#\"><div class=\"bottomIcon\"><span></span></div><div class=\"bottomText\">" + Titles.TestSurvey + "</div></a></li>");
                sb.Append("<li class=\"take\"><a id=\"h-take-survey\" href=\"#\"><div class=\"bottomIcon\"><span></span></div><div class=\"bottomText\">" + Titles.TakeSurvey + "</div></a></li>");
                sb.Append("<li class=\"print\"><a id=\"h-print-survey\" href=\"#\"><div class=\"bottomIcon\"><span></span></div><div class=\"bottomText\">" + Titles.PrintSurvey + "</div></a></li>");
                sb.Append("</ul>");
                sb.Append("</div>");
            }

            sb.Append("</div>");
            // Token that is used to preview/test surveys
            sb.Append("<input id=\"HiddenSurveyToken\" type=\"hidden\" value=\"" + Evsano.Utilities.Encrypter.GetEncryptedSurveyToken(session.ClientId, survey.Id) + "\">");
            return sb.ToString();
        }

        /// <summary>
        /// Returns an empty string for a null dataset. Otherwise it writes a divider, a title and a
        /// summary. The summary has an error line when the last extraction failed and a failure
        /// date is recorded, followed by the last successful sync date. LastSucceededExtractionDate
        /// must have a value, because .Value is read directly; both menu info methods set it and
        /// check HasValue before calling. Dates are converted from UTC to the time zone of
        /// Context.Current's session.
        /// </summary>
        private static string GetMarketSightExtractionSummary(int clientId, Evsano.API.DTO.MarketSightDatasetInfoDTO marketSightDataset)
        {
            if (marketSightDataset is null)
                return string.Empty;

            var htmlSummary = new StringBuilder();
            htmlSummary.Append("<hr/>");
            htmlSummary.Append("<div class=\"title\">" + global::Resources.Labels.TorriraAnalytics + "</div>");
            htmlSummary.Append("<div class=\"marketSightSummary\">");

            if (marketSightDataset.ExtractionStatus == MarketSightSyncStatus.Failed)
            {
                var lastFailureDate = DataContext.Get(clientId).MarketSight.GetLastFailedSyncDate(marketSightDataset.Id);
                if (lastFailureDate is object)
                {
                    var errorMessage = string.Format(ErrorMessages.MarketSightSynchronizationFailed, TimeZoneInfo.ConvertTimeFromUtc(lastFailureDate.Value, Context.Current.Session.TimeZone));
                    var errorMessageHtmlTag = "<p class=\"errorMessage\"><span class=\"icon\"><i class=\"fa fa-warning\"></i></span>";
                    htmlSummary.Append("<p>" + errorMessageHtmlTag + errorMessage + "</p>");
                }
            }

            htmlSummary.Append(string.Format("<p>" + ErrorMessages.MarketSightLastSynchDate + "</p>", TimeZoneInfo.ConvertTimeFromUtc(marketSightDataset.LastSucceededExtractionDate.Value, Context.Current.Session.TimeZone)));
            htmlSummary.Append("</div>");
            return htmlSummary.ToString();
        }

        /// <summary>
        /// Builds the status and information panel of the survey menu and returns an empty string
        /// for a null survey. Deploy rights (hasEditPermission) and start/stop rights are read once
        /// and reused for every button below.
        /// </summary>
        private static string RenderSurveyMenuInfo(HtmlHelper helper, SurveyDTO survey, Session session)
        {
            if (survey is null)
                return string.Empty;

            var urlHelper = new UrlHelper(helper.ViewContext.RequestContext);
            var sb = new StringBuilder();
            var clientId = session.ClientId;
            var userId = session.User.Id;
            var security = DataContext.Get(clientId).Security;
            var hasEditPermission = security.HasPermission(Permissions.DeploySurvey, survey.Id, userId);
            var hasActivatePermission = security.HasPermission(Permissions.CanStartStopSurvey, survey.Id, userId);
            var surveyId = new { surveyId = survey.Id };
            sb.Append("<div class=\"informationSurvey\">");

            sb.Append("<div class=\"top\">");
            sb.AppendFormat("<div class=\"edit-button-container\"><div class=\"button icon-only h-surveyProperties\" title=\"{0}\">{1}</div></div>", Labels.Properties, IconsHelpers.RenderIcon(helper, "sliders"));
            sb.Append("<div class=\"title\">" + Labels.SurveyStatus + "</div>");
            // A survey that was never put online shows a not activated text. Activation requires
            // both start/stop and deploy rights. The publish link appears only when publishing is
            // requested, the session has a MarketSight account and no dataset id exists yet.
            if (survey.EvaluatedStatusEnum == SurveyStatus.NotOnline)
            {
                sb.Append(BeginTextContainer());
                sb.Append("<p class=\"strong\">" + InlineTexts.SurveyNotActivated + "</p>");
                sb.Append(EndTextContainer());
                sb.Append(BeginButtonContainer());
                if (hasActivatePermission & hasEditPermission)
                {
                    sb.AppendFormat("<div class=\"button h-deployAction\" data-action=\"{0}\">{1}</div>", "StartAndDeploySurvey", global::Resources.Labels.ActivateSurvey);
                    if (survey.PublishInMarketSight && !string.IsNullOrWhiteSpace(session.MarketSight.AccountId) && string.IsNullOrEmpty(survey.MarketSightDatasetId))
                        sb.Append("<a class=\"button\" href=\"" + urlHelper.Action("PublishInMarketSight", "Shared", surveyId) + "\">" + Labels.PublishInTorriraAnalytics + "</a>");
                }

                sb.Append(EndButtonContainer());
            }
            else
            {
                var activityType = string.Empty;
                // The activity line needs a recorded date for Active or Stopped surveys. Without
                // one, or for any other status except Completed, the paragraph stays empty.
                // Completed surveys get a fixed sentence.
                if (survey.EvaluatedStatusEnum == SurveyStatus.Active && survey.SurveyStatusInfo.SurveyLastStartDate.HasValue)
                {
                    activityType = string.Format(InlineTexts.SurveyLastActivatedOn, survey.SurveyStatusInfo.SurveyLastStartUser, survey.SurveyStatusInfo.SurveyLastStartUserName, survey.SurveyStatusInfo.SurveyLastStartDate);
                }
                else if (survey.EvaluatedStatusEnum == SurveyStatus.Stopped && survey.SurveyStatusInfo.SurveyLastStopDate.HasValue)
                {
                    activityType = string.Format(InlineTexts.SurveyLastStoppedOn, survey.SurveyStatusInfo.SurveyLastStopUser, survey.SurveyStatusInfo.SurveyLastStopUserName, survey.SurveyStatusInfo.SurveyLastStopDate);
                }
                else if (survey.EvaluatedStatusEnum == SurveyStatus.Completed)
                {
                    activityType = InlineTexts.SurveyIsCompleted;
                }

                sb.Append(BeginTextContainer());
                sb.Append("<p>" + activityType + "</p>");
                sb.Append(RenderModificationsList(helper, survey));
                sb.Append(EndTextContainer());
                sb.Append(BeginButtonContainer());
                // Stop or reactivate is chosen from the stored StatusEnum, while the text above
                // follows EvaluatedStatusEnum.
                if (hasActivatePermission)
                {
                    if (survey.StatusEnum == SurveyStatus.Active)
                        sb.Append("<div class=\"button important h-stopSurvey\">" + Labels.StopSurvey + "</div>");
                    else if (survey.StatusEnum == SurveyStatus.Stopped)
                        sb.Append("<div class=\"button h-startSurvey\">" + Labels.ReactivateSurvey + "</div>");
                }

                // Update now appears whenever changes are pending and the user can deploy. The
                // single & evaluates both bools, which are already computed, so it gives the same
                // result as &&.
                if (DeployNeeded(survey) & hasEditPermission)
                {
                    sb.AppendFormat("<div class=\"button primary h-deployAction\" data-action=\"{0}\">{1}</div>", "DeploySurvey", Labels.UpdateNow);
                }

                // View results appears when either status is Completed, and no permission is
                // checked for it.
                if (survey.StatusEnum == SurveyStatus.Completed || survey.EvaluatedStatusEnum == SurveyStatus.Completed)
                    sb.Append("<a class=\"button\" href=\"" + urlHelper.Action("Results", "Analyze", surveyId) + "\">" + Labels.ViewResults + "</a>");
                sb.Append(EndButtonContainer());
            }

            // The MarketSight section needs a dataset and a recorded successful sync. The sync
            // date is fetched and stored on the dataset before rendering, because the summary
            // reads it from there.
            if (survey.PublishInMarketSight)
            {
                var marketSightDataset = DataContext.Get(clientId).MarketSight.GetDatasetInfo(survey.Id, false);
                if (marketSightDataset is object)
                {
                    marketSightDataset.LastSucceededExtractionDate = DataContext.Get(clientId).MarketSight.GetLastSucceededSyncDate(marketSightDataset.Id);
                    if (marketSightDataset.LastSucceededExtractionDate.HasValue)
                    {
                        var isUserAdmin = security.IsUserAdministrator(userId);
                        // The survey counts as online for any raw status other than NotOnline, and
                        // only then does an administrator get the overwrite button.
                        var surveyOrProjectIsOnline = survey.Status != (int)SurveyStatus.NotOnline;
                        sb.Append(RenderMarketSightInformationSection(clientId, isUserAdmin, surveyOrProjectIsOnline, marketSightDataset));
                    }
                }
            }

            sb.Append("</div>");
            sb.Append("<div class=\"bottom\">");
            sb.AppendFormat("<div class=\"id-container\"><div class=\"id-label\">{0} {1}</div>", Labels.Id, survey.Id);
            // The version history container is written only for surveys that have been online, and
            // its link needs deploy rights.
            if (survey.EvaluatedStatusEnum != SurveyStatus.NotOnline)
            {
                sb.Append("<div class=\"link-container\">");
                if (hasEditPermission)
                    sb.Append("<a href=\"#\" class=\"h-surveyVersionHistory\">" + global::Resources.Labels.VersionHistory + "</a>");
                sb.Append("</div>");
            }

            sb.Append("</div>");

            sb.Append("</div>");
            sb.Append("</div>");
            return sb.ToString();
        }

        /// <summary>
        /// Wraps the extraction summary and, for an administrator on an online item, an overwrite
        /// button. Returns an empty string for a null dataset.
        /// </summary>
        private static string RenderMarketSightInformationSection(int clientId, bool isUserAdmin, bool surveyOrProjectIsOnline, Evsano.API.DTO.MarketSightDatasetInfoDTO dataSet)
        {
            if (dataSet is null)
                return string.Empty;
            var htmlString = new StringBuilder();
            htmlString.Append("<div class='marketSightSection'>");

            htmlString.Append(GetMarketSightExtractionSummary(clientId, dataSet));

            if (isUserAdmin & surveyOrProjectIsOnline)
            {
                // The button gets the disabled class while the dataset's status is within
                // PendingOrProcessing, or, for a non-project dataset, while an export task for its
                // item is running or pending. Because && binds tighter than ||, the task check
                // applies only when IsProject is false. In every other case the class is primary.
                var syncStatusCssClass = (MarketSightSyncStatus.PendingOrProcessing.HasFlag(dataSet.ExtractionStatus) || !dataSet.IsProject && DataContext.Get(clientId).Task.GetRunningOrPendingTask(dataSet.ItemId, TaskApplication.MarketSightExportation) != null) ? "disabled" : "primary";
                htmlString.Append(BeginButtonContainer());
                htmlString.Append("<div class=\"button " + syncStatusCssClass + " h-marketSightSync\">" + Labels.OverwriteData + "</div>");
                htmlString.Append(EndButtonContainer());
            }

            htmlString.Append("</div>");
            return htmlString.ToString();
        }

        /// <summary>
        /// Lists which parts changed since the last deployment: questionnaire, look and feel,
        /// settings and quotas, each only when its flag is set. The list sits under a warning line
        /// with the modification date. Returns an empty string when nothing is pending.
        /// </summary>
        private static string RenderModificationsList(HtmlHelper helper, SurveyDTO survey)
        {
            if (DeployNeeded(survey))
            {
                var sb = new StringBuilder();
                sb.Append("<div class=\"modifications-cont\">");
                sb.AppendFormat("<p class=\"modifications\">{0}{1}</p>", IconsHelpers.RenderIcon(helper, "warning"), string.Format(InlineTexts.FollowingElementsModified, survey.ModifiedOn));
                sb.Append("<ul>");
                if (survey.QuestionnaireModified)
                    sb.Append("<li>" + Titles.Questionnaire + "</li>");
                if (survey.LookAndFeelModified)
                    sb.Append("<li>" + Titles.LookAndFeel + "</li>");
                if (survey.SurveySettingsModified)
                    sb.Append("<li>" + Titles.SurveySettings + "</li>");
                if (survey.QuotasModified)
                    sb.Append("<li>" + Titles.Quotas + "</li>");

                sb.Append("</ul>");
                sb.Append("</div>");
                return sb.ToString();
            }

            return string.Empty;
        }

        /// <summary>
        /// A survey needs deploying when any of its four modified flags is set. The header icon,
        /// the modification list and the Update now button all use this test.
        /// </summary>
        private static bool DeployNeeded(Evsano.API.Survey.SurveyDTO survey)
        {
            return survey.QuestionnaireModified || survey.QuotasModified || survey.LookAndFeelModified || survey.SurveySettingsModified;
        }

        #endregion Survey Helpers

        #region Project Helpers

        /// <summary>
        /// Project counterpart of GetSurveySectionPages. Permissions are checked per project
        /// through the command center security for the session's command center user. A controller
        /// without its own case, including Modules as the menu passes it, falls to the default
        /// case.
        /// </summary>
        private static IEnumerable<PageInfo> GetProjectSectionPages(Evsano.API.Projects.DTO.ProjectDTO project, Session session, string controller)
        {
            var userId = session.CommandCenterUser.Id;
            var security = MultiModeContext.GetMultiMode(session.ClientId).Security;
            var systemSettings = MultiModeContext.System.GetSystemSettings();
            IList<PageInfo> pages = new List<PageInfo>();
            var area = "Project";
            var routeValues = new { projectId = project.Id };
            switch (controller ?? "")
            {
                // Data, Importation, Extraction and FilesManager share one list, so the breadcrumb
                // on any of them shows the same dropdown.
                case "Data":
                case "Importation":
                case "Extraction":
                case "FilesManager":
                    {
                        if (security.HasPermission(userId, project.Id, ObjectType.Project, ObjectPermission.USM_CC_DATA_BROWSE_MODIFY))
                            pages.Add(new PageInfo(area, "Data", "Browse", routeValues));
                        if (security.HasPermission(userId, project.Id, ObjectType.Project, ObjectPermission.CloseCases))
                            pages.Add(new PageInfo(area, "Data", "OpenEndCoding", routeValues));
                        if (security.HasPermission(userId, project.Id, ObjectType.Project, ObjectPermission.USM_CC_ACCESSTO_PROJECT_DATA_VIEW))
                            pages.Add(new PageInfo(area, "Data", "DataViews", routeValues));
                        if (security.HasPermission(userId, project.Id, ObjectType.Project, ObjectPermission.USM_CC_USE_IMPORT))
                            pages.Add(new PageInfo(area, "Importation", "Index", routeValues));
                        if (security.HasPermission(userId, project.Id, ObjectType.Project, ObjectPermission.USM_CC_USE_EXTRACT))
                            pages.Add(new PageInfo(area, "Extraction", "Index", routeValues));
                        // FilesManager also needs the current multi-mode context to allow reading
                        // PII.
                        if (MultiModeContext.Current.Security.CanReadPII() && security.HasPermission(userId, project.Id, ObjectType.Project, ObjectPermission.USM_CC_USE_FILEBROWSER))
                            pages.Add(new PageInfo(area, "FilesManager", "Index", routeValues));
                        // Analytics needs a MarketSight user id on the session and a dataset id on
                        // the project, but no project permission.
                        if (!string.IsNullOrWhiteSpace(session.MarketSight.UserId) && !string.IsNullOrWhiteSpace(project.MarketSightDatasetId))
                            pages.Add(new PageInfo(area, "Data", "Analytics", routeValues));

                        break;
                    }
                case "Settings":
                    {
                        if (security.HasPermission(userId, project.Id, ObjectType.Project, ObjectPermission.Settings_General))
                            pages.Add(new PageInfo(area, controller, "Index", routeValues));
                        if (security.HasPermission(userId, project.Id, ObjectType.Project, ObjectPermission.USM_CC_CASE_RESTRICTION_DEFINITION))
                            pages.Add(new PageInfo(area, controller, "CaseRestrictions", routeValues));
                        // The CallBacks settings page appears when any one of the five call back
                        // permissions is held; the CallBacks section checks each of these for its
                        // own page.
                        if (security.HasPermission(userId, project.Id, ObjectType.Project, ObjectPermission.Settings_CallAttempts) || security.HasPermission(userId, project.Id, ObjectType.Project, ObjectPermission.USM_CC_USE_CB_RULES) || security.HasPermission(userId, project.Id, ObjectType.Project, ObjectPermission.USM_CC_USE_CB_RULES_EX) || security.HasPermission(userId, project.Id, ObjectType.Project, ObjectPermission.USM_CC_USE_CB_SHIFTS) || security.HasPermission(userId, project.Id, ObjectType.Project, ObjectPermission.USM_CC_USE_CB_SLOTS))
                            pages.Add(new PageInfo(area, controller, "CallBacks", routeValues));
                        // Module pages need Settings_Modules, and each page then follows its
                        // module flag. The Pronto page covers both Pronto and manual projects.
                        // CAPI also needs one of three CAPI permissions.
                        if (security.HasPermission(userId, project.Id, ObjectType.Project, ObjectPermission.Settings_Modules))
                        {
                            if (project.EnableCATI)
                                pages.Add(new PageInfo(area, controller, "CATI", routeValues));
                            if (project.EnableCAWI)
                                pages.Add(new PageInfo(area, controller, "CAWI", routeValues));
                            if (project.EnableCAPI && (security.HasPermission(userId, project.Id, ObjectType.Project, ObjectPermission.CAPISettings_Server) || security.HasPermission(userId, project.Id, ObjectType.Project, ObjectPermission.CAPISettings_General) || security.HasPermission(userId, project.Id, ObjectType.Project, ObjectPermission.USM_CC_USE_CAPI_MESSAGES)))
                                pages.Add(new PageInfo(area, controller, "CAPI", routeValues));
                            if (project.EnablePronto || project.EnableManual)
                                pages.Add(new PageInfo(area, controller, "Pronto", routeValues));
                        }

                        if (security.HasPermission(userId, project.Id, ObjectType.Project, ObjectPermission.USM_CC_USE_QUOTA_DEF))
                            pages.Add(new PageInfo(area, controller, "Quota", routeValues));
                        break;
                    }
                case "CallBacks":
                    {
                        if (security.HasPermission(userId, project.Id, ObjectType.Project, ObjectPermission.Settings_CallAttempts))
                            pages.Add(new PageInfo(area, controller, "Index", routeValues));
                        if (security.HasPermission(userId, project.Id, ObjectType.Project, ObjectPermission.USM_CC_USE_CB_RULES))
                            pages.Add(new PageInfo(area, controller, "Rules", routeValues));
                        if (security.HasPermission(userId, project.Id, ObjectType.Project, ObjectPermission.USM_CC_USE_CB_RULES_EX))
                            pages.Add(new PageInfo(area, controller, "ExtendedRules", routeValues));
                        if (security.HasPermission(userId, project.Id, ObjectType.Project, ObjectPermission.USM_CC_USE_CB_SHIFTS))
                            pages.Add(new PageInfo(area, controller, "Shifts", routeValues));
                        if (security.HasPermission(userId, project.Id, ObjectType.Project, ObjectPermission.USM_CC_USE_CB_SLOTS))
                            pages.Add(new PageInfo(area, controller, "TimeSlots", routeValues));
                        break;
                    }
                case "Quotas":
                    {
                        if (security.HasPermission(userId, project.Id, ObjectType.Project, ObjectPermission.USM_CC_USE_QUOTA_DEF))
                            pages.Add(new PageInfo(area, controller, "Index", routeValues));
                        if (project.EnableCAPI && security.HasPermission(userId, project.Id, ObjectType.Project, ObjectPermission.CAPISettings_Server))
                            pages.Add(new PageInfo(area, controller, "InterviewerQuotas", routeValues));
                        if (security.HasPermission(userId, project.Id, ObjectType.Project, ObjectPermission.USM_CC_USE_QUOTA_SCH))
                            pages.Add(new PageInfo(area, controller, "Schedules", routeValues));
                        // Roles applies only to projects that assign samples by role.
                        if (project.SampleAssignmentMode == SampleAssignmentModeType.Role && security.HasPermission(userId, project.Id, ObjectType.Project, ObjectPermission.Settings_Modules))
                            pages.Add(new PageInfo(area, controller, "Roles", routeValues));
                        break;
                    }
                case "Diagnostics":
                    {
                        // All diagnostics pages depend on the logs permission. The CAWI and CAPI
                        // logs also follow their module flags.
                        if (security.HasPermission(userId, project.Id, ObjectType.Project, ObjectPermission.USM_CC_USE_INTWEBPROJECTLOGS))
                        {
                            pages.Add(new PageInfo(area, controller, "Index", routeValues));
                            if (project.EnableCAWI)
                                pages.Add(new PageInfo(area, controller, "CAWIConnectionsLogs", routeValues));
                            if (project.EnableCAPI)
                                pages.Add(new PageInfo(area, controller, "CAPISyncHistory", routeValues));
                            pages.Add(new PageInfo(area, controller, "ErrorsLogs", routeValues));
                        }

                        break;
                    }
                default:
                    {
                        // The Modules page needs publish rights and at least one enabled module.
                        if (security.HasPermission(userId, project.Id, ObjectType.Project, ObjectPermission.USM_CC_PUBLISH) && (project.EnableCATI || project.EnableCAPI || project.EnableCAWI || project.EnableA4S || project.EnablePronto || project.EnableManual))
                            pages.Add(new PageInfo(area, "Modules", "Index", routeValues));
                        // The web survey link leaves the project area: it opens the Survey area's
                        // questionnaire editor with the project's web survey id and a fixed title.
                        // It needs publish rights, an enabled A4S module, an existing survey and
                        // ModifyQuestionnaire on that survey for session.User.
                        if (security.HasPermission(userId, project.Id, ObjectType.Project, ObjectPermission.USM_CC_PUBLISH) && project.EnableA4S && project.WebSurveyId > 0 && DataContext.Current.Survey.SurveyExists(project.WebSurveyId) && DataContext.Current.Security.HasPermission(Permissions.ModifyQuestionnaire, project.WebSurveyId, session.User.Id))
                        {
                            var webSurveyRouteValues = new { surveyId = project.WebSurveyId };
                            pages.Add(new PageInfo("Survey", "Questionnaire", "Edit", webSurveyRouteValues, Titles.WebSurvey));
                        }

                        if (security.HasPermission(userId, project.Id, ObjectType.Project, ObjectPermission.USM_CC_USE_INTERVIEW_SIMULATOR))
                            pages.Add(new PageInfo(area, "Simulation", "Index", routeValues));
                        if (security.HasPermission(userId, project.Id, ObjectType.Project, ObjectPermission.USM_CC_USE_TASKS))
                            pages.Add(new PageInfo(area, "Tasks", "Index", routeValues));
                        break;
                    }
            }

            return pages;
        }

        /// <summary>
        /// Entry point for project pages. Controller and action fall back to the route. The project
        /// id is read from the route's projectId only when none was passed. With no positive id, no
        /// project is loaded, and the header shows a plain title, no mega menu and no hidden data.
        /// </summary>
        public static MvcHtmlString RenderProjectPageHeader(this HtmlHelper helper, Session session, string currentController = null, string currentAction = null, int projectId = 0)
        {
            var sb = new StringBuilder();
            Evsano.API.Projects.DTO.ProjectDTO project = null;
            IMultiModeContext multiMode = MultiModeContext.GetMultiMode(session.ClientId);
            var systemSettings = MultiModeContext.System.GetSystemSettings();
            if (string.IsNullOrWhiteSpace(currentController))
                currentController = helper.ViewContext.RouteData.GetRequiredString("controller");
            if (string.IsNullOrWhiteSpace(currentAction))
                currentAction = helper.ViewContext.RouteData.GetRequiredString("action");
            if (projectId == 0)
            {
                int.TryParse(Convert.ToString(helper.ViewContext.RouteData.Values["projectId"]), out projectId);
            }

            if (projectId > 0)
            {
                project = multiMode.Project.GetProject(projectId);
            }

            sb.AppendFormat("<div id=\"survey-block\" data-controller=\"{0}\" data-action=\"{1}\" data-projectid=\"{2}\">", currentController, currentAction, projectId);
            sb.Append(RenderBreadCrumb(helper, RenderProjectRoot(helper, project, session, currentController, currentAction), GetProjectBreadCrumbItems(helper, project, session, currentController, currentAction)));
            if (project != null)
            {
                // The hidden project-data field holds a ProjectModel built from the DTO and
                // serialized to JSON.
                sb.Append(helper.Hidden("project-data", SerializeObject(new ProjectModel(project))));
            }
            sb.Append("</div>");
            return new MvcHtmlString(sb.ToString());
        }

        /// <summary>
        /// Unlike the survey root, the project selector is also shown on Home/Index. Only wizard
        /// pages and a missing project get a plain title. The project name is HTML encoded but not
        /// shortened.
        /// </summary>
        private static string RenderProjectRoot(HtmlHelper helper, ProjectDTO project, Session session, string controller, string action)
        {
            var urlHelper = new UrlHelper(helper.ViewContext.RequestContext);
            var sb = new StringBuilder();
            sb.AppendFormat("<h2><a href=\"{0}\">{1}</a></h2>", GetHomeAction(urlHelper, session, "Project", controller, action), IconsHelpers.RenderIcon(helper, "home"));
            sb.AppendFormat("<h2>{0}</h2>", IconsHelpers.RenderIcon(helper, "angle-right"));
            var rootTitle = GetRootTitle(session, "Project", controller, action);
            if ((project != null) && !IsWizard(controller, action))
            {
                sb.Append(RenderItemSelector(helper, "h-projectSelector", rootTitle));
            }
            else
            {
                sb.AppendFormat("<h2>{0}</h2>", rootTitle);
            }

            if (project != null)
            {
                sb.AppendFormat("<h2>{0}</h2>", IconsHelpers.RenderIcon(helper, "angle-right"));
                // The status class is the project's StatusEnum lowercased, and the whole project
                // menu is nested inside this h2.
                sb.AppendFormat("<h2 class=\"h-megaMenuToggle mega-menu-toggle {0}\">", project.StatusEnum.ToLowerString());
                sb.Append(HttpUtility.HtmlEncode(project.Name));
                sb.Append(IconsHelpers.RenderIcon(helper, "caret-down"));
                sb.Append(RenderProjectMenu(helper, project, session));
                sb.Append("</h2>");
            }

            return sb.ToString();
        }

        private static IEnumerable<string> GetProjectBreadCrumbItems(HtmlHelper helper, Evsano.API.Projects.DTO.ProjectDTO project, Session session, string controller, string action)
        {
            var urlHelper = new UrlHelper(helper.ViewContext.RequestContext);
            IList<string> items = new List<string>();
            if (controller != "Home" || action != "Index")
            {
                var rootTitle = GetRootTitle(session, "Project", controller, action);
                var sectionTitle = GetPageTitle("Project", controller);
                var actionTitle = GetPageTitle("Project", controller, action);
                // The section dropdown also needs a loaded project, because GetProjectSectionPages
                // reads its id. Without a project, the action title branch is used.
                if ((!string.IsNullOrWhiteSpace(sectionTitle)) && (rootTitle != sectionTitle) && (project != null))
                {
                    var pages = GetProjectSectionPages(project, session, controller).Select(p => urlHelper.GetPageLink(p));
                    items.Add(RenderBreadCrumbItem(helper, sectionTitle, pages));
                    if ((!string.IsNullOrWhiteSpace(actionTitle)) && (sectionTitle != actionTitle))
                        items.Add("<h2>" + actionTitle + "</h2>");
                }
                else if ((!string.IsNullOrWhiteSpace(actionTitle)) && (rootTitle != actionTitle))
                    items.Add("<h2>" + actionTitle + "</h2>");
            }

            return items;
        }

        /// <summary>
        /// Uses the same layout as the survey menu: the link columns, then the information panel.
        /// </summary>
        private static string RenderProjectMenu(HtmlHelper helper, Evsano.API.Projects.DTO.ProjectDTO project, Session session)
        {
            var sb = new StringBuilder();
            sb.Append("<div id=\"survey-menu\">");
            sb.Append(RenderProjectMenuLinks(helper, project, session));
            sb.Append(RenderProjectMenuInfo(helper, project, session));
            sb.Append("</div>");
            return sb.ToString();
        }

        /// <summary>
        /// Renders one project menu section, or nothing when it has no pages.
        /// RenderProjectMenuLinks passes no icon, so RenderIcon receives null. A space separates
        /// the icon from the section title.
        /// </summary>
        private static string RenderProjectMenuSection(HtmlHelper helper, Evsano.API.Projects.DTO.ProjectDTO project, Session session, string section, string icon = null)
        {
            var urlHelper = new UrlHelper(helper.ViewContext.RequestContext);
            var sb = new StringBuilder();
            var pages = GetProjectSectionPages(project, session, section);
            if (pages.Count() > 0)
            {
                sb.Append("<ul class=\"cont\">");
                sb.AppendFormat("<li class=\"main {0}\">{1} {2}", section.ToLowerInvariant(), IconsHelpers.RenderIcon(helper, icon), GetPageTitle("Project", section));
                sb.Append("<ul>");
                foreach (var page in pages)
                {
                    sb.AppendFormat("<li>{0}</li>", urlHelper.GetPageLink(page));
                }

                sb.Append("</ul>");
                sb.Append("</li>");
                sb.Append("</ul>");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Places six sections in three columns: Modules (served by the default case), Data,
        /// Quotas, CallBacks, Settings and Diagnostics. Unlike the survey menu, there is no bottom
        /// button row and no token field.
        /// </summary>
        private static string RenderProjectMenuLinks(HtmlHelper helper, Evsano.API.Projects.DTO.ProjectDTO project, Session session)
        {
            var sb = new StringBuilder();
            sb.Append("<div id=\"option-lists\" class=\"clearfix\">");
            sb.Append("<div class=\"top\">");
            sb.Append("<div class=\"column\">");
            sb.Append(RenderProjectMenuSection(helper, project, session, "Modules"));
            sb.Append(RenderProjectMenuSection(helper, project, session, "Data"));
            sb.Append("</div>");
            sb.Append("<div class=\"column\">");
            sb.Append(RenderProjectMenuSection(helper, project, session, "Quotas"));
            sb.Append(RenderProjectMenuSection(helper, project, session, "CallBacks"));
            sb.Append("</div>");
            sb.Append("<div class=\"column\">");
            sb.Append(RenderProjectMenuSection(helper, project, session, "Settings"));
            sb.Append(RenderProjectMenuSection(helper, project, session, "Diagnostics"));
            sb.Append("</div>");
            sb.Append("</div>");
            sb.Append("</div>");
            return sb.ToString();
        }

        /// <summary>
        /// Builds the project information panel: name, status, questionnaire, SQL server, database
        /// and enabled modules, plus the description when it has text. Name, questionnaire and
        /// description are HTML encoded, while the server name and database id are written as they
        /// are.
        /// </summary>
        private static string RenderProjectMenuInfo(HtmlHelper helper, Evsano.API.Projects.DTO.ProjectDTO project, Session session)
        {
            var urlHelper = new UrlHelper(helper.ViewContext.RequestContext);
            var sb = new StringBuilder();
            var projectId = new { projectId = project.Id };
            sb.Append("<div class=\"information\">");
            sb.Append("<div class=\"top\">");
            sb.AppendFormat("<div class=\"edit-button-container\"><div class=\"button icon-only h-editProject\" title=\"{0}\">{1}</div></div>", Labels.Edit, IconsHelpers.RenderIcon(helper, "sliders"));
            sb.Append("<div class=\"title\">" + Labels.ProjectStatus + "</div>");
            sb.Append(BeginTextContainer());
            // Module labels are collected in a fixed order and joined with ", ". A project with
            // CATI and CAWI enabled shows the two labels separated by a comma, and a project with
            // no module enabled shows an empty value.
            System.Collections.Generic.IList<string> modules = new System.Collections.Generic.List<string>();
            if (project.EnableCATI)
                modules.Add(Types.ModuleTypeCATI);
            if (project.EnableCAWI)
                modules.Add(Types.ModuleTypeCAWI);
            if (project.EnableCAPI)
                modules.Add(Types.ModuleTypeCAPI);
            if (project.EnableA4S)
                modules.Add(Types.ModuleTypeA4S);
            if (project.EnablePronto)
                modules.Add(Types.ModuleTypePronto);
            if (project.EnableManual)
                modules.Add(Types.ModuleTypeManual);
            sb.AppendFormat("<div class=\"item\"><span class=\"label\">{0}</span><span class=\"value\">{1}</span></div>", Labels.Name, HttpUtility.HtmlEncode(project.Name));
            // The status label is the Types resource whose key is the enum member's name.
            sb.AppendFormat("<div class=\"item\"><span class=\"label\">{0}</span><span class=\"value\">{1}</span></div>", Labels.Status, Types.ResourceManager.GetString(project.StatusEnum.ToString()));
            sb.AppendFormat("<div class=\"item\"><span class=\"label\">{0}</span><span class=\"value\">{1}</span></div>", Labels.Questionnaire, HttpUtility.HtmlEncode(project.DefaultQuestionnaireName));
            sb.AppendFormat("<div class=\"item\"><span class=\"label\">{0}</span><span class=\"value\">{1}</span></div>", Labels.SqlServer, project.SqlServerName);
            sb.AppendFormat("<div class=\"item\"><span class=\"label\">{0}</span><span class=\"value\">Torrira_Project_{1}</span></div>", Labels.DatabaseId, project.DatabaseId);
            sb.AppendFormat("<div class=\"item\"><span class=\"label\">{0}</span><span class=\"value\">{1}</span></div>", Labels.Modules, string.Join(", ", modules));
            if (!string.IsNullOrWhiteSpace(project.Description))
                sb.AppendFormat("<div class=\"item\"><span class=\"label\">{0}</span><span class=\"value\">{1}</span></div>", Labels.Description, HttpUtility.HtmlEncode(project.Description));
            sb.Append(EndTextContainer());
            // With publish rights, a stopped project gets the activate button and every other
            // status gets the stop button.
            if (MultiModeContext.GetMultiMode(session.ClientId).Security.HasPermission(session.CommandCenterUser.Id, project.Id, ObjectType.Project, ObjectPermission.USM_CC_PUBLISH))
            {
                sb.Append(BeginButtonContainer());
                if (project.StatusEnum == SurveyStatus.Stopped)
                    sb.AppendFormat("<div class=\"button h-startProject\">{0}</div>", Labels.ActivateProject);
                else
                    sb.AppendFormat("<div class=\"button important h-stopProject\">{0}</div>", Labels.StopProject);
                sb.Append(EndButtonContainer());
            }

            if (project.PublishInMarketSight)
            {
                // The dataset is looked up by the project's database id with true as the second
                // argument, whereas the survey menu passes the survey id and false. The sync date
                // is stored on the dataset before rendering, because the summary reads it from
                // there.
                var marketSightDataset = DataContext.Current.MarketSight.GetDatasetInfo(project.DatabaseId, true);
                if (marketSightDataset is object)
                {
                    marketSightDataset.LastSucceededExtractionDate = DataContext.Get(session.ClientId).MarketSight.GetLastSucceededSyncDate(marketSightDataset.Id);
                    if (marketSightDataset.LastSucceededExtractionDate.HasValue)
                    {
                        var isUserAdmin = DataContext.Current.Security.IsUserAdministrator(session.User.Id);
                        // The online flag is fixed to true, so an administrator always gets the
                        // overwrite button for a project.
                        var surveyOrProjectIsOnline = true;
                        sb.Append(RenderMarketSightInformationSection(session.ClientId, isUserAdmin, surveyOrProjectIsOnline, marketSightDataset));
                    }
                }
            }

            sb.Append("</div>");
            sb.Append("<div class='bottom'>");
            sb.AppendFormat("<div class=\"id-container\"><div class=\"id-label\">{0} {1}</div></div>", Labels.Id, project.Id);
            sb.Append("</div>");
            sb.Append("</div>");
            return sb.ToString();
        }

        #endregion Project Helpers

        #region Notification Helpers

        /// <summary>
        /// Builds the notification header. The root is built for the "Notification" area, so its
        /// home link falls through GetHomeAction to Index on the current controller. The breadcrumb
        /// items use the route's own area.
        /// </summary>
        public static MvcHtmlString RenderNotificationPageHeader(this HtmlHelper helper, Session session)
        {
            var sb = new StringBuilder();
            var controller = helper.ViewContext.RouteData.GetRequiredString("controller");
            var action = helper.ViewContext.RouteData.GetRequiredString("action");
            var area = Convert.ToString(helper.ViewContext.RouteData.DataTokens["area"]);
            sb.AppendFormat("<div id=\"survey-block\" data-controller=\"{0}\" data-action=\"{1}\">", controller, action);
            sb.Append(RenderBreadCrumb(helper, RenderNotificationRoot(helper, session, controller, action), GetBreadCrumbItems(helper, session, area, controller, action)));
            sb.Append("</div>");
            return new MvcHtmlString(sb.ToString());
        }

        private static string RenderNotificationRoot(HtmlHelper helper, Session session, string controller, string action)
        {
            var sb = new StringBuilder();
            // The UrlHelper is built from HttpContext.Current instead of the helper's view
            // context, so this needs a live HTTP request.
            var urlHelper = new UrlHelper(HttpContext.Current.Request.RequestContext);
            sb.AppendFormat("<h2><a href=\"{0}\">{1}</a></h2>", GetHomeAction(urlHelper, session, "Notification", controller, action), IconsHelpers.RenderIcon(helper, "home"));
            sb.AppendFormat("<h2>{0}</h2>", IconsHelpers.RenderIcon(helper, "angle-right"));
            // The root title is the fixed "Notifications" entry rather than one keyed by area.
            var rootLocTitle = Pages.ResourceManager.GetString("Notifications");
            sb.AppendFormat("<h2>{0}</h2>", rootLocTitle);
            return sb.ToString();
        }

        #endregion

        #region Panel Helpers

        /// <summary>
        /// Lists the panel dropdown pages. Overview is always listed and, unlike the others,
        /// carries no panelId route value. The setup pages need ViewPanelSetup. The panelist,
        /// sample and import pages check permissions on this panel, while the exportation page's
        /// permission is checked without a panel id.
        /// </summary>
        private static IEnumerable<PageInfo> GetPanelSectionPages(int panelId, Session session)
        {
            IList<PageInfo> pages = new List<PageInfo>();
            var area = "Panel";
            var routeValues = new { panelId };
            pages.Add(new PageInfo(area, "Home", "Overview"));
            if (DataContext.Current.Security.HasPermission(Features.ViewPanelSetup, session.User.Id))
            {
                pages.Add(new PageInfo(area, "Home", "Attributes", routeValues));
                pages.Add(new PageInfo(area, "Home", "Groups", routeValues));
                pages.Add(new PageInfo(area, "Home", "EmailTemplates", routeValues));
            }

            if (DataContext.Current.Security.HasPermission(PanelPermissions.ViewPanelist, panelId, session.User.Id))
                pages.Add(new PageInfo(area, "Panelists", "Index", routeValues));
            if (DataContext.Current.Security.HasPermission(PanelPermissions.ViewSample, panelId, session.User.Id))
                pages.Add(new PageInfo(area, "Samples", "Index", routeValues));

            if (DataContext.Current.Security.HasPermission(PanelPermissions.ImportPanelist, panelId, session.User.Id))
                pages.Add(new PageInfo(area, "Import", "Index", routeValues));

            if (DataContext.Current.Security.HasPermission(PanelPermissions.ExportPanelist, session.User.Id))
                pages.Add(new PageInfo(area, "PanelistExportations", "Index", routeValues));

            return pages;
        }

        /// <summary>
        /// Builds the panel header, with the panel id defaulting to the session's current panel.
        /// The breadcrumbs come from GetBreadCrumbItems with area "Panel", which has no case in
        /// GetSectionPages, so a section item there renders as a plain title.
        /// </summary>
        public static MvcHtmlString RenderPanelPageHeader(this HtmlHelper helper, Session session, string currentController = null, string currentAction = null, int panelId = 0)
        {
            var sb = new StringBuilder();
            if (string.IsNullOrWhiteSpace(currentController))
                currentController = helper.ViewContext.RouteData.GetRequiredString("controller");
            if (string.IsNullOrWhiteSpace(currentAction))
                currentAction = helper.ViewContext.RouteData.GetRequiredString("action");
            if (panelId == 0)
                panelId = session.PanelId;
            // When the name lookup returns null, the panel part of the root and the hidden
            // panel-data field are left out.
            var panelInfo = DataContext.Get(session.ClientId).Panel.GetPanelName(panelId);

            sb.AppendFormat("<div id=\"survey-block\" data-controller=\"{0}\" data-action=\"{1}\" data-panelid=\"{2}\">", currentController, currentAction, panelId);
            sb.Append(RenderBreadCrumb(helper, RenderPanelRoot(helper, panelInfo, session, currentController, currentAction), GetBreadCrumbItems(helper, session, "Panel", currentController, currentAction)));
            if (panelInfo is object)
            {
                sb.Append(helper.Hidden("panel-data", SerializeObject(panelInfo)));
            }
            sb.Append("</div>");
            return new MvcHtmlString(sb.ToString());
        }

        /// <summary>
        /// Builds the panel root: a plain title on Home/Index and on Import/ValidateImport, and the
        /// panel selector everywhere else. With a panel loaded, its encoded name becomes a dropdown
        /// of GetPanelSectionPages. Overview has no permission check, so the list is never empty,
        /// and the dropdown is rendered even when it holds one page.
        /// </summary>
        private static string RenderPanelRoot(HtmlHelper helper, PanelNameDTO panel, Session session, string controller, string action)
        {
            var sb = new StringBuilder();
            // Like the notification root, this depends on HttpContext.Current for the request
            // context.
            var urlHelper = new UrlHelper(HttpContext.Current.Request.RequestContext);
            sb.AppendFormat("<h2><a href=\"{0}\">{1}</a></h2>", GetHomeAction(urlHelper, session, "Panel", controller, action), IconsHelpers.RenderIcon(helper, "home"));
            sb.AppendFormat("<h2>{0}</h2>", IconsHelpers.RenderIcon(helper, "angle-right"));
            var rootTitle = GetRootTitle(session, "Panel", controller, action);
            if ((controller == "Home" && action == "Index") || (controller == "Import" && action == "ValidateImport"))
            {
                sb.AppendFormat("<h2>{0}</h2>", rootTitle);
            }
            else
            {
                sb.Append(RenderItemSelector(helper, "h-panelSelector", rootTitle));
            }

            if ((panel != null))
            {
                sb.AppendFormat("<h2>{0}</h2>", IconsHelpers.RenderIcon(helper, "angle-right"));
                sb.AppendFormat("<h2 class=\"button-group dropdown-container\">");
                sb.AppendFormat("{0}{1}", HttpUtility.HtmlEncode(panel.Name), IconsHelpers.RenderIcon(helper, "caret-down"));
                sb.Append("<ul class=\"dropdown-menu left-align\">");
                foreach (var page in GetPanelSectionPages(panel.Id, session))
                {
                    sb.AppendFormat("<li>{0}</li>", urlHelper.GetPageLink(page));
                }

                sb.Append("</ul>");
                sb.Append("</h2>");
            }

            return sb.ToString();
        }

        #endregion

        #region Utils

        /// <summary>
        /// Renders the searchable selector: the title with a caret, then a dropdown marked
        /// keep-open. The dropdown holds a search input, a search button icon and an empty results
        /// list. The cssClass (h-surveySelector, h-projectSelector or h-panelSelector) tells the
        /// three kinds apart.
        /// </summary>
        private static string RenderItemSelector(HtmlHelper helper, string cssClass, string title)
        {
            var sb = new StringBuilder();

            sb.AppendFormat("<h2 class=\"button-group dropdown-container item-selector {0}\">{1}{2}", cssClass, title, IconsHelpers.RenderIcon(helper, "caret-down"));
            sb.Append("<ul class=\"dropdown-menu keep-open left-align\">");
            sb.AppendFormat("<li class=\"search-box\"><input type=\"text\" class=\"h-search\" placeholder=\"{0}\">{1}</li>", Labels.Search, IconsHelpers.RenderIcon(helper, "search", "h-searchButton"));
            sb.Append("<li class=\"search-results h-searchResults\"><ul></ul></li>");
            sb.Append("</ul></h2>");
            return sb.ToString();
        }

        /// <summary>
        /// The Begin and End methods return fixed markup and must be used in matching pairs,
        /// because each End method only closes a div.
        /// </summary>
        private static string BeginTextContainer()
        {
            return "<div class=\"text-container\">";
        }

        private static string EndTextContainer()
        {
            return "</div>";
        }

        private static string BeginButtonContainer()
        {
            return "<div class=\"button-container\">";
        }

        private static string EndButtonContainer()
        {
            return "</div>";
        }

        #endregion
    }
}
