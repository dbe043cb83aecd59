#pragma warning disable 1591

namespace ASP
{
    #line 1 "..\..\Views\Shared\LibraryBrowser\_MyLibraryPanel.cshtml"
    using System;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Views\Shared\LibraryBrowser\_MyLibraryPanel.cshtml"
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\Shared\LibraryBrowser\_MyLibraryPanel.cshtml"
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\Shared\LibraryBrowser\_MyLibraryPanel.cshtml"
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\Shared\LibraryBrowser\_MyLibraryPanel.cshtml"
    using System.Web;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Views\Shared\LibraryBrowser\_MyLibraryPanel.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    
    #line 7 "..\..\Views\Shared\LibraryBrowser\_MyLibraryPanel.cshtml"
    using System.Web.Mvc.Ajax;
    
    #line default
    #line hidden
    
    #line 8 "..\..\Views\Shared\LibraryBrowser\_MyLibraryPanel.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    
    #line 9 "..\..\Views\Shared\LibraryBrowser\_MyLibraryPanel.cshtml"
    using System.Web.Routing;
    
    #line default
    #line hidden
    
    #line 10 "..\..\Views\Shared\LibraryBrowser\_MyLibraryPanel.cshtml"
    using System.Web.Security;
    
    #line default
    #line hidden
    
    #line 11 "..\..\Views\Shared\LibraryBrowser\_MyLibraryPanel.cshtml"
    using System.Web.UI;
    
    #line default
    #line hidden
    
    #line 12 "..\..\Views\Shared\LibraryBrowser\_MyLibraryPanel.cshtml"
    using System.Web.WebPages;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Views\Shared\LibraryBrowser\_MyLibraryPanel.cshtml"
    using Evsano.API;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\Shared\LibraryBrowser\_MyLibraryPanel.cshtml"
    using Evsano.API.Entities;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\Shared\LibraryBrowser\_MyLibraryPanel.cshtml"
    using Evsano.Resources;
    
    #line default
    #line hidden
    using A4Survey;
    using A4Survey.Helpers;
    using A4Survey.Models;
    
    #line 1 "..\..\Views\Shared\LibraryBrowser\_MyLibraryPanel.cshtml"
    using Evsano.API.Survey;
    
    #line default
    #line hidden
    using Resources;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/LibraryBrowser/_MyLibraryPanel.cshtml")]
    public class _Page_Views_Shared_LibraryBrowser__MyLibraryPanel_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Models.MyLibraryModel>
    {
        public _Page_Views_Shared_LibraryBrowser__MyLibraryPanel_cshtml()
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
WriteLiteral("    <div");

WriteLiteral(" class=\"library v-editOnly v-folderParent\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"section-header h-headerItem h-folder v-sectionHeader\"");

WriteLiteral(" data-section=\"MyLibrary\"");

WriteLiteral(">\r\n            <span");

WriteLiteral(" class=\"fa fa-caret-right\"");

WriteLiteral("></span>\r\n            <span");

WriteLiteral(" class=\"fa fa-caret-down\"");

WriteLiteral(" style=\"display: none;\"");

WriteLiteral("></span>\r\n            <span");

WriteLiteral(" class=\"section-text\"");

WriteLiteral(">");

            
            #line 26 "..\..\Views\Shared\LibraryBrowser\_MyLibraryPanel.cshtml"
                                                 Write(Resources.Titles.MyLibrary);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n        </div>\r\n\r\n        <div");

WriteLiteral(" class=\"search-content hidden v-search\"");

WriteLiteral(">                                              \r\n            <div");

WriteLiteral(" class=\"search clearfix\"");

WriteLiteral(">\r\n                <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" class=\"h-find enableEnter\"");

WriteLiteral(" value=\"\"");

WriteAttribute("placeholder", Tuple.Create(" placeholder=\"", 633), Tuple.Create("\"", 671)
            
            #line 29 "..\..\Views\Shared\LibraryBrowser\_MyLibraryPanel.cshtml"
         , Tuple.Create(Tuple.Create("", 647), Tuple.Create<System.Object, System.Int32>(Resources.Labels.Search
, 647), false)
);

WriteLiteral(" />\r\n                <span");

WriteLiteral(" class=\"fa fa-search h-search\"");

WriteLiteral("></span>\r\n            </div>\r\n        </div>\r\n\r\n        <ul");

WriteLiteral(" class=\"section-items v-folderList v-sectionItems\"");

WriteLiteral(">\r\n\r\n");

            
            #line 37 "..\..\Views\Shared\LibraryBrowser\_MyLibraryPanel.cshtml"
             if (Model != null)
            {
                foreach (var category in Model.Categories)
                {

            
            #line default
            #line hidden
WriteLiteral("                    <li");

WriteLiteral(" class=\"v-folderParent h-folderItem hidden\"");

WriteLiteral(">\r\n                        <div");

WriteLiteral(" class=\"h-folder\"");

WriteLiteral(" data-id=\"");

            
            #line 40 "..\..\Views\Shared\LibraryBrowser\_MyLibraryPanel.cshtml"
                                               Write(category.Id);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(" data-section=\"MyLibrary\"");

WriteLiteral(">\r\n                            <span");

WriteAttribute("class", Tuple.Create(" class=\"", 1159), Tuple.Create("\"", 1183)
            
            #line 41 "..\..\Views\Shared\LibraryBrowser\_MyLibraryPanel.cshtml"
                       , Tuple.Create(Tuple.Create("", 1167), Tuple.Create<System.Object, System.Int32>(Model.IconClass
, 1167), false)
);

WriteLiteral("></span>\r\n                            <div");

WriteLiteral(" class=\"text\"");

WriteLiteral(">");

            
            #line 42 "..\..\Views\Shared\LibraryBrowser\_MyLibraryPanel.cshtml"
                                        Write(category.Name);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                            <div");

WriteLiteral(" class=\"buttons\"");

WriteLiteral(" ");

            
            #line 43 "..\..\Views\Shared\LibraryBrowser\_MyLibraryPanel.cshtml"
                                         Write(Model.CategoryButtonDisplay);

            
            #line default
            #line hidden
WriteLiteral(">            \r\n                                <span");

WriteLiteral(" class=\"spriteSmallIcons imgAddItem selectQuestions\"");

WriteLiteral("></span>\r\n                            </div>\r\n                        </div>\r\n                        <ul");

WriteLiteral(" class=\"questions-list v-subFolderList v-folderList\"");

WriteLiteral("></ul>\r\n                    </li>\r\n");

            
            #line 50 "..\..\Views\Shared\LibraryBrowser\_MyLibraryPanel.cshtml"
                }
            }

            
            #line default
            #line hidden
WriteLiteral("        </ul>\r\n    </div>\r\n");

        }
    }
}
#pragma warning restore 1591
