/*
 * Renders the IncludeOpenEnds checkbox and, only for a task whose DtsType is DtsTypes.Txt, a radio
 * list for OpenEndDispositionValue and a text box for OpenEndLenght. A Txt task gets the checkbox,
 * radio list, text box and TxtIncludeOpenEnd enum details; any other type gets only the checkbox
 * and the enum details.
 */
#pragma warning disable 1591
namespace ASP
{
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
    using Evsano.API.Projects;

    #line 2 "..\..\Areas\Project\Views\Extraction\ExtractionEditors\Controls\_IncludeOpenEndsControl.cshtml"
    using A4Survey.Helpers;

    #line default
    #line hidden

    #line 3 "..\..\Areas\Project\Views\Extraction\ExtractionEditors\Controls\_IncludeOpenEndsControl.cshtml"
    
    using Evsano.API.Projects;

    public class _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeOpenEndsControl_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Project.Models.TaskModel>
    {
        public _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeOpenEndsControl_cshtml()
        {
        }
        protected ASP.global_asax ApplicationInstance
        {
            get
            {
                return ((ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
#line 15 "..\..\Areas\Project\Views\Extraction\ExtractionEditors\Controls\_IncludeOpenEndsControl.cshtml"
// GetHtmlAttributes gets the "v-includeOpenEnds" string along with the read-only flag.
Write(Html.SectionCheckBoxFor(x => x.ExtractTaskConfiguration.IncludeOpenEnds, Resources.Labels.IncludeOpenEnds, null, ViewHelpers.GetHtmlAttributes(Html, "v-includeOpenEnds", Model.ReadOnly)));

#line default
#line hidden

// WriteLiteral emits the line breaks as they are, without HTML encoding.
WriteLiteral("\r\n\r\n");

#line 17 "..\..\Areas\Project\Views\Extraction\ExtractionEditors\Controls\_IncludeOpenEndsControl.cshtml"
 // The test reads Model.DtsType, so the two extra controls are chosen for each request from the
 // model, not from the checkbox's current value.
 if (Model.DtsType == DtsTypes.Txt)
{

#line default
#line hidden

#line 20 "..\..\Areas\Project\Views\Extraction\ExtractionEditors\Controls\_IncludeOpenEndsControl.cshtml"
   // The label is string.Empty, and the section string "offset v-openEndDispositionValuesSection"
   // takes the place of the null that the plain checkboxes pass.
   Write(Html.SectionEnumRadioButtonListFor(x => x.ExtractTaskConfiguration.OpenEndDispositionValue, string.Empty, "offset v-openEndDispositionValuesSection"));

#line default
#line hidden

#line 23 "..\..\Areas\Project\Views\Extraction\ExtractionEditors\Controls\_IncludeOpenEndsControl.cshtml"
   // The text box gets a section string and its own "extraOffset v-openEndLenght" attribute string
   // along with the read-only flag. Its label comes from OpenEndFieldSize.
   Write(Html.SectionTextBoxFor(x => x.ExtractTaskConfiguration.OpenEndLenght, Resources.Labels.OpenEndFieldSize, "offset v-openEndLenghtSection", ViewHelpers.GetHtmlAttributes(Html, "extraOffset v-openEndLenght", Model.ReadOnly)));

#line default
#line hidden

#line 25 "..\..\Areas\Project\Views\Extraction\ExtractionEditors\Controls\_IncludeOpenEndsControl.cshtml"
          
}

#line default
#line hidden

WriteLiteral("\r\n");

#line 27 "..\..\Areas\Project\Views\Extraction\ExtractionEditors\Controls\_IncludeOpenEndsControl.cshtml"
// Sits after the Txt branch closes, so it runs for every DtsType.
Write(Html.RenderJavascriptEnumDetails<TxtIncludeOpenEnd>());

#line default
#line hidden

        }
    }
}
#pragma warning restore 1591
