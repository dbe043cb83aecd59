#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using System;
    using System.Linq;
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
    
    #line 1 "..\..\Areas\Project\Views\Modules\EditCapi.cshtml"
    using A4Survey.Areas.Project.Models;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Areas\Project\Views\Modules\EditCapi.cshtml"
    using A4Survey.Helpers;
    
    #line default
    #line hidden
    using Evsano.API.Projects;
    
    #line 4 "..\..\Areas\Project\Views\Modules\EditCapi.cshtml"
    
    #line default
    #line hidden
    
    #line 5 "..\..\Areas\Project\Views\Modules\EditCapi.cshtml"
    
    #line default
    #line hidden
    
    #line 6 "..\..\Areas\Project\Views\Modules\EditCapi.cshtml"
    
    #line default
    #line hidden
    
    #line 7 "..\..\Areas\Project\Views\Modules\EditCapi.cshtml"
    
    #line default
    #line hidden
    
    #line 8 "..\..\Areas\Project\Views\Modules\EditCapi.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    using System.Data;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Project/Views/Modules/EditCapi.cshtml")]
    
    public partial class _Page_Areas_Project_Views_Modules_EditCapi_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Project.Models.CAPIModel>
    {
        public _Page_Areas_Project_Views_Modules_EditCapi_cshtml()
        {
        }
        protected ASP.global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
WriteLiteral("\r\n");

            
            #line 10 "..\..\Areas\Project\Views\Modules\EditCapi.cshtml"
  
    Layout = "~/Areas/Project/Views/Shared/_LayoutDialog.cshtml";
    var activeTab = ViewBag.ActiveTab == null ? "properties" : ViewBag.ActiveTab;

#line default
#line hidden
WriteLiteral("\r\n\r\n");

DefineSection("scripts", () => {
WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 14 "..\..\Areas\Project\Views\Modules\EditCapi.cshtml"
Write(Scripts.Render("~/bundles/project/modules"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n    <script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n        var resources = {\r\n            \"UserName\": \"");

            
            #line 17 "..\..\Areas\Project\Views\Modules\EditCapi.cshtml"
                    Write(Html.Raw(Resources.Labels.UserName));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"FirstName\": \"");

            
            #line 18 "..\..\Areas\Project\Views\Modules\EditCapi.cshtml"
                     Write(Html.Raw(Resources.Labels.FirstNameGrid));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"LastName\": \"");

            
            #line 19 "..\..\Areas\Project\Views\Modules\EditCapi.cshtml"
                    Write(Html.Raw(Resources.Labels.LastNameGrid));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Select\": \"");

            
            #line 20 "..\..\Areas\Project\Views\Modules\EditCapi.cshtml"
                   Write(Html.Raw(Resources.Labels.Select));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Unselect\": \"");

            
            #line 21 "..\..\Areas\Project\Views\Modules\EditCapi.cshtml"
                     Write(Html.Raw(Resources.Labels.Unselect));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"SearchUserGroups\": \"");

            
            #line 22 "..\..\Areas\Project\Views\Modules\EditCapi.cshtml"
                             Write(Html.Raw(Resources.Labels.SearchUserGroups));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"SearchUsers\": \"");

            
            #line 23 "..\..\Areas\Project\Views\Modules\EditCapi.cshtml"
                        Write(Html.Raw(Resources.Labels.SearchUsers));

            
            #line default
            #line hidden
WriteLiteral("\"\r\n        };\r\n    </script>\r\n");

});

WriteLiteral("\r\n");

using (Html.BeginForm()){
WriteLiteral("    <div");

WriteLiteral(" class=\"modernEditor compact v-editModule\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 31 "..\..\Areas\Project\Views\Modules\EditCapi.cshtml"
    Write(Html.Partial("Controls/_ModuleDialogTitle", Model));

            
            #line default
            #line hidden
WriteLiteral("\r\n        <div");

WriteLiteral(" class=\"content\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #line 33 "..\..\Areas\Project\Views\Modules\EditCapi.cshtml"
       Write(Html.HiddenFor(x => x.Id));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 34 "..\..\Areas\Project\Views\Modules\EditCapi.cshtml"
       Write(Html.HiddenFor(x => x.Type));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 35 "..\..\Areas\Project\Views\Modules\EditCapi.cshtml"
       Write(Html.HiddenFor(x => x.AppearanceVersion));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 36 "..\..\Areas\Project\Views\Modules\EditCapi.cshtml"
       Write(Html.HiddenFor(x => x.IsReadOnly));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 37 "..\..\Areas\Project\Views\Modules\EditCapi.cshtml"
       Write(Html.HiddenFor(x => x.UsersOrGroups));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 38 "..\..\Areas\Project\Views\Modules\EditCapi.cshtml"
       Write(Html.HiddenFor(x => x.CanModify));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 39 "..\..\Areas\Project\Views\Modules\EditCapi.cshtml"
       Write(Html.HiddenFor(x => x.CanAssignUsers));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n            <div");

WriteLiteral(" id=\"activeTab\"");

WriteLiteral(" class=\"hidden\"");

WriteAttribute("tab", Tuple.Create(" tab=\"", 1446), Tuple.Create("\"", 1462)
            
            #line 42 "..\..\Areas\Project\Views\Modules\EditCapi.cshtml"
, Tuple.Create(Tuple.Create("", 1452), Tuple.Create<System.Object, System.Int32>(activeTab
            
            #line default
            #line hidden
, 1452), false)
);

WriteLiteral("></div>\r\n\r\n            <div");

WriteLiteral(" class=\"v-moduleEditorTabs\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" data-tab=\"properties\"");

WriteLiteral(" data-tab-title=\"");

            
            #line 44 "..\..\Areas\Project\Views\Modules\EditCapi.cshtml"
                         Write(Resources.Labels.Properties);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(">\r\n");

WriteLiteral("                    ");

            
            #line 45 "..\..\Areas\Project\Views\Modules\EditCapi.cshtml"
               Write(Html.SectionTextBoxFor(x => x.Name, Resources.Labels.ModuleName,
                                               ViewHelpers.GetHtmlAttributes(Html, "input-name", !Model.CanModify || Model.IsReadOnly, false, null)));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                    ");

            
            #line 48 "..\..\Areas\Project\Views\Modules\EditCapi.cshtml"
               Write(Html.SectionTextBoxFor(x => x.QuestionnaireName,
                                                Resources.Labels.Questionnaire,
                                                ViewHelpers.GetHtmlAttributes(Html, "h-questionnaires-autocomplete", !Model.CanModify || Model.IsReadOnly, false, null)));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                    ");

            
            #line 54 "..\..\Areas\Project\Views\Modules\EditCapi.cshtml"
               Write(Html.HiddenFor(x => x.QuestionnaireId));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                    ");

            
            #line 56 "..\..\Areas\Project\Views\Modules\EditCapi.cshtml"
               Write(Html.SectionCheckBoxFor(x => x.AllowSampleCreation, Resources.Labels.AllowSampleCreation, null,
                                                    ViewHelpers.GetHtmlAttributes(Html, !Model.CanModify)));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                    ");

            
            #line 59 "..\..\Areas\Project\Views\Modules\EditCapi.cshtml"
               Write(Html.SectionCheckBoxFor(x => x.UseCatiScreenModel, Resources.Labels.UseCatiScreenModel, null,
                                                    ViewHelpers.GetHtmlAttributes(Html, !Model.CanModify)));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                    ");

            
            #line 62 "..\..\Areas\Project\Views\Modules\EditCapi.cshtml"
               Write(Html.SectionCheckBoxFor(x => x.AllowTestQuestionnaire, Resources.Labels.AllowTestQuestionnaire, null,
                                                    ViewHelpers.GetHtmlAttributes(Html, !Model.CanModify)));

            
            #line default
            #line hidden
WriteLiteral("\r\n                </div>\r\n\r\n");

            
            #line 65 "..\..\Areas\Project\Views\Modules\EditCapi.cshtml"
                 if (Model.CanAssignUsers) {

            
            #line default
            #line hidden
WriteLiteral("                    <div");

WriteLiteral(" data-tab=\"users\"");

WriteLiteral(" data-tab-title=\"");

            
            #line 66 "..\..\Areas\Project\Views\Modules\EditCapi.cshtml"
                      Write(Resources.Labels.Users);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(">\r\n                        <div");

WriteLiteral(" class=\"left-panel h-userGroups\"");

WriteLiteral("></div>\r\n                        <div");

WriteLiteral(" class=\"right-panel\"");

WriteLiteral(">\r\n                            <div");

WriteLiteral(" class=\"h-usersTable\"");

WriteLiteral("></div>\r\n                        </div>\r\n                    </div>\r\n");

            
            #line 71 "..\..\Areas\Project\Views\Modules\EditCapi.cshtml"
                 }

            
            #line default
            #line hidden
WriteLiteral("            </div>\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"footer\"");

WriteLiteral(">\r\n");

            
            #line 74 "..\..\Areas\Project\Views\Modules\EditCapi.cshtml"
             if (Model.CanModify) {

            
            #line default
            #line hidden
WriteLiteral("                <input");

WriteLiteral(" type=\"submit\"");

WriteLiteral(" id=\"submit1\"");

WriteLiteral(" class=\"button primary button-save\"");

WriteAttribute("value", Tuple.Create(" value=\"", 3160), Tuple.Create("\"", 3190)
            
            #line 75 "..\..\Areas\Project\Views\Modules\EditCapi.cshtml"
                                                                      , Tuple.Create(Tuple.Create("", 3168), Tuple.Create<System.Object, System.Int32>(Resources.Labels.Save
            
            #line default
            #line hidden
, 3168), false)
);

WriteLiteral(" />\r\n");

WriteLiteral("                <span");

WriteLiteral(" class=\"link-button button-cancel\"");

WriteLiteral(" onclick=\"return modalDialog.close()\"");

WriteLiteral(">");

            
            #line 76 "..\..\Areas\Project\Views\Modules\EditCapi.cshtml"
                                                                                    Write(Resources.Labels.Cancel);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n");

            
            #line 77 "..\..\Areas\Project\Views\Modules\EditCapi.cshtml"
            } else {

            
            #line default
            #line hidden
WriteLiteral("                <span");

WriteLiteral(" class=\"link-button button-close\"");

WriteLiteral(" onclick=\"return modalDialog.close()\"");

WriteLiteral(">");

            
            #line 78 "..\..\Areas\Project\Views\Modules\EditCapi.cshtml"
                                                                                   Write(Resources.Labels.Close);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n");

            
            #line 79 "..\..\Areas\Project\Views\Modules\EditCapi.cshtml"
            }

            
            #line default
            #line hidden
WriteLiteral("        </div>\r\n    </div>\r\n");

}
        }
    }
}

#pragma warning restore 1591
