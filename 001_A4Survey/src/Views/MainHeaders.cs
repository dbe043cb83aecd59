using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.WebPages;

namespace ASP
{
    // The page headers that the areas' pages render (Html.Partial("_MainHeader"), and the shared controllers'
    // GetMainHeader through "_MainHeaderAjax") and that no compiled class holds. Each writes the header that
    // PageHeaderHelper builds for its area, for the signed-in session, as the Admin, Diagnostics, Messaging and
    // system notification headers and the survey area's _MainHeaderAjax do: the project, panel and survey headers
    // through their area's helper (from the route, or from the controller, action and item the model gives), the
    // other areas through the general one.
    public abstract class MainHeaderPage : WebViewPage<object>
    {
        public override void Execute()
        {
            Write(PageHeaderHelper.RenderPageHeader(Html, A4Survey.StateManagement.Context.Current.Session));
        }
    }

    [PageVirtualPath("~/Areas/Home/Views/Shared/_MainHeader.cshtml")]
    public class _Page_Areas_Home_Views_Shared__MainHeader_cshtml : MainHeaderPage { }

    [PageVirtualPath("~/Areas/Library/Views/Shared/_MainHeader.cshtml")]
    public class _Page_Areas_Library_Views_Shared__MainHeader_cshtml : MainHeaderPage { }

    [PageVirtualPath("~/Areas/Portal/Views/Shared/_MainHeader.cshtml")]
    public class _Page_Areas_Portal_Views_Shared__MainHeader_cshtml : MainHeaderPage { }

    [PageVirtualPath("~/Areas/Reporting/Views/Shared/_MainHeader.cshtml")]
    public class _Page_Areas_Reporting_Views_Shared__MainHeader_cshtml : MainHeaderPage { }

    [PageVirtualPath("~/Areas/Settings/Views/Shared/_MainHeader.cshtml")]
    public class _Page_Areas_Settings_Views_Shared__MainHeader_cshtml : MainHeaderPage { }

    [PageVirtualPath("~/Areas/Project/Views/Shared/_MainHeader.cshtml")]
    public class _Page_Areas_Project_Views_Shared__MainHeader_cshtml : WebViewPage<object>
    {
        public override void Execute()
        {
            Write(Html.RenderProjectPageHeader(A4Survey.StateManagement.Context.Current.Session));
        }
    }

    [PageVirtualPath("~/Areas/Project/Views/Shared/_MainHeaderAjax.cshtml")]
    public class _Page_Areas_Project_Views_Shared__MainHeaderAjax_cshtml : WebViewPage<A4Survey.Areas.Project.Models.MainHeaderModel>
    {
        public override void Execute()
        {
            Write(Html.RenderProjectPageHeader(A4Survey.StateManagement.Context.Current.Session, Model.Controller, Model.Action, Model.ProjectId));
        }
    }

    [PageVirtualPath("~/Areas/Panel/Views/Shared/_MainHeader.cshtml")]
    public class _Page_Areas_Panel_Views_Shared__MainHeader_cshtml : WebViewPage<object>
    {
        public override void Execute()
        {
            Write(Html.RenderPanelPageHeader(A4Survey.StateManagement.Context.Current.Session));
        }
    }

    [PageVirtualPath("~/Areas/Panel/Views/Shared/_MainHeaderAjax.cshtml")]
    public class _Page_Areas_Panel_Views_Shared__MainHeaderAjax_cshtml : WebViewPage<A4Survey.Areas.Panel.Models.MainHeaderModel>
    {
        public override void Execute()
        {
            Write(Html.RenderPanelPageHeader(A4Survey.StateManagement.Context.Current.Session, Model.Controller, Model.Action, Model.PanelId));
        }
    }

    [PageVirtualPath("~/Areas/Survey/Views/Shared/_MainHeader.cshtml")]
    public class _Page_Areas_Survey_Views_Shared__MainHeader_cshtml : WebViewPage<object>
    {
        public override void Execute()
        {
            Write(Html.RenderSurveyPageHeader(A4Survey.StateManagement.Context.Current.Session));
        }
    }
}
