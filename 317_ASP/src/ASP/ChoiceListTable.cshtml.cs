/*
 * Renders the choice-list editor as a dialog for a ChoiceListTableModel. Execute first picks the
 * dialog layout and registers a "styles" section (the Fancybox stylesheet bundle) and a "scripts"
 * section (the choiceListTable bundle and editorCommon.js). It then writes the body: a title, a
 * warning when the list is shared, an import button, an empty table container, and two hidden
 * inputs that carry the list id and the choice data. After these come a hidden "move to" panel,
 * Save and Cancel controls, and an inline script. That script defines two global objects of
 * localized labels for page scripts to read.
 */
#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using System;
    using System.Data.SqlTypes;
    using System.Dynamic;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Transactions;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Xml.XPath;
    using MelviVio.Web.Controls;
    using Evsano.Framework;
    using System.Web.Optimization;
    
    #line 6 "..\..\Areas\Survey\Views\Questionnaire\ChoiceListTable.cshtml"
    
    #line default
    #line hidden
    using Evsano.Model;
    
    #line 7 "..\..\Areas\Survey\Views\Questionnaire\ChoiceListTable.cshtml"
    using Evsano.Resources;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Areas\Survey\Views\Questionnaire\ChoiceListTable.cshtml"
    
    #line default
    #line hidden
    
    #line 2 "..\..\Areas\Survey\Views\Questionnaire\ChoiceListTable.cshtml"
    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\Survey\Views\Questionnaire\ChoiceListTable.cshtml"
    
    #line default
    #line hidden
    
    #line 1 "..\..\Areas\Survey\Views\Questionnaire\ChoiceListTable.cshtml"
    using A4Survey.Areas.Survey.Models;
    
    #line default
    #line hidden
    
    public class _Page_Areas_Survey_Views_Questionnaire_ChoiceListTable_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.ChoiceListTableModel>
    {
        public _Page_Areas_Survey_Views_Questionnaire_ChoiceListTable_cshtml()
        {
        }
        /// <summary>
        /// Casts the current request's application object to global_asax. The cast throws
        /// InvalidCastException if the running application is of another type.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Writes the page top to bottom into the response. The section lambdas are only registered
        /// here and run later, when the layout renders them. The body's literal HTML and model
        /// values are written in source order.
        /// </summary>
        public override void Execute()
        {
#line 3 "..\..\Areas\Survey\Views\Questionnaire\ChoiceListTable.cshtml"
  
    // Set before anything is written, so the body output is wrapped by the dialog layout. If that
    // layout does not render sections named "styles" and "scripts", the page fails at render time,
    // because both are defined below.
    Layout = "~/Areas/Survey/Views/Shared/_LayoutDialog.cshtml";

#line default
#line hidden
    WriteLiteral("\r\n\r\n");
    
#line 7 "..\..\Areas\Survey\Views\Questionnaire\ChoiceListTable.cshtml"
// Defines the "styles" section. Its content is emitted wherever the layout renders it, not at this
// point in the body.
DefineSection("styles", () => {
    WriteLiteral("\r\n");
    WriteLiteral("    ");
#line 8 "..\..\Areas\Survey\Views\Questionnaire\ChoiceListTable.cshtml"
Write(Styles.Render("~/Content/Style/Fancybox/css"));

#line default
#line hidden
    WriteLiteral("\r\n");
}
);

#line default
#line hidden
    WriteLiteral("\r\n");
    
#line 11 "..\..\Areas\Survey\Views\Questionnaire\ChoiceListTable.cshtml"
// Defines the "scripts" section. The bundle is written before editorCommon.js, so scripts load in
// that order.
DefineSection("scripts", () => {
    WriteLiteral("\r\n");
    WriteLiteral("    ");
#line 12 "..\..\Areas\Survey\Views\Questionnaire\ChoiceListTable.cshtml"
Write(Scripts.Render("~/bundles/choiceListTable"));

#line default
#line hidden
    WriteLiteral("\r\n");
    WriteLiteral("    ");
#line 13 "..\..\Areas\Survey\Views\Questionnaire\ChoiceListTable.cshtml"
Write(Scripts.Render("~/Scripts/Survey/editorCommon.js"));

#line default
#line hidden
    WriteLiteral("\r\n");
}
);

#line default
#line hidden
    WriteLiteral("\r\n<div");

    WriteLiteral(" class=\"modernEditor compact\"");

    WriteLiteral(">\r\n    <div");

    WriteLiteral(" class=\"header v-header fixed\"");

    WriteLiteral(">\r\n        <div");

    WriteLiteral(" class=\"title\"");

    WriteLiteral(">");

#line 16 "..\..\Areas\Survey\Views\Questionnaire\ChoiceListTable.cshtml"
                      Write(Resources.Labels.Choices);

#line default
#line hidden
    WriteLiteral("</div>\r\n    </div>\r\n\r\n    <div");

    WriteLiteral(" class=\"content\"");

    WriteLiteral(">\r\n");
    
#line 19 "..\..\Areas\Survey\Views\Questionnaire\ChoiceListTable.cshtml"
         // Shows the warning block only when the list is marked MultiVariable. When it is false,
         // no warning element is written and the content begins with the import row.
         if (Model.MultiVariable)
        {

#line default
#line hidden
    WriteLiteral("            <div");

    WriteLiteral(" class=\"warning-content\"");

    WriteLiteral(">");

#line 21 "..\..\Areas\Survey\Views\Questionnaire\ChoiceListTable.cshtml"
                                                // Html.Raw writes the resource text without HTML
                                                // encoding, so any markup in that text renders as
                                                // elements.
                                                Write(Html.Raw(Resources.InlineTexts.ChoiceListShared));

#line default
#line hidden
    WriteLiteral("</div>\r\n");
    
#line 23 "..\..\Areas\Survey\Views\Questionnaire\ChoiceListTable.cshtml"
        }

#line default
#line hidden
    WriteLiteral("\r\n        <div");

    WriteLiteral(" class=\"clearfix\"");

    WriteLiteral(">\r\n            <div");

    WriteLiteral(" style=\"float: right;\"");

    WriteLiteral(" class=\"h-importFile\"");

    WriteLiteral(" )\">\r\n                <div");

    WriteLiteral(" class=\"button button-import\"");

    WriteLiteral(">");

#line 26 "..\..\Areas\Survey\Views\Questionnaire\ChoiceListTable.cshtml"
                                                                         Write(Resources.Labels.Import);

#line default
#line hidden
    WriteLiteral("</div>\r\n            </div>\r\n            <div");

    WriteLiteral(" class=\"clear\"");

    WriteLiteral("></div>\r\n        </div>\r\n\r\n        <div");

    // Written empty. The choices themselves travel in the JSONChoices hidden input below, and the
    // v- class is the hook for filling this container.
    WriteLiteral(" class=\"choices-table v-choicesTable\"");

    WriteLiteral("></div>\r\n        <input");

    WriteLiteral(" type=\"hidden\"");

    WriteLiteral(" id=\"ChoiceListId\"");

    // Writes ChoiceListId as the input's value with HTML encoding, since the final false marks it
    // as not literal. A null id leaves the input without a value attribute.
    WriteAttribute("value", Tuple.Create(" value=\"", 1039), Tuple.Create("\"", 1066)
, Tuple.Create(Tuple.Create("", 1047), Tuple.Create<System.Object, System.Int32>(Model.ChoiceListId
, 1047), false)
);

    WriteLiteral(" />\r\n        <input");

    WriteLiteral(" type=\"hidden\"");

    WriteLiteral(" id=\"JSONChoices\"");

    // Writes the text form of Model.Choices, HTML-encoded, into the hidden input. For example, if
    // it holds {"Code":"1"}, the markup carries {&quot;Code&quot;:&quot;1&quot;}. Reading the
    // input's value in the browser then gives back the original text with plain quotes.
    WriteAttribute("value", Tuple.Create(" value=\"", 1117), Tuple.Create("\"", 1139)
, Tuple.Create(Tuple.Create("", 1125), Tuple.Create<System.Object, System.Int32>(Model.Choices
, 1125), false)
);

    WriteLiteral(" />\r\n    </div>\r\n\r\n    <div");

    // The move-to panel is written hidden and is not shown by anything in this view. The
    // moveToPanel id and v- classes let scripts find it.
    WriteLiteral(" id=\"moveToPanel\"");

    WriteLiteral(" class=\"basic-popup-message hidden\"");

    WriteLiteral(">\r\n        <div");

    WriteLiteral(" class=\"move-to-panel\"");

    WriteLiteral(">\r\n            <div");

    WriteLiteral(" class=\"ui-control-container clear clearfix v-moveLocationContainer\"");

    WriteLiteral(">\r\n                <span");

    WriteLiteral(" class=\"label requiredField\"");

    WriteLiteral(">");

#line 38 "..\..\Areas\Survey\Views\Questionnaire\ChoiceListTable.cshtml"
                                                    Write(Resources.Labels.Location);

#line default
#line hidden
    WriteLiteral("</span>\r\n\r\n                <input");

    WriteLiteral(" type=\"radio\"");

    WriteLiteral(" id=\"moveBeforeLocation\"");

    WriteLiteral(" name=\"moveLocation\"");

    WriteLiteral(" class=\"v-moveToLocation\"");

    // "Over" is the value of the Move before option, and "Below" further down is the value of Move
    // after. Both radios share the name moveLocation, so only one is selected.
    WriteLiteral(" value=\"Over\"");

    WriteLiteral(" />\r\n                <label");

    WriteLiteral(" for=\"moveBeforeLocation\"");

    WriteLiteral(">");

#line 41 "..\..\Areas\Survey\Views\Questionnaire\ChoiceListTable.cshtml"
                                                                                     Write(Resources.Labels.MoveBefore);

#line default
#line hidden
    WriteLiteral("</label>\r\n\r\n                <input");

    WriteLiteral(" type=\"radio\"");

    WriteLiteral(" id=\"moveAfterLocation\"");

    WriteLiteral(" name=\"moveLocation\"");

    WriteLiteral(" class=\"v-moveToLocation\"");

    WriteLiteral(" value=\"Below\"");

    // Move after is preselected, so a move with no explicit choice places the choice below its
    // target.
    WriteLiteral(" checked=\"checked\"");

    WriteLiteral(" />\r\n                <label");

    WriteLiteral(" for=\"moveAfterLocation\"");

    WriteLiteral(">");

#line 44 "..\..\Areas\Survey\Views\Questionnaire\ChoiceListTable.cshtml"
                                                                                         Write(Resources.Labels.MoveAfter);

#line default
#line hidden
    WriteLiteral("</label>\r\n                <div");

    WriteLiteral(" class=\"clear\"");

    WriteLiteral("></div>\r\n            </div>\r\n\r\n            <div");

    WriteLiteral(" class=\"ui-control-container clear clearfix v-moveToContainer\"");

    WriteLiteral(">\r\n                <span");

    WriteLiteral(" class=\"label requiredField\"");

    WriteLiteral(">");

#line 48 "..\..\Areas\Survey\Views\Questionnaire\ChoiceListTable.cshtml"
                                                    Write(Resources.Labels.Name);

#line default
#line hidden
    WriteLiteral("</span>\r\n                <input");

    WriteLiteral(" type=\"text\"");

    // Free-text field for the name of the target choice in a move.
    WriteLiteral(" class=\"v-moveToChoice\"");

    WriteLiteral(" />\r\n            </div>\r\n        </div>\r\n    </div>\r\n\r\n    <div");

    WriteLiteral(" class=\"footer fixed\"");

    WriteLiteral(">\r\n        <input");

    WriteLiteral(" type=\"submit\"");

    // Submit button whose caption is the localized Save label, written HTML-encoded through
    // WriteAttribute. Its h- and v- classes are what scripts can hook to run the save.
    WriteLiteral(" class=\"button primary h-submitButton v-confirmButton button-save\"");

    WriteAttribute("value", Tuple.Create(" value=\"", 2332), Tuple.Create("\"", 2362)
, Tuple.Create(Tuple.Create("", 2340), Tuple.Create<System.Object, System.Int32>(Resources.Labels.Save
, 2340), false)
);

    WriteLiteral(" />\r\n        <span");

    WriteLiteral(" class=\"link-button h-cancelButton button-cancel\"");

    // Cancel does not submit. It calls modalDialog.close(), which must exist as a global in the
    // page, or the click raises a script error.
    WriteLiteral(" onclick=\"modalDialog.close();\"");

    WriteLiteral(">");

#line 53 "..\..\Areas\Survey\Views\Questionnaire\ChoiceListTable.cshtml"
                                                                                                                                              Write(Resources.Labels.Cancel);

#line default
#line hidden
    WriteLiteral("</span>\r\n    </div>\r\n</div>\r\n\r\n<script");

    WriteLiteral(" type=\"text/javascript\"");

    // Declares resources with top-level var, so it is a global that any script in the page can
    // read. Each value is a resource text placed raw inside a double-quoted string.
    WriteLiteral(">\r\n    var resources = {\r\n        \"Id\": \"");

#line 57 "..\..\Areas\Survey\Views\Questionnaire\ChoiceListTable.cshtml"
          Write(Html.Raw(Resources.Labels.Id));

#line default
#line hidden
    WriteLiteral("\",\r\n        \"Code\": \"");

#line 58 "..\..\Areas\Survey\Views\Questionnaire\ChoiceListTable.cshtml"
            Write(Html.Raw(Resources.Labels.Code));

#line default
#line hidden
    WriteLiteral("\",\r\n        \"Text\": \"");

#line 59 "..\..\Areas\Survey\Views\Questionnaire\ChoiceListTable.cshtml"
            Write(Html.Raw(Resources.Labels.Text));

#line default
#line hidden
    WriteLiteral("\",\r\n        \"Default\": \"");

#line 60 "..\..\Areas\Survey\Views\Questionnaire\ChoiceListTable.cshtml"
                Write(Html.Raw(Resources.Labels.Default));

#line default
#line hidden
    WriteLiteral("\",\r\n        \"Exclusive\": \"");

#line 61 "..\..\Areas\Survey\Views\Questionnaire\ChoiceListTable.cshtml"
                  Write(Html.Raw(Resources.Labels.Exclusive));

#line default
#line hidden
    WriteLiteral("\",\r\n        \"Fixed\": \"");

#line 62 "..\..\Areas\Survey\Views\Questionnaire\ChoiceListTable.cshtml"
               Write(Html.Raw(Resources.Labels.Fixed));

#line default
#line hidden
    WriteLiteral("\",\r\n        \"Parent\": \"");

#line 63 "..\..\Areas\Survey\Views\Questionnaire\ChoiceListTable.cshtml"
                Write(Html.Raw(Resources.Labels.Parent));

#line default
#line hidden
    WriteLiteral("\",\r\n        \"Visible\": \"");

#line 64 "..\..\Areas\Survey\Views\Questionnaire\ChoiceListTable.cshtml"
                Write(Html.Raw(Resources.Labels.Visible));

#line default
#line hidden
    WriteLiteral("\",\r\n        \"AddChoice\": \"");

#line 65 "..\..\Areas\Survey\Views\Questionnaire\ChoiceListTable.cshtml"
                   Write(Html.Raw(Resources.Labels.AddChoice));

#line default
#line hidden
    WriteLiteral("\",\r\n        \"Edit\": \"");

#line 66 "..\..\Areas\Survey\Views\Questionnaire\ChoiceListTable.cshtml"
             Write(Html.Raw(Resources.Labels.Edit));

#line default
#line hidden
    WriteLiteral("\",\r\n        \"EditLogic\": \"");

#line 67 "..\..\Areas\Survey\Views\Questionnaire\ChoiceListTable.cshtml"
                  Write(Html.Raw(Resources.Labels.EditLogic));

#line default
#line hidden
    WriteLiteral("\",\r\n        \"MoreSettings\": \"");

#line 68 "..\..\Areas\Survey\Views\Questionnaire\ChoiceListTable.cshtml"
                      Write(Html.Raw(Resources.Labels.MoreSettings));

#line default
#line hidden
    WriteLiteral("\",\r\n        \"DeleteAll\": \"");

#line 69 "..\..\Areas\Survey\Views\Questionnaire\ChoiceListTable.cshtml"
                   Write(Html.Raw(Resources.Labels.DeleteAll));

#line default
#line hidden
    WriteLiteral("\",\r\n        \"Delete\": \"");

#line 70 "..\..\Areas\Survey\Views\Questionnaire\ChoiceListTable.cshtml"
               Write(Html.Raw(Resources.Labels.Delete));

#line default
#line hidden
    WriteLiteral("\",\r\n        \"MoveUp\": \"");

#line 71 "..\..\Areas\Survey\Views\Questionnaire\ChoiceListTable.cshtml"
               Write(Html.Raw(Resources.Labels.MoveUp));

#line default
#line hidden
    WriteLiteral("\",\r\n        \"MoveDown\": \"");

#line 72 "..\..\Areas\Survey\Views\Questionnaire\ChoiceListTable.cshtml"
                 Write(Html.Raw(Resources.Labels.MoveDown));

#line default
#line hidden
    WriteLiteral("\",\r\n        \"MoveTo\": \"");

#line 73 "..\..\Areas\Survey\Views\Questionnaire\ChoiceListTable.cshtml"
               Write(Html.Raw(Resources.Labels.MoveTo));

#line default
#line hidden
    WriteLiteral("\",\r\n        \"SelectVariable\": \"");

#line 74 "..\..\Areas\Survey\Views\Questionnaire\ChoiceListTable.cshtml"
                      // The SelectVariable key carries the VariableNameIsRequired error message,
                      // not a label of the same name.
                      Write(Html.Raw(Resources.ErrorMessages.VariableNameIsRequired));

#line default
#line hidden
    WriteLiteral("\",\r\n        \"Header\": \"");

#line 75 "..\..\Areas\Survey\Views\Questionnaire\ChoiceListTable.cshtml"
                Write(Html.Raw(Resources.Labels.Header));

#line default
#line hidden
    // Second global object, holding the title, message, button caption and checkbox text for a
    // delete-confirmation prompt.
    WriteLiteral("\",\r\n    };\r\n\r\n    var confirmDeleteQuestionResources = {\r\n        \"Title\": \"");

#line 78 "..\..\Areas\Survey\Views\Questionnaire\ChoiceListTable.cshtml"
             Write(Html.Raw(Resources.Titles.DeleteItems));

#line default
#line hidden
    WriteLiteral("\",\r\n        \"Message\": \"");

#line 79 "..\..\Areas\Survey\Views\Questionnaire\ChoiceListTable.cshtml"
               Write(Html.Raw(Resources.BlockTexts.DeleteItems));

#line default
#line hidden
    WriteLiteral("\",\r\n        \"ConfirmButton\": \"");

#line 80 "..\..\Areas\Survey\Views\Questionnaire\ChoiceListTable.cshtml"
                     // Reuses the Delete label, so the confirm button shows the same text as the
                     // Delete entry in resources.
                     Write(Html.Raw(Resources.Labels.Delete));

#line default
#line hidden
    WriteLiteral("\",\r\n        \"CheckBoxText\": \"");

#line 81 "..\..\Areas\Survey\Views\Questionnaire\ChoiceListTable.cshtml"
                    Write(Html.Raw(Resources.InlineTexts.DeleteItemsConfirmation));

#line default
#line hidden
    // Closes the object and the script element. This is the last output of Execute, so the script
    // ends the body that the layout wraps.
    WriteLiteral("\"\r\n    };\r\n</script>\r\n\r\n\r\n");
}
    }
}
#pragma warning restore 1591
