#pragma warning disable 1591

namespace ASP
{
    using System.Dynamic;
	using System.Web.Mvc;
    using System.Web.Mvc.Ajax;    
	using System.Web.Mvc.Html;	
	using System.Web;
	using System.Web.Helpers;
	using System.Web.Security;
	using System.Web.UI;
	using System.Web.WebPages;
    using A4Survey;
    using A4Survey.Controllers;
    using A4Survey.Models;
    using A4Survey.Areas.Settings.Models;




    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("Areas/Settings/Views/Users/EditorTemplates/_ReportPermissions.cshtml")]
    public class _Page_Areas_Settings_Views_Users_EditorTemplates__ReportPermissions_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Settings.Models.ItemPermissionModel>
    {
        public _Page_Areas_Settings_Views_Users_EditorTemplates__ReportPermissions_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute()
        {

WriteLiteral("\r\n");

 
    long allowed = this.Model.Allowed;
    long denied = this.Model.Denied;
    





WriteLiteral("\r\n\r\n<div");

WriteLiteral(" class=\"permissionTable\"");

WriteLiteral(">\r\n");

WriteLiteral("    ");

            
             Write(Html.HiddenFor(x => x.Allowed, new {id="allowed"}));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("    ");

            
             Write(Html.HiddenFor(x => x.Denied, new {id="denied"}));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n    <fieldset>\r\n\t\t<legend");

WriteLiteral(" class=\"bold\"");

WriteLiteral(">&nbsp;");

            
             Write(Resources.Titles.Reporting);

            
            #line default
            #line hidden
WriteLiteral("&nbsp;</legend>\t\t\r\n\t\t\t<table>\r\n\t\t\t<tr>\r\n\t\t\t\t<th");

WriteLiteral(" class=\"thSubMenu\"");

WriteLiteral("/>\r\n\t\t\t\t<th");

WriteLiteral(" class=\"thCheckBox\"");

WriteLiteral("><span>");

            
             Write(Resources.Labels.Allow);

            
            #line default
            #line hidden
WriteLiteral("</span></th>\r\n\t\t\t\t<th");

WriteLiteral(" class=\"thCheckBox\"");

WriteLiteral("><span>");

            
             Write(Resources.Labels.Deny);

            
            #line default
            #line hidden
WriteLiteral("</span></th>\r\n\t\t\t</tr>\r\n\r\n");

WriteLiteral("            ");

            
             Write(Html.Partial("_PermissionRow", new PermissionModel(value: (long)ItemPermissions.ReportsPermissions, allowed: allowed, denied: denied, label: Resources.Labels.Reports, classes: "parent-row", disabled: false)));

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t\r\n\t\t\t<tbody");

WriteLiteral(" id=\"ReportTypes\"");

WriteLiteral(">\r\n");

WriteLiteral("                ");

            
             Write(Html.Partial("_PermissionRow", new PermissionModel(value: (long)ItemPermissions.ViewCrossTabs, allowed: allowed, denied: denied, label: Resources.Labels.ViewCrossTab, classes: "", disabled: false)));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                ");

            
             Write(Html.Partial("_PermissionRow", new PermissionModel(value: (long)ItemPermissions.ViewAggregateReports, allowed: allowed, denied: denied, label: Resources.Labels.OpenEnd, classes: "", disabled: false)));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                ");

            
             Write(Html.Partial("_PermissionRow", new PermissionModel(value: (long)ItemPermissions.ViewQuotaReports, allowed: allowed, denied: denied, label: Resources.Labels.ViewQuota, classes: "", disabled: false)));

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t</tbody>\t        \r\n\t\t\t\r\n\r\n\r\n");

WriteLiteral("            ");

            
             Write(Html.Partial("_PermissionRow", new PermissionModel(value: (long)ItemPermissions.UserActionPermissions, allowed: allowed, denied: denied, label: Resources.Titles.UserActions, classes: "parent-row", disabled: false)));

            
            #line default
            #line hidden
WriteLiteral("\r\n                \t\t\r\n\t\t\t<tbody");

WriteLiteral(" id=\"Actions\"");

WriteLiteral(">\r\n");

WriteLiteral("\t\t\t\t");

            
             Write(Html.Partial("_PermissionRow", new PermissionModel(value: (long)ItemPermissions.View, allowed: allowed, denied: denied, label: Resources.Labels.View, classes: "", disabled: false)));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                ");

            
             Write(Html.Partial("_PermissionRow", new PermissionModel(value: (long)ItemPermissions.Edit, allowed: allowed, denied: denied, label: Resources.Labels.Modify, classes: string.Empty, disabled: false, uniqueKeyPos: "" + (int)ItemPermissions.View)));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                ");

            
             Write(Html.Partial("_PermissionRow", new PermissionModel(value: (long)ItemPermissions.Execute, allowed: allowed, denied: denied, label: Resources.Labels.Execute, classes: "", disabled: false)));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                ");

            
             Write(Html.Partial("_PermissionRow", new PermissionModel(value: (long)ItemPermissions.Create, allowed: allowed, denied: denied, label: Resources.Labels.Create, classes: string.Empty, disabled: false, uniqueKeyPos: "" + (int)ItemPermissions.Edit)));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                ");

            
             Write(Html.Partial("_PermissionRow", new PermissionModel(value: (long)ItemPermissions.Delete, allowed: allowed, denied: denied, label: Resources.Labels.Delete, classes: string.Empty, disabled: false, uniqueKeyPos: "" + (int)ItemPermissions.View)));

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t</tbody>\t\r\n                \r\n        </table>\r\n    </fieldset> \r\n</div>");

        }
    }
}
#pragma warning restore 1591
