#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using System.Configuration;
    using System.EnterpriseServices;
    using System.Net.Mail;
    using System.Security.Principal;
    using System.ServiceModel;
    using System.Transactions;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Mail;
    using System.Web.Security;
    using System.Web.Security.AntiXss;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.MobileControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using global::System.Collections;
    using global::System.Data.Common;
    using global::System.Data.SqlClient;
    using global::System.Diagnostics.CodeAnalysis;
    using global::System.Drawing.Design;
    using global::System.Drawing.Text;
    using global::System.IO.IsolatedStorage;
    using global::System.Reflection;
    using global::System.Runtime.CompilerServices;
    using global::System.Runtime.InteropServices;
    using global::System.Runtime.Versioning;
    using global::System.Security;
    using global::System.Security.AccessControl;
    using global::System.Security.Authentication;
    using global::System.Security.Authentication.ExtendedProtection;
    using global::System.Security.Authentication.ExtendedProtection.Configuration;
    using global::System.Security.Cryptography;
    using global::System.Security.Cryptography.X509Certificates;
    using global::System.Security.Permissions;
    using global::System.Security.Policy;
    using global::System.ServiceModel.Security;
    using global::System.Threading;
    using global::System.Threading.Tasks;
    using global::System.Timers;
    using global::System.Web.Compilation;
    using global::System.Web.Configuration;
    using global::System.Web.DynamicData.ModelProviders;
    using global::System.Web.Instrumentation;
    using global::System.Web.Management;
    using global::System.Web.Mvc;
    using global::System.Web.Profile;
    using global::System.Web.Routing;
    using global::System.Web.WebPages.Instrumentation;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Compilation.WebPageBuildProvider", "16.0.0.0")]
    public class _Page_Areas_Messaging_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        protected global::ASP.global_asax ApplicationInstance
        {
            get
            {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";
        }
    }
}

#pragma warning restore 1591
