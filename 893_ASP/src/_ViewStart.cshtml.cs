#pragma warning disable 1591

namespace ASP
{
    using System.Dynamic;
    using System.Text.Json;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Net.Http;
    using System.Web.UI;
    
    using WebMatrix.WebData;
    
    using Microsoft.AspNet.Identity;
    using Microsoft.AspNet.Identity.Owin;
    using Microsoft.Owin.Security;
    
    using System.Security.Cryptography.X509Certificates;
    using System.Web.Http.Filters;
    using System.Web.Http;
    using Microsoft.Owin;
    using System.Web.Http.Controllers;
    using System.Security.Claims;
    using System.Web.Http.Routing;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Serialization;
    
    using ExcelLibrary.SpreadSheet;
    
    using ASP;
    
    using VeldaTix.dbo.QuateRen_WT_DMO_Domain;
    
    using QUATEREN_VIP.Models;
    using System.Web.WebPages;
    
    using System.Security.Policy;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "4.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Settings/Views/_ViewStart.cshtml")]
    public class _Page_Areas_Settings_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Settings_Views__ViewStart_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                return (global_asax)this.Context.ApplicationInstance;
            }
        }
        public override void Execute()
        {
    Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";
        }
    }
}
#pragma warning restore 1591
