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
    
    #line 1 "..\..\Areas\Project\Views\Home\TranslateMessages.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    using System.Web.Security;
    
    #line 2 "..\..\Areas\Project\Views\Home\TranslateMessages.cshtml"
    using A4Survey;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\Project\Views\Home\TranslateMessages.cshtml"
    using A4Survey.Areas;
    
    #line default
    #line hidden
    using System.Web;
    
    #line 4 "..\..\Areas\Project\Views\Home\TranslateMessages.cshtml"
    using A4Survey.Areas.Project.Models;
    
    #line default
    #line hidden
    using System.Web.Security;
    
    #line 5 "..\..\Areas\Project\Views\Home\TranslateMessages.cshtml"
    using A4Survey.Areas.Project;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Areas\Project\Views\Home\TranslateMessages.cshtml"
    
    #line default
    #line hidden
    
    #line 7 "..\..\Areas\Project\Views\Home\TranslateMessages.cshtml"
    
    #line default
    #line hidden
    
    #line 8 "..\..\Areas\Project\Views\Home\TranslateMessages.cshtml"
    using A4Survey.Models;
    
    #line default
    #line hidden
    
    #line 9 "..\..\Areas\Project\Views\Home\TranslateMessages.cshtml"
    
    #line default
    #line hidden
    
    #line 10 "..\..\Areas\Project\Views\Home\TranslateMessages.cshtml"
    using A4Survey.Helpers;
    
    #line default
    #line hidden
    
    #line 11 "..\..\Areas\Project\Views\Home\TranslateMessages.cshtml"
    using System.Web.UI;
    
    #line default
    #line hidden
    
    #line 12 "..\..\Areas\Project\Views\Home\TranslateMessages.cshtml"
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
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Project/Views/Home/TranslateMessages.cshtml")]
    
    public class _Page_Areas_Project_Views_Home_TranslateMessages_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Project.Models.QuestionnaireMessagesTranslateModel> {
        
        public _Page_Areas_Project_Views_Home_TranslateMessages_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
			get {
				return ((global_asax)(Context.ApplicationInstance));
			}
		}
        
        public override void Execute() {
            
            #line 5 "..\..\Areas\Project\Views\Home\TranslateMessages.cshtml"
   
    Layout = "~/Areas/Project/Views/Shared/_LayoutDialog.cshtml";

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("\r\n");

DefineSection("styles", () => {
WriteLiteral("\r\n    ");
 Write(Styles.Render("~/Content/Style/Fancybox/css"));

WriteLiteral("\r\n    ");
 Write(Styles.Render("~/Content/Style/Survey/Translate/css"));

WriteLiteral("\r\n");

});
WriteLiteral("\r\n");

DefineSection("scripts", () => {
WriteLiteral("\r\n    ");
 Write(Scripts.Render("~/bundles/project/questionnaires/messages"));

WriteLiteral("\r\n");

});
WriteLiteral("\r\n");

WriteLiteral("<div");

WriteLiteral(" class=\"modernEditor compact v-translateMessages\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"header\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");

            
            #line 16 "..\..\Areas\Project\Views\Home\TranslateMessages.cshtml"
                Write(string.Format(Resources.Titles.MessagesTranslation, Model.Name));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n    </div>\r\n    <div");

WriteLiteral(" id=\"translate\"");

WriteLiteral(" class=\"content\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 18 "..\..\Areas\Project\Views\Home\TranslateMessages.cshtml"
   Write(Html.HiddenFor(m => m.QuestionnaireId));

            
            #line default
            #line hidden
WriteLiteral("\r\n        <div");

WriteLiteral(" id=\"messagesTranslationEditor\"");

WriteLiteral(">\r\n            <table");

WriteLiteral(" id=\"header\"");

WriteLiteral(">\r\n                <thead>\r\n                    <tr>\r\n              " +
"          <th");

WriteLiteral(" class=\"index\"");

WriteLiteral("></th>\r\n                        <th");

WriteLiteral(" class=\"item\"");

WriteLiteral("></th>\r\n                        <th");

WriteLiteral(" class=\"translate\"");

WriteLiteral(">\r\n                            <span>");

                             Write(Resources.Labels.Translate);

WriteLiteral("</span>\r\n");

WriteLiteral("                            ");

            
            #line 26 "..\..\Areas\Project\Views\Home\TranslateMessages.cshtml"
                            Write(Html.DropDownListFor(model => model.TranslateLanguageCode, Model.SupportedLanguages, new { id = "v-translateLanguage" }));

            
            #line default
            #line hidden
WriteLiteral("                            \r\n                        </th>\r\n                 " +
"       <th");

WriteLiteral(" class=\"reference\"");

WriteLiteral(">\r\n                            <span>");

                             Write(Resources.Labels.Reference);

WriteLiteral("</span>\r\n");

WriteLiteral("                            ");

            
            #line 29 "..\..\Areas\Project\Views\Home\TranslateMessages.cshtml"
                            Write(Html.DropDownListFor(model => model.ReferenceLanguageCode, Model.SupportedLanguages, new { id = "v-referenceLanguage" }));

            
            #line default
            #line hidden
WriteLiteral("                            \r\n                        </th>\r\n              " +
"      </tr>\r\n                </thead>\r\n            </table>\r\n            <" +
"div");

WriteLiteral(" class=\"v-translatorContainer\"");

WriteLiteral(">\r\n");

            
            #line 34 "..\..\Areas\Project\Views\Home\TranslateMessages.cshtml"
           Html.RenderAction("_TranslateMessagesEditor", "Home", new { questionnaireId = Model.QuestionnaireId, referenceLanguageCode = Model.ReferenceLanguageCode, translateLanguageCode = Model.TranslateLanguageCode });

            
            #line default
            #line hidden
WriteLiteral("\r\n            </div>\r\n        </div>\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"footer\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"next button primary no-print v-saveQuestion button-save\"");

WriteLiteral(" data-type=\"next\"");

WriteLiteral(">");

 Write(Resources.Labels.Save);

WriteLiteral("</div>\r\n        <span");

WriteLiteral(" class=\"link-button button-cancel\"");

WriteLiteral(" onclick=\"return modalDialog.close()\"");

WriteLiteral(">");

 Write(Resources.Labels.Cancel);

WriteLiteral("</span>\r\n    </div>\r\n</div>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n    var resources = {\r\n        \"SuccessMessage\": \"");

 Write(Html.Raw(Resources.InlineTexts.SavedChangeSuccess));

WriteLiteral("\"\r\n    };\r\n</script>");

        }
    }
}
#pragma warning restore 1591
