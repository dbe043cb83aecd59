namespace ASP {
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
    
    #line 1 "..\..\Areas\Project\Views\Home\_TranslateScreenEditor.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    using System.Web.Security;
    
    #line 2 "..\..\Areas\Project\Views\Home\_TranslateScreenEditor.cshtml"
    using A4Survey;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\Project\Views\Home\_TranslateScreenEditor.cshtml"
    using A4Survey.Areas;
    
    #line default
    #line hidden
    using System.Web;
    
    #line 4 "..\..\Areas\Project\Views\Home\_TranslateScreenEditor.cshtml"
    using A4Survey.Areas.Project.Models;
    
    #line default
    #line hidden
    using System.Web.Security;
    
    #line 5 "..\..\Areas\Project\Views\Home\_TranslateScreenEditor.cshtml"
    using A4Survey.Areas.Project;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Areas\Project\Views\Home\_TranslateScreenEditor.cshtml"
    
    #line default
    #line hidden
    
    #line 7 "..\..\Areas\Project\Views\Home\_TranslateScreenEditor.cshtml"
    
    #line default
    #line hidden
    
    #line 8 "..\..\Areas\Project\Views\Home\_TranslateScreenEditor.cshtml"
    using A4Survey.Models;
    
    #line default
    #line hidden
    
    #line 9 "..\..\Areas\Project\Views\Home\_TranslateScreenEditor.cshtml"
    
    #line default
    #line hidden
    
    #line 10 "..\..\Areas\Project\Views\Home\_TranslateScreenEditor.cshtml"
    using A4Survey.Helpers;
    
    #line default
    #line hidden
    
    #line 11 "..\..\Areas\Project\Views\Home\_TranslateScreenEditor.cshtml"
    using System.Web.UI;
    
    #line default
    #line hidden
    
    #line 12 "..\..\Areas\Project\Views\Home\_TranslateScreenEditor.cshtml"
    using System.Web.UI.WebControls;
    
    #line default
    #line hidden
    using System.Web.Security;
    using System.Web.WebPages;
    using System.Web.Routing;
    using System.Web.Helpers;
    using System.Web.UI;
    
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.WebPages.Razor", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Project/Views/Home/_TranslateScreenEditor.cshtml")]
    
    public class _Page_Areas_Project_Views_Home__TranslateScreenEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Project.Models.TranslatableScreenModel> {
        
        public _Page_Areas_Project_Views_Home__TranslateScreenEditor_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
			get {
				return ((global_asax)(Context.ApplicationInstance));
			}
		}
        
        public override void Execute() {
WriteLiteral("\r\n");

WriteLiteral("<table");

WriteLiteral(" class=\"data-table\"");

WriteLiteral(">\r\n    <thead>\r\n        <tr>\r\n            <th></th>\r\n            <th>");

 Write(Resources.Labels.Translate);

WriteLiteral("</th>\r\n            <th>");

 Write(Resources.Labels.Reference);

WriteLiteral("</th>\r\n        </tr>\r\n    </thead>\r\n    <tbody>\r\n        <tr>\r\n            <td>");

 Write(Resources.Labels.Message);

WriteLiteral("</td>\r\n            <td");

WriteLiteral(" class=\"translate\"");

WriteLiteral(">\r\n                <textarea");

WriteLiteral(" data-key=\"Text\"");

WriteLiteral(" class=\"v-translationTextBox v-screenText\"");

WriteLiteral(" rows=\"5\"");

WriteLiteral(">");

 Write(Model.TranslationText);

WriteLiteral("</textarea>\r\n            </td>\r\n            <td");

WriteLiteral(" class=\"reference\"");

WriteLiteral(">");

 Write(Html.Raw(Model.ReferenceText));

WriteLiteral("</td>\r\n        </tr>\r\n    </tbody>\r\n</table>");

        }
    }
}
#pragma warning restore 1591
