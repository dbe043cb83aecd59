namespace ASP {
    using System;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using Evsano.Resources;
    using A4Survey.Areas.Project;
    using A4Survey.Areas.Project.Models;
    using A4Survey.Helpers;
    using A4Survey.Models;
    
    #line 1 "..\..\Areas\Project\Views\Home\Index.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    using System.Web.Security;
    
    #line 2 "..\..\Areas\Project\Views\Home\Index.cshtml"
    using A4Survey;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\Project\Views\Home\Index.cshtml"
    using A4Survey.Areas;
    
    #line default
    #line hidden
    using System.Web;
    
    #line 4 "..\..\Areas\Project\Views\Home\Index.cshtml"
    using A4Survey.Areas.Project.Models;
    
    #line default
    #line hidden
    using System.Web.Security;
    
    #line 5 "..\..\Areas\Project\Views\Home\Index.cshtml"
    using A4Survey.Areas.Project;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Areas\Project\Views\Home\Index.cshtml"
    
    #line default
    #line hidden
    
    #line 7 "..\..\Areas\Project\Views\Home\Index.cshtml"
    
    #line default
    #line hidden
    
    #line 8 "..\..\Areas\Project\Views\Home\Index.cshtml"
    using A4Survey.Models;
    
    #line default
    #line hidden
    
    #line 9 "..\..\Areas\Project\Views\Home\Index.cshtml"
    
    #line default
    #line hidden
    
    #line 10 "..\..\Areas\Project\Views\Home\Index.cshtml"
    using A4Survey.Helpers;
    
    #line default
    #line hidden
    
    #line 11 "..\..\Areas\Project\Views\Home\Index.cshtml"
    using System.Web.UI;
    
    #line default
    #line hidden
    
    #line 12 "..\..\Areas\Project\Views\Home\Index.cshtml"
    using System.Web.UI.WebControls;
    
    #line default
    #line hidden
    using System.Web.Security;
    using System.Web.WebPages;
    using System.Web.Routing;
    using System.Web.Helpers;
    using System.Web.UI;
    using System;
    
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.WebPages.Razor", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Project/Views/Home/Index.cshtml")]
    
    public class _Page_Areas_Project_Views_Home_Index_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Project.Models.ProjectsModel> {
        
        public _Page_Areas_Project_Views_Home_Index_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
			get {
				return ((global_asax)(Context.ApplicationInstance));
			}
		}
        
        public override void Execute() {
WriteLiteral("\r\n");

DefineSection("scripts", new System.Web.WebPages.SectionWriter(__RazorHelper0));
WriteLiteral("\r\n<div");

WriteLiteral(" class=\"v-projects\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" id=\"main-header\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

 Write(Html.Partial("_MainHeader"));

WriteLiteral("\r\n        <div");

WriteLiteral(" class=\"toolbar\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

 Write(Html.RenderButtonDropDown(new[] { new ButtonDropDownOptionModel(Resources.Labels.ExportToExcel, new { @class = "h-export-excel-projects button-exportexcel" }) }, containerClasses: "h-actionsMenu button-group-actions"));

WriteLiteral("\r\n\r\n");

WriteLiteral("            ");

 Write(Html.RenderButtonDropDown(new[] { new ButtonDropDownOptionModel(Resources.Labels.Project, new { @class = "h-new-project" }), new ButtonDropDownOptionModel(Resources.Labels.ProjectFolder, new { @class = "h-new-project-folder" }) }, Resources.Labels.New, "h-new-project-menu button-group-new", "important", Model.CanCreateProjects));

WriteLiteral("\r\n        </div>\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"main-content full-width\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"left-panel h-projectFolders\"");

WriteLiteral("></div>\r\n        <div");

WriteLiteral(" class=\"v-tableContainer right-panel\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"h-projects-table\"");

WriteLiteral("></div>\r\n        </div>\r\n    </div>\r\n</div>");

        }
        private void __RazorHelper0() {


WriteLiteral("\r\n");

WriteLiteral("    ");

 Write(Scripts.Render("~/bundles/project/projects"));

WriteLiteral("\r\n");

        }
    }
}
#pragma warning restore 1591
