#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using System.Web;
    using System.Web.Helpers;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using A4Survey;
    using A4Survey.CoreAPI;
    using A4Survey.Managers;
    using A4Survey.IA4M;
    using A4Survey.RazorHelper;
    using A4Survey.Controllers;
    using A4Survey.Framework;
    using A4Survey.Exceptions;
    using A4Survey.Model;
    using A4Survey.Utility;
    using A4Survey.GCM;
    using A4Survey.Areas.SystemNotification.Controllers;
    
    #line 1 "..\..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using System.Web.UI;
    
    #line default
    #line hidden
    using System.Data.Common;
    using System.Data.SqlClient;
    using System.Web.UI.WebControls;
    using A4Survey;
    using A4Survey.IA4M;
    using AjaxControlToolkit;
    
    #line 3 "..\..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using Microsoft.Ajax.Utilities;
    
    #line default
    #line hidden
    using System.Web;
    
    #line 4 "..\..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using System.Web.UI.HtmlControls;
    
    #line default
    #line hidden
    using System.Security.Principal;
    using System.Web.UI.WebControls.WebParts;
    using A4Survey.Constants;
    using A4Survey.Controllers;
    using A4Survey.CoreAPI;
    using A4Survey.Framework;
    using A4Survey.GCM;
    using A4Survey.Helper;
    using A4Survey.Lib;
    using A4Survey.Managers;
    using A4Survey.Model;
    using A4Survey.Repository;
    using A4Survey.Server;
    using A4Survey.StateManagement;
    using A4Survey.UC;
    using System.Net.Mail;
    using iTextSharp.text;
    using iTextSharp.text.pdf;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Xml.Serialization;
    using Infragistics.Web.UI.LayoutControls;
    using Infragistics.WebUI.UltraWebGrid;
    using Infragistics.Web.UI.EditorControls;
    using Infragistics.WebUI.UltraWebTab;
    using Infragistics.WebUI.UltraWebChart;
    using Infragistics.UltraChart.Core.Layers;
    using Infragistics.UltraChart.Shared.Events;
    using Infragistics.UltraChart.Shared.Styles;
    using Infragistics.Web.UI;
    using Infragistics.Web.UI.EditorControls;
    using Infragistics.Web.UI.NavigationControls;
    using Infragistics.Web.UI.LayoutControls;
    using A4Survey.Areas.SystemNotification.HtmlHelper;
    using WebsiteServices;
    
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/SystemNotification/Views/Shared/_MainHeader.cshtml")]
    public class _Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<dynamic>
    {
        public _Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml()
        {
        }
        protected global::ASP.global_asax ApplicationInstance
        {
            get
            {
                return ((global::ASP.global_asax)(Context.ApplicationInstance));
            }
        }
public override void Execute()
{
            
            #line 6 "..\..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
Write(PageHeaderHelper.RenderNotificationPageHeader(Html, A4Survey.StateManagement.Context.Current.Session));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

        }
    }
}
#pragma warning restore 1591
