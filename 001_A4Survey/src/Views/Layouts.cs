using System.Web.Mvc;
using System.Web.Optimization;
using System.Web.WebPages;

namespace ASP
{
    // The layouts that the views name (their _ViewStart pages, and the Diagnostics layout that nests in the portal's
    // layout) and that no compiled class holds, in their plainest form: the portal's page frame with its styles and
    // scripts bundles (BundleConfig) and the sections the views define (meta, styles, scripts), and area layouts that
    // pass a page's sections on to it, as the Diagnostics area's layout does.
    public abstract class PortalLayoutPage : WebViewPage<object>
    {
        public override void Execute()
        {
            WriteLiteral("<!DOCTYPE html>\r\n<html>\r\n<head>\r\n    <meta charset=\"utf-8\" />\r\n    ");
            Write(RenderSection("meta", false));
            WriteLiteral("\r\n    <title>");
            Write(ViewBag.Title);
            WriteLiteral("</title>\r\n    ");
            Write(Styles.Render("~/Content/Style/font-awesome", "~/Content/Style/next/css"));
            WriteLiteral("    ");
            Write(RenderSection("styles", false));
            WriteLiteral("\r\n</head>\r\n<body>\r\n");
            Write(RenderBody());
            WriteLiteral("\r\n");
            Write(Scripts.Render("~/bundles/jquery", "~/bundles/plugins", "~/bundles/shared/scripts"));
            Write(RenderSection("scripts", false));
            WriteLiteral("\r\n</body>\r\n</html>\r\n");
        }
    }

    [PageVirtualPath("~/Views/Shared/_Layout.cshtml")]
    public class _Page_Views_Shared__Layout_cshtml : PortalLayoutPage { }

    // The frame of the pages that open in a dialog.
    [PageVirtualPath("~/Views/Shared/_LayoutDialog.cshtml")]
    public class _Page_Views_Shared__LayoutDialog_cshtml : PortalLayoutPage { }

    public abstract class AreaLayoutPage : WebViewPage<object>
    {
        protected virtual string PortalLayout { get { return "~/Views/Shared/_Layout.cshtml"; } }

        public override void Execute()
        {
            Layout = PortalLayout;
            DefineSection("meta", () => Write(RenderSection("meta", false)));
            DefineSection("styles", () => Write(RenderSection("styles", false)));
            DefineSection("scripts", () => Write(RenderSection("scripts", false)));
            Write(RenderBody());
        }
    }

    [PageVirtualPath("~/Areas/Admin/Views/Shared/_Layout.cshtml")]
    public class _Page_Areas_Admin_Views_Shared__Layout_cshtml : AreaLayoutPage { }

    [PageVirtualPath("~/Areas/Home/Views/Shared/_Layout.cshtml")]
    public class _Page_Areas_Home_Views_Shared__Layout_cshtml : AreaLayoutPage { }

    // The frame of the sign-in pages (the MFA check page names it).
    [PageVirtualPath("~/Areas/Home/Views/Shared/_LoginLayout.cshtml")]
    public class _Page_Areas_Home_Views_Shared__LoginLayout_cshtml : AreaLayoutPage { }

    [PageVirtualPath("~/Areas/Library/Views/Shared/_Layout.cshtml")]
    public class _Page_Areas_Library_Views_Shared__Layout_cshtml : AreaLayoutPage { }

    [PageVirtualPath("~/Areas/Messaging/Views/Shared/_Layout.cshtml")]
    public class _Page_Areas_Messaging_Views_Shared__Layout_cshtml : AreaLayoutPage { }

    [PageVirtualPath("~/Areas/Panel/Views/Shared/_Layout.cshtml")]
    public class _Page_Areas_Panel_Views_Shared__Layout_cshtml : AreaLayoutPage { }

    [PageVirtualPath("~/Areas/Portal/Views/Shared/_Layout.cshtml")]
    public class _Page_Areas_Portal_Views_Shared__Layout_cshtml : AreaLayoutPage { }

    [PageVirtualPath("~/Areas/Project/Views/Shared/_Layout.cshtml")]
    public class _Page_Areas_Project_Views_Shared__Layout_cshtml : AreaLayoutPage { }

    [PageVirtualPath("~/Areas/Reporting/Views/Shared/_Layout.cshtml")]
    public class _Page_Areas_Reporting_Views_Shared__Layout_cshtml : AreaLayoutPage { }

    [PageVirtualPath("~/Areas/Settings/Views/Shared/_Layout.cshtml")]
    public class _Page_Areas_Settings_Views_Shared__Layout_cshtml : AreaLayoutPage { }

    [PageVirtualPath("~/Areas/Survey/Views/Shared/_Layout.cshtml")]
    public class _Page_Areas_Survey_Views_Shared__Layout_cshtml : AreaLayoutPage { }

    [PageVirtualPath("~/Areas/SystemNotification/Views/Shared/_Layout.cshtml")]
    public class _Page_Areas_SystemNotification_Views_Shared__Layout_cshtml : AreaLayoutPage { }

    public abstract class AreaDialogLayoutPage : AreaLayoutPage
    {
        protected override string PortalLayout { get { return "~/Views/Shared/_LayoutDialog.cshtml"; } }
    }

    [PageVirtualPath("~/Areas/Project/Views/Shared/_LayoutDialog.cshtml")]
    public class _Page_Areas_Project_Views_Shared__LayoutDialog_cshtml : AreaDialogLayoutPage { }

    [PageVirtualPath("~/Areas/Survey/Views/Shared/_LayoutDialog.cshtml")]
    public class _Page_Areas_Survey_Views_Shared__LayoutDialog_cshtml : AreaDialogLayoutPage { }
}
