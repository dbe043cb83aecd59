/*
 * Renders a modal dialog page for one respondent's responses, whose model is a ResponsesModel.
 * Execute first picks the dialog layout and registers the styles and scripts sections as
 * delegates. It then writes the body: a header naming the respondent, an empty table container, a
 * hidden editor panel, hidden inputs for the respondent id and DisplayRowColumn, and two footers.
 * It ends with an inline script defining the resources and confirmClearResponseResources objects
 * and the isReadonly flag, followed by the helper output for the VariableDataType enum.
 */
#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using System;
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;

    
    #line 1 "..\..\Areas\Survey\Views\Analyze\Responses.cshtml"
    using Evsano.API.Enums;
    
    #line default
    #line hidden
    using System.Data.Entity;

#line 2 "..\..\Areas\Survey\Views\Analyze\Responses.cshtml"
    
    #line default
    #line hidden
    using System;
    
    #line 3 "..\..\Areas\Survey\Views\Analyze\Responses.cshtml"
    
    #line default
    #line hidden
    
    #line 4 "..\..\Areas\Survey\Views\Analyze\Responses.cshtml"
    using System.Runtime.Remoting.Contexts;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Areas\Survey\Views\Analyze\Responses.cshtml"
    using System.Web.Configuration;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Areas\Survey\Views\Analyze\Responses.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Async;
    using System.Web.Mvc.Filters;
    
    #line 7 "..\..\Areas\Survey\Views\Analyze\Responses.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    using System.Web.Optimization;
    using System.Web.Routing;
    
    #line 8 "..\..\Areas\Survey\Views\Analyze\Responses.cshtml"
    using System.Web.Security;
    
    #line default
    #line hidden
    using System.Web.SessionState;
    
    #line 9 "..\..\Areas\Survey\Views\Analyze\Responses.cshtml"
    using System.Web.UI;
    
    #line default
    #line hidden
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    
    #line 10 "..\..\Areas\Survey\Views\Analyze\Responses.cshtml"
    
    #line default
    #line hidden
    
    #line 11 "..\..\Areas\Survey\Views\Analyze\Responses.cshtml"
    
    #line default
    #line hidden
    
    #line 12 "..\..\Areas\Survey\Views\Analyze\Responses.cshtml"
    using A4Survey;
    
    #line default
    #line hidden
    
    #line 13 "..\..\Areas\Survey\Views\Analyze\Responses.cshtml"
    using A4Survey.Helpers;
    
    #line default
    #line hidden
    
    #line 14 "..\..\Areas\Survey\Views\Analyze\Responses.cshtml"
    using A4Survey.Models;
    
    #line default
    #line hidden
    
    #line 15 "..\..\Areas\Survey\Views\Analyze\Responses.cshtml"
    using Resources;
    
    #line default
    #line hidden

    public class _Page_Areas_Survey_Views_Analyze_Responses_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Analyze.Models.ResponsesModel>
    {
        public _Page_Areas_Survey_Views_Analyze_Responses_cshtml()
        {
        }
        /// <summary>
        /// A direct cast is used, so reading this property throws InvalidCastException whenever the
        /// current application instance is not a global_asax.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
				return ((global_asax)(Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Runs once per render. The containers and hidden inputs are written before the inline
        /// script, so they already exist in the document when that script runs. The section bodies
        /// are not written here at all.
        /// </summary>
        public override void Execute()
        {
WriteLiteral("\r\n");


  
    // Setting Layout makes this output the body of the dialog layout. The layout, not this page,
    // decides where the styles and scripts sections appear.
    Layout = "~/Areas/Survey/Views/Shared/_LayoutDialog.cshtml";

WriteLiteral("\r\n\r\n");


// DefineSection only stores the lambda. Its WriteLiteral and Write calls run when the layout
// renders the section, so these link tags go wherever the layout places its styles section. A
// defined section that the layout never renders makes the framework throw at render time.
DefineSection("styles", () => {

WriteLiteral("\r\n");

WriteLiteral("    ");

      
#line 24 "..\..\Areas\Survey\Views\Analyze\Responses.cshtml"
Write(Styles.Render("~/Content/Style/Fancybox/css"));

      
#line default
#line hidden
WriteLiteral("\r\n");

WriteLiteral("    ");

      
#line 25 "..\..\Areas\Survey\Views\Analyze\Responses.cshtml"
Write(Styles.Render("~/Content/Style/Survey/Responses/css"));

      
#line default
#line hidden
WriteLiteral("\r\n");

});

WriteLiteral("\r\n");

// The responses bundle goes out through the layout's scripts section. Where it lands relative to
// the inline script at the end of the body depends on where the layout renders that section.
DefineSection("scripts", () => {

WriteLiteral("\r\n");


WriteLiteral("    ");

      
#line 28 "..\..\Areas\Survey\Views\Analyze\Responses.cshtml"
Write(Scripts.Render("~/bundles/survey/responses"));

      
#line default
#line hidden
WriteLiteral("\r\n");

});

WriteLiteral("\r\n<div");

WriteLiteral(" id=\"responseEditor\"");

WriteLiteral(" class=\"modernEditor compact v-responses\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"header\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");

      
#line 32 "..\..\Areas\Survey\Views\Analyze\Responses.cshtml"
                                // In markup, Write HTML-encodes both the localized title and the
                                // respondent id, unlike the Html.Raw calls in the script block
                                // below. The two are joined by a single space, so a respondent id
                                // of 42 is shown after the title text as its last word.
                                Write(Resources.InlineTexts.ResponsesForCase);

      
#line default
#line hidden
WriteLiteral(" ");

      
#line 32 "..\..\Areas\Survey\Views\Analyze\Responses.cshtml"
                                                                        Write(Model.RespondentId);

      
#line default
#line hidden
WriteLiteral("</div>\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"content\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"h-responsesTable\"");

WriteLiteral("></div>\r\n        <div");

// The editor panel and, further down, its footer start with display:none, so the dialog opens on
// the table area and the Close footer.
WriteLiteral(" class=\"v-responseEditor response-editor\"");

WriteLiteral(" style=\"display: none;\"");

WriteLiteral("></div>\r\n");

WriteLiteral("        ");

      
#line 35 "..\..\Areas\Survey\Views\Analyze\Responses.cshtml"
   // HiddenFor writes inputs named after the properties, here RespondentId and DisplayRowColumn.
   // Under MVC's usual rules, a value already in ModelState for that name takes precedence over
   // the model property.
   Write(Html.HiddenFor(x => x.RespondentId));

      
#line default
#line hidden
WriteLiteral("\r\n");

WriteLiteral("        ");

      
#line 36 "..\..\Areas\Survey\Views\Analyze\Responses.cshtml"
   Write(Html.HiddenFor(x => x.DisplayRowColumn));

      
#line default
#line hidden
WriteLiteral("\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"footer v-responsesFooter\"");

WriteLiteral(">\r\n        <span");

WriteLiteral(" class=\"link-button button-close\"");

// The onclick returns whatever modalDialog.close() returns. modalDialog must be defined globally
// by the time the button is clicked, or the click raises a ReferenceError.
WriteLiteral(" onclick=\"return modalDialog.close()\"");

WriteLiteral(">");

      
#line 38 "..\..\Areas\Survey\Views\Analyze\Responses.cshtml"
                                                                                                 Write(Resources.Labels.Close);

      
#line default
#line hidden
WriteLiteral("</span>\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"footer v-responseEditorFooter\"");

WriteLiteral(" style=\"display: none;\"");

WriteLiteral(">\r\n        <span");

WriteLiteral(" class=\"button h-saveEditResponse primary\"");

WriteLiteral(">");

      
#line 40 "..\..\Areas\Survey\Views\Analyze\Responses.cshtml"
                                                                                                         Write(Resources.Labels.Save);

      
#line default
#line hidden
WriteLiteral("</span>\r\n        <span");

WriteLiteral(" class=\"link-button h-cancelEditResponse\"");

WriteLiteral(">");

      
#line 41 "..\..\Areas\Survey\Views\Analyze\Responses.cshtml"
                                                                                                             Write(Resources.Labels.Cancel);

      
#line default
#line hidden
WriteLiteral("</span>\r\n    </div>\r\n</div>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

// As in the other script objects, each value is raw resource text placed between double quotes. A
// double quote, backslash or line break in a translation would break the script.
WriteLiteral(">\r\n    var resources = {\r\n        \"Position\": \"");

      
#line 46 "..\..\Areas\Survey\Views\Analyze\Responses.cshtml"
                 Write(Html.Raw(Resources.Labels.Position));

      
#line default
#line hidden
WriteLiteral("\",\r\n        \"Block\": \"");

      
#line 47 "..\..\Areas\Survey\Views\Analyze\Responses.cshtml"
              Write(Html.Raw(Resources.Labels.Block));

      
#line default
#line hidden
WriteLiteral("\",\r\n        \"Question\": \"");

      
#line 48 "..\..\Areas\Survey\Views\Analyze\Responses.cshtml"
                 Write(Html.Raw(Resources.Labels.Question));

      
#line default
#line hidden
WriteLiteral("\",\r\n        \"Row\": \"");

      
#line 49 "..\..\Areas\Survey\Views\Analyze\Responses.cshtml"
            Write(Html.Raw(Resources.Labels.Row));

      
#line default
#line hidden
WriteLiteral("\",\r\n        \"Variable\": \"");

      
#line 50 "..\..\Areas\Survey\Views\Analyze\Responses.cshtml"
                 Write(Html.Raw(Resources.Labels.Variable));

      
#line default
#line hidden
WriteLiteral("\",\r\n        \"Answer\": \"");

      
#line 51 "..\..\Areas\Survey\Views\Analyze\Responses.cshtml"
               Write(Html.Raw(Resources.Labels.Answer));

      
#line default
#line hidden
WriteLiteral("\",\r\n        \"OpenEnd\": \"");

      
#line 52 "..\..\Areas\Survey\Views\Analyze\Responses.cshtml"
                Write(Html.Raw(Resources.Labels.OpenEnd));

      
#line default
#line hidden
WriteLiteral("\",\r\n        \"Edit\": \"");

      
#line 53 "..\..\Areas\Survey\Views\Analyze\Responses.cshtml"
             Write(Html.Raw(Resources.Labels.Edit));

      
#line default
#line hidden
WriteLiteral("\",\r\n        \"Clear\": \"");

      
#line 54 "..\..\Areas\Survey\Views\Analyze\Responses.cshtml"
              Write(Html.Raw(Resources.Labels.Clear));

      
#line default
#line hidden
WriteLiteral("\",\r\n        \"ExportResponses\": \"");

      
#line 55 "..\..\Areas\Survey\Views\Analyze\Responses.cshtml"
                       Write(Html.Raw(Resources.Labels.ExportResponses));

      
#line default
#line hidden
WriteLiteral("\",\r\n        \"EmailInvalid\": \"");

      
#line 56 "..\..\Areas\Survey\Views\Analyze\Responses.cshtml"
                    Write(Html.Raw(Resources.ErrorMessages.EmailInvalid));

      
#line default
#line hidden
// Title and message for the clear-response confirmation are kept in their own object, apart from
// the general resources.
WriteLiteral("\"\r\n    };\r\n\r\n    var confirmClearResponseResources = {\r\n        \"Title\": \"");

      
#line 60 "..\..\Areas\Survey\Views\Analyze\Responses.cshtml"
              Write(Html.Raw(Resources.Titles.ClearResponse));

      
#line default
#line hidden
WriteLiteral("\",\r\n        \"Message\": \"");

      
#line 61 "..\..\Areas\Survey\Views\Analyze\Responses.cshtml"
                Write(Html.Raw(Resources.InlineTexts.ClearResponseConfirmation));

      
#line default
#line hidden
WriteLiteral("\"\r\n    };\r\n\r\n    var isReadonly = ");

      
#line 64 "..\..\Areas\Survey\Views\Analyze\Responses.cshtml"
              // Written without quotes, so the output must be a valid JavaScript literal. For a
              // boolean, ToString gives True or False, and ToLower turns that into true or false.
              Write(Model.IsReadonly.ToString().ToLower());

      
#line default
#line hidden
WriteLiteral(";\r\n</script>\r\n\r\n");

      
#line 67 "..\..\Areas\Survey\Views\Analyze\Responses.cshtml"
// The helper gets VariableDataType as its type argument and false as its only argument. Its result
// is written last in the body, after the inline script block has closed.
Write(Html.RenderJavascriptEnum<VariableDataType>(false));

      
#line default
#line hidden
        }
    }
}
#pragma warning restore 1591
