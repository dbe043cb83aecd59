/*
 * Renders the file section of the import form: a title label taken from Labels.File, an empty div
 * with id fileUploadContainer, and an empty list with id h-filesList. Nothing is read from the
 * model, so the output is the same for every ImportSampleModel. The container and the list are
 * written with no contents.
 */
#pragma warning disable 1591

namespace ASP
{
    using System.IO;
    using System.Linq.Expressions;
    using System.Security.Principal;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Async;
    using System.Web.Mvc.Html;
    using System.Web.Mvc.Routing;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using A4Survey;
    using A4Survey.Areas.Survey.Distribute;
    using A4Survey.Helpers;
    using A4Survey.Areas.Survey.Distribute.Models;
    using Evsano.API;
    using Evsano.API.Survey;
    using Evsano.API.Enums;

    #line 1 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_FileUploadControl.cshtml"
    using A4Survey.Helpers;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_FileUploadControl.cshtml"
    using Resources;
    
    #line default
    #line hidden
    
    #line 7 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_FileUploadControl.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_FileUploadControl.cshtml"
    using System.Web.Security;
    
    #line default
    #line hidden
    
    /// <summary>
    /// Typed to ImportSampleModel, though Execute never reads Model.
    /// </summary>
    public class _Page_Areas_Survey_Views_Distribute_ImportSampleEditors_Controls__FileUploadControl_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Distribute.Models.ImportSampleModel>
    {
        public _Page_Areas_Survey_Views_Distribute_ImportSampleEditors_Controls__FileUploadControl_cshtml()
        {
        }
        public override void Execute()
        {
// The title's label element is opened here; its text is written next, and the following literal
// closes it.
WriteLiteral("<div class=\"file-upload-section section v-fileUploadSection\">\r\n    <div class=" +
"\"title\"><label>");

            
            #line 9 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_FileUploadControl.cshtml"
                Write(Labels.File);

            
            #line default
            #line hidden
// The ids fileUploadContainer and h-filesList are fixed strings, so each rendering produces the
// same two empty elements with the same ids.
WriteLiteral("</label></div>\r\n    <div id=\"fileUploadContainer\" class=\"field\">\r\n    </div>\r\n    <" +
"ul id=\"h-filesList\"></ul>\r\n</div>");
        }
    }
}
#pragma warning restore 1591
