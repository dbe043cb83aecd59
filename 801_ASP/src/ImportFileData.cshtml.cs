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
    
    
    #line 1 "..\..\Areas\Project\Views\FilesManager\ImportFileData.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Areas\Project\Views\FilesManager\ImportFileData.cshtml"
    using System.Web.Mvc.Ajax;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\Project\Views\FilesManager\ImportFileData.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    using System.Web.Optimization;
    using System.Web.Routing;
    
    #line 4 "..\..\Areas\Project\Views\FilesManager\ImportFileData.cshtml"
    
    #line default
    #line hidden
    
    #line 5 "..\..\Areas\Project\Views\FilesManager\ImportFileData.cshtml"
    using A4Survey.Areas.Project.Models;
    
    #line default
    #line hidden
    using A4Survey;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Mvc", "4.0.0.0")]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Project/Views/FilesManager/ImportFileData.cshtml")]
    public class _Page_Areas_Project_Views_FilesManager_ImportFileData_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Models.ImportFileModel> {

#line hidden

        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            
            #line 3 "..\..\Areas\Project\Views\FilesManager\ImportFileData.cshtml"
  
    Layout = "~/Areas/Survey/Views/Shared/_LayoutDialog.cshtml";

#line default
#line hidden
WriteLiteral("\r\n\r\n");

            DefineSection("styles", () => {

WriteLiteral("\r\n");

WriteLiteral("    ");


#line 9 "..\..\Areas\Project\Views\FilesManager\ImportFileData.cshtml"
Write(Styles.Render("~/Content/Style/Fancybox/css"));

#line default
#line hidden

WriteLiteral("\r\n");

            });

WriteLiteral("\r\n");

            DefineSection("scripts", () => {

WriteLiteral("\r\n");

WriteLiteral("    ");


#line 13 "..\..\Areas\Project\Views\FilesManager\ImportFileData.cshtml"
Write(Scripts.Render("~/Scripts/project/filemanager/importfiledata.js"));

#line default
#line hidden

WriteLiteral("\r\n\r\n\r\n    <script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n        var confirmOverwriteFileResources = {\r\n            \"Title\":" +
" \"");


#line 18 "..\..\Areas\Project\Views\FilesManager\ImportFileData.cshtml"
                Write(Titles.OverwriteExistingFile);

#line default
#line hidden

WriteLiteral("\",\r\n            \"Message\": \"");


#line 19 "..\..\Areas\Project\Views\FilesManager\ImportFileData.cshtml"
                    Write(InlineTexts.ConfirmOverwriteFile);

#line default
#line hidden

WriteLiteral("\",\r\n            \"ConfirmButton\": \"");


#line 20 "..\..\Areas\Project\Views\FilesManager\ImportFileData.cshtml"
                         Write(Labels.Overwrite);

#line default
#line hidden

WriteLiteral("\",\r\n            \"CheckBoxText\": \"");


#line 21 "..\..\Areas\Project\Views\FilesManager\ImportFileData.cshtml"
                       Write(InlineTexts.OverwriteFileCheck);

#line default
#line hidden

WriteLiteral("\"\r\n        };\r\n    </script>\r\n");

            });

WriteLiteral("\r\n");

            
            #line 30 "..\..\Areas\Project\Views\FilesManager\ImportFileData.cshtml"
     using (Html.BeginForm("ImportFileData", "FilesManager", FormMethod.Post, new { id = "fileUploadContainer", enctype = "multipart/form-data" }))
    {

            
            #line default
            #line hidden
WriteLiteral("    <div");

WriteLiteral(" class=\"modernEditor compact import-strata\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"header v-header\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");

            
            #line 34 "..\..\Areas\Project\Views\FilesManager\ImportFileData.cshtml"
                           Write(Resources.Labels.Upload);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n");

WriteLiteral("            ");

            
            #line 35 "..\..\Areas\Project\Views\FilesManager\ImportFileData.cshtml"
           Write(A4Survey.Helpers.SectionHelpers.SectionHelp(Html));

            
            #line default
            #line hidden
WriteLiteral("\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"content\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #line 37 "..\..\Areas\Project\Views\FilesManager\ImportFileData.cshtml"
           Write(Html.HiddenFor(x => x.ProjectId));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 38 "..\..\Areas\Project\Views\FilesManager\ImportFileData.cshtml"
           Write(A4Survey.Helpers.SectionHelpers.SectionFileFor(Html, x => x.File, x => x.FileType, Resources.Labels.File));

            
            #line default
            #line hidden
WriteLiteral("\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"footer fixed\"");

WriteLiteral(">\r\n            <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"button primary v-confirmButton button-confirm\"");

WriteAttribute("value", Tuple.Create(" value=\"", 1358), Tuple.Create("\"", 1391)
, Tuple.Create(Tuple.Create("", 1366), Tuple.Create<System.Object, System.Int32>(
#line 40 "..\..\Areas\Project\Views\FilesManager\ImportFileData.cshtml"
                                                      Labels.Confirm

#line default
#line hidden
, 1366), false)
);

WriteLiteral(" />\r\n            <span");

WriteLiteral(" class=\"link-button button-cancel\"");

WriteLiteral(" onclick=\"return modalDialog.close()\"");

WriteLiteral(">");

            
            #line 41 "..\..\Areas\Project\Views\FilesManager\ImportFileData.cshtml"
                                                        Write(Labels.Cancel);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n        </div>\r\n    </div>\r\n");

            
            #line 44 "..\..\Areas\Project\Views\FilesManager\ImportFileData.cshtml"
    }

            
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591
