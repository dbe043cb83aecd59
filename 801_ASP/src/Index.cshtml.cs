namespace ASP {
    using A4Survey.Helpers;
    using A4Survey.Models;
    using Resources;
    using System;
    using System.IO;
    using System.Web;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    
    
    #line 1 "..\..\Areas\Project\Views\FilesManager\Index.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Areas\Project\Views\FilesManager\Index.cshtml"
    using System.Web.Mvc.Ajax;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\Project\Views\FilesManager\Index.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    using System.Web.Optimization;
    using System.Web.Routing;
    
    #line 4 "..\..\Areas\Project\Views\FilesManager\Index.cshtml"
    
    #line default
    #line hidden
    
    #line 5 "..\..\Areas\Project\Views\FilesManager\Index.cshtml"
    using A4Survey.Areas.Project.Models;
    
    #line default
    #line hidden
    using A4Survey;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Mvc", "4.0.0.0")]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Project/Views/FilesManager/Index.cshtml")]
    public class _Page_Areas_Project_Views_FilesManager_Index_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Project.Models.FileManagerModel> {

#line hidden

        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            DefineSection("scripts", () => {

WriteLiteral("\r\n");

WriteLiteral("    ");


#line 6 "..\..\Areas\Project\Views\FilesManager\Index.cshtml"
Write(Scripts.Render("~/bundles/project/filesManager"));

#line default
#line hidden

WriteLiteral("\r\n\r\n    <script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n        var resources = {\r\n            \"Id\": \"");


#line 10 "..\..\Areas\Project\Views\FilesManager\Index.cshtml"
                 Write(Html.Raw(Labels.Id));

#line default
#line hidden

WriteLiteral("\",\r\n            \"Name\": \"");


#line 11 "..\..\Areas\Project\Views\FilesManager\Index.cshtml"
                 Write(Html.Raw(Labels.Name));

#line default
#line hidden

WriteLiteral("\",\r\n            \"Download\": \"");


#line 12 "..\..\Areas\Project\Views\FilesManager\Index.cshtml"
                     Write(Html.Raw(Labels.Download));

#line default
#line hidden

WriteLiteral("\",\r\n            \"DownloadFile\": \"");


#line 13 "..\..\Areas\Project\Views\FilesManager\Index.cshtml"
                         Write(Html.Raw(Labels.DownloadFile));

#line default
#line hidden

WriteLiteral("\",\r\n            \"LastModified\": \"");


#line 14 "..\..\Areas\Project\Views\FilesManager\Index.cshtml"
                       Write(Html.Raw(Labels.LastModifiedOn));

#line default
#line hidden

WriteLiteral("\",\r\n            \"Type\": \"");


#line 15 "..\..\Areas\Project\Views\FilesManager\Index.cshtml"
                  Write(Html.Raw(Labels.Type));

#line default
#line hidden

WriteLiteral("\",\r\n            \"FileSize\": \"");


#line 16 "..\..\Areas\Project\Views\FilesManager\Index.cshtml"
                     Write(Html.Raw(Labels.FileSize));

#line default
#line hidden

WriteLiteral("\",\r\n            \"Delete\": \"");


#line 17 "..\..\Areas\Project\Views\FilesManager\Index.cshtml"
                    Write(Html.Raw(Labels.Delete));

#line default
#line hidden

WriteLiteral("\",\r\n            \"Exported\": \"");


#line 18 "..\..\Areas\Project\Views\FilesManager\Index.cshtml"
                     Write(Html.Raw(Labels.Export));

#line default
#line hidden

WriteLiteral("\",\r\n            \"Imported\": \"");


#line 19 "..\..\Areas\Project\Views\FilesManager\Index.cshtml"
                     Write(Html.Raw(Labels.Import));

#line default
#line hidden

WriteLiteral("\",\r\n            \"SearchFiles\": \"");


#line 20 "..\..\Areas\Project\Views\FilesManager\Index.cshtml"
                     Write(Html.Raw(Labels.SearchFiles));

#line default
#line hidden

WriteLiteral("\"\r\n        };\r\n\r\n        var confirmDeleteFilesResources = {\r\n            \"Sing" +
"ularName\": \"");


#line 25 "..\..\Areas\Project\Views\FilesManager\Index.cshtml"
                     Write(Html.Raw(Labels.File));

#line default
#line hidden

WriteLiteral("\"\r\n        };\r\n\r\n        var confirmImportFilesResources = {\r\n            \"Tit" +
"le\": \"");


#line 29 "..\..\Areas\Project\Views\FilesManager\Index.cshtml"
                Write(Titles.Import);

#line default
#line hidden

WriteLiteral("\",\r\n            \"Message\": \"");


#line 30 "..\..\Areas\Project\Views\FilesManager\Index.cshtml"
                    Write(BlockTexts.ImportFile);

#line default
#line hidden

WriteLiteral("\",\r\n            \"ConfirmButton\": \"");


#line 31 "..\..\Areas\Project\Views\FilesManager\Index.cshtml"
                         Write(Labels.Import);

#line default
#line hidden

WriteLiteral("\",\r\n            \"CheckBoxText\": \"");


#line 32 "..\..\Areas\Project\Views\FilesManager\Index.cshtml"
                       Write(InlineTexts.ImportFileConfirmation);

#line default
#line hidden

WriteLiteral("\"\r\n        };\r\n    </script>\r\n");

            });

WriteLiteral("\r\n<div");

WriteLiteral(" class=\"v-fileManager\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" id=\"main-header\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");


#line 38 "..\..\Areas\Project\Views\FilesManager\Index.cshtml"
   Write(Html.Partial("_MainHeader"));

#line default
#line hidden

WriteLiteral("\r\n        <div");

WriteLiteral(" class=\"toolbar h-toolBarAction hidden\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");


#line 40 "..\..\Areas\Project\Views\FilesManager\Index.cshtml"
       Write(Html.RenderButtonDropDown(new[] { new ButtonDropDownOptionModel(Labels.UploadFile, new { @class = "v-exportChangeLogs h-importFile" })}));

#line default
#line hidden

WriteLiteral("\r\n        </div>\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"main-content\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"v-tableContainer\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"h-filesTable\"");

WriteLiteral("></div>\r\n        </div>\r\n    </div>\r\n</div>\r\n");

        }
    }
}
namespace __ASP {
    /// <summary>
    ///FastObjectFactory_app_web_dl2rpfle class.
    ///</summary>
    /// <remarks>
    /// This class contains methods that are faster than reflection for
    /// creating objects and setting properties.
    /// </remarks>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Mvc", "4.0.0.0")]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class FastObjectFactory_app_web_dl2rpfle {
        
        private FastObjectFactory_app_web_dl2rpfle() {
        }
        
        private static object Create_ASP__Page_Areas_Project_Views_FilesManager_Index_cshtml() {
            
            #line 3 "..\..\Areas\Project\Views\FilesManager\Index.cshtml"
            return new ASP._Page_Areas_Project_Views_FilesManager_Index_cshtml();
            
            #line default
            #line hidden
        }
        
        private static object Create_ASP__Page_Areas_Project_Views_FilesManager_ImportFileData_cshtml() {
            
            #line 3 "..\..\Areas\Project\Views\FilesManager\ImportFileData.cshtml"
            return new ASP._Page_Areas_Project_Views_FilesManager_ImportFileData_cshtml();
            
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591
