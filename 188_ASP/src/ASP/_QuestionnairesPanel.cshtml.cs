#pragma warning disable 1591

namespace ASP
{
    #line 1 "..\..\Views\Shared\LibraryBrowser\_QuestionnairesPanel.cshtml"
    using System;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Views\Shared\LibraryBrowser\_QuestionnairesPanel.cshtml"
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\Shared\LibraryBrowser\_QuestionnairesPanel.cshtml"
    using System.Linq;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\Shared\LibraryBrowser\_QuestionnairesPanel.cshtml"
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\Shared\LibraryBrowser\_QuestionnairesPanel.cshtml"
    using System.Web;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Views\Shared\LibraryBrowser\_QuestionnairesPanel.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    
    #line 7 "..\..\Views\Shared\LibraryBrowser\_QuestionnairesPanel.cshtml"
    using System.Web.Mvc.Ajax;
    
    #line default
    #line hidden
    
    #line 8 "..\..\Views\Shared\LibraryBrowser\_QuestionnairesPanel.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    
    #line 9 "..\..\Views\Shared\LibraryBrowser\_QuestionnairesPanel.cshtml"
    using System.Web.Routing;
    
    #line default
    #line hidden
    
    #line 10 "..\..\Views\Shared\LibraryBrowser\_QuestionnairesPanel.cshtml"
    using System.Web.Security;
    
    #line default
    #line hidden
    
    #line 11 "..\..\Views\Shared\LibraryBrowser\_QuestionnairesPanel.cshtml"
    using System.Web.UI;
    
    #line default
    #line hidden
    
    #line 12 "..\..\Views\Shared\LibraryBrowser\_QuestionnairesPanel.cshtml"
    using System.Web.WebPages;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Views\Shared\LibraryBrowser\_QuestionnairesPanel.cshtml"
    using Evsano.API;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\Shared\LibraryBrowser\_QuestionnairesPanel.cshtml"
    using Evsano.API.Entities;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\Shared\LibraryBrowser\_QuestionnairesPanel.cshtml"
    using Evsano.Resources;
    
    #line default
    #line hidden
    using A4Survey;
    using A4Survey.Helpers;
    using A4Survey.Models;
    
    #line 1 "..\..\Views\Shared\LibraryBrowser\_QuestionnairesPanel.cshtml"
    using Evsano.API.Survey;
    
    #line default
    #line hidden
    using Resources;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/LibraryBrowser/_QuestionnairesPanel.cshtml")]
    public class _Page_Views_Shared_LibraryBrowser__QuestionnairesPanel_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Models.BrowserQuestionnairesModel>
    {
        public _Page_Views_Shared_LibraryBrowser__QuestionnairesPanel_cshtml()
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
WriteLiteral("<div");

WriteLiteral(" class=\"library v-editOnly v-folderParent\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"section-header h-headerItem h-folder v-sectionHeader\"");

WriteLiteral(" data-section=\"Questionnaires\"");

WriteLiteral(">\r\n        <span");

WriteLiteral(" class=\"fa fa-caret-right\"");

WriteLiteral("></span>\r\n        <span");

WriteLiteral(" class=\"fa fa-caret-down\"");

WriteLiteral(" style=\"display: none;\"");

WriteLiteral("></span>\r\n        <span");

WriteLiteral(" class=\"section-text\"");

WriteLiteral(">");

            
            #line 21 "..\..\Views\Shared\LibraryBrowser\_QuestionnairesPanel.cshtml"
                                                 Write(Resources.Labels.Questionnaires);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n    </div>\r\n\r\n    <div");

WriteLiteral(" class=\"search-container hidden v-search\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"search-content\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"search clearfix\"");

WriteLiteral(">\r\n                <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" class=\"h-findSurvey enableEnter\"");

WriteLiteral(" value=\"\"");

WriteAttribute("placeholder", Tuple.Create(" placeholder=\"", 623), Tuple.Create("\"", 675)
            
            #line 24 "..\..\Views\Shared\LibraryBrowser\_QuestionnairesPanel.cshtml"
         , Tuple.Create(Tuple.Create("", 637), Tuple.Create<System.Object, System.Int32>(Resources.Labels.SearchQuestionnaires
, 637), false)
);

WriteLiteral(" />\r\n            </div>\r\n        </div>\r\n\r\n        <div");

WriteLiteral(" class=\"search-content\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"search clearfix\"");

WriteLiteral(">\r\n                <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" class=\"h-find enableEnter\"");

WriteLiteral(" value=\"\"");

WriteAttribute("placeholder", Tuple.Create(" placeholder=\"", 870), Tuple.Create("\"", 917)
            
            #line 29 "..\..\Views\Shared\LibraryBrowser\_QuestionnairesPanel.cshtml"
         , Tuple.Create(Tuple.Create("", 884), Tuple.Create<System.Object, System.Int32>(Resources.Labels.SearchQuestions
, 884), false)
);

WriteLiteral(" />\r\n            </div>\r\n        </div>\r\n        <span");

WriteLiteral(" class=\"fa fa-search h-search\"");

WriteLiteral("></span>\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"clear\"");

WriteLiteral("></div>\r\n\r\n    <ul");

WriteLiteral(" class=\"section-items questionnaires-list v-folderList v-sectionItems\"");

WriteLiteral(">        \r\n");

            
            #line 38 "..\..\Views\Shared\LibraryBrowser\_QuestionnairesPanel.cshtml"
         if (Model.Questionnaires != null && Model.Questionnaires.Count() > 0)
        {
            foreach (SurveyDTO survey in Model.Questionnaires)
            {

            
            #line default
            #line hidden
WriteLiteral("            <li");

WriteLiteral(" class=\"questionnaire v-folderParent h-folderItem hidden\"");

WriteLiteral(" data-survey-name=\"");

            
            #line 42 "..\..\Views\Shared\LibraryBrowser\_QuestionnairesPanel.cshtml"
                                                                                     Write(survey.Name);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"h-folder noPreview\"");

WriteLiteral(" data-section=\"Questionnaires\"");

WriteLiteral(" data-id=\"");

            
            #line 43 "..\..\Views\Shared\LibraryBrowser\_QuestionnairesPanel.cshtml"
                                                                                                                         Write(survey.Id);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(">\r\n                    <span");

WriteLiteral(" class=\"icon sprite-editor-icons imgQuestionnaire\"");

WriteLiteral("></span>\r\n                    <div");

WriteLiteral(" class=\"text\"");

WriteLiteral(" id=\"itemsList\"");

WriteLiteral(">\r\n                        <div");

WriteLiteral(" class=\"breadCrumb hidden\"");

WriteLiteral(">");

            
            #line 45 "..\..\Views\Shared\LibraryBrowser\_QuestionnairesPanel.cshtml"
                                                                           Write(SurveyHelpers.BrowserQuestionnaireBreadcrumb(Model.Section, HttpUtility.UrlEncode(survey.Name)));

            
            #line default
            #line hidden
WriteLiteral("</div>                    \r\n                        <div");

WriteLiteral(" class=\"questionnaireName\"");

WriteLiteral(">");

            
            #line 46 "..\..\Views\Shared\LibraryBrowser\_QuestionnairesPanel.cshtml"
                                                                   Write(survey.Name);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                    </div>\r\n                    <div");

WriteLiteral(" class=\"clear\"");

WriteLiteral("></div>\r\n                </div>\r\n                <ul");

WriteLiteral(" class=\"blocks-list v-subFolderList v-folderList\"");

WriteLiteral("></ul>\r\n            </li>\r\n");

            
            #line 51 "..\..\Views\Shared\LibraryBrowser\_QuestionnairesPanel.cshtml"
            }
        }

            
            #line default
            #line hidden
WriteLiteral("\r\n    </ul>\r\n</div>");

        }
    }
}
#pragma warning restore 1591
