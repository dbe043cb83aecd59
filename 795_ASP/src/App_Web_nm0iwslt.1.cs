/*
 * Renders, for nine kinds of question model, a block of rows that each pair a resource label with
 * one setting value. Each class is a WebViewPage that PageVirtualPathAttribute binds to one
 * .cshtml path and that is typed to its own model. Each Execute walks its model in a fixed order.
 * For every row it passes a label and a value to QuestionnaireStructureHelper.RenderSetValueRow,
 * and it hands nested settings to shared partials under ControlsStructure. The views share no
 * state beyond the context and ViewData that MVC supplies. Each one reads Model directly, so each
 * needs a non-null model of its declared type.
 */
namespace ASP {
    using A4Survey.Areas.Survey.Controllers;
    using A4Survey.Areas.Survey.Controllers.FilterOptions;
    using A4Survey.Common;
    using A4Survey.Controllers;
    using A4Survey.Controllers.App_Code.Logic._QualityChecks;
    using A4Survey.Controllers.Dashboard;
    using A4Survey.Controllers.Missing;
    using A4Survey.Controllers.Parsers;
    using A4Survey.Controllers.StudyEditorServices;
    using A4Survey.Models;
    using A4Survey.Resources;
    using A4Survey.Services;
    using A4Survey.Services.Extractors;
    using Acuity.Common;
    using Acuity.Survey.Common;
    using Acuity.Survey.Me;
    using Acuity.Survey.Me.ClientScript;
    using Acuity.Survey.Me.SurveyEngine;
    using Acuity.Survey.Me.SurveyEngine.ExtendedClasses;
    using Acuity.Survey.Me.SurveyEngine.Managers;
    using Acuity.Survey.Me.SurveyEngine.Sections;
    using Acuity.Survey.Me.SurveyEngine.StudyTree;
    using Acuity.Survey.Resources;
    using Evsano.Resources;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using System.Web.WebPages.Instrumentation;
    using Telerik.Web.UI;
    
    #line 2 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_CardSortAdvanceEditor.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Async;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    
    /// <summary>
    /// Binds this class to the card-sort .cshtml path, so MVC resolves that view name to it.
    /// Because the page is typed to CardSortQuestionAdvanceModel, MVC raises an
    /// InvalidOperationException when a caller passes a model that cannot be assigned to that type,
    /// and rendering stops before Execute runs.
    /// </summary>
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Survey/Views/Questionnaire/AdvanceEditorsStructure/_CardSortAdvanceEditor.c" +
        "shtml")]
    public class _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__CardSortAdvanceEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.CardSortQuestionAdvanceModel> {
        /// <summary>
        /// Sets nothing. The view engine creates the page and then assigns its context, ViewData
        /// and Model before it calls Execute, so code in the constructor would run before any of
        /// those exist.
        /// </summary>
        public _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__CardSortAdvanceEditor_cshtml() {
        }
        /// <summary>
        /// Casts the running HttpApplication to the site's global_asax type. The cast throws
        /// InvalidCastException if the application object is of any other type.
        /// </summary>
        protected ASP.global_asax ApplicationInstance {
            get {
                return ((ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Writes ten setting rows and then two partials. The order of the calls below is the order
        /// the rows appear in the HTML, so moving a call moves its row.
        /// </summary>
        public override void Execute() {
            
            #line 9 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_CardSortAdvanceEditor.cshtml"
// Write HTML-encodes a plain string but emits an IHtmlString unchanged. Whether the markup from
// RenderSetValueRow reaches the page as markup or as escaped text therefore depends on the type
// the helper returns.
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.ShortText, Model.ShortText));

            
            #line default
            #line hidden
// WriteLiteral emits its text verbatim and without encoding. These line breaks and spaces change
// only the whitespace between rows, never the structure of the page.
WriteLiteral("\r\n        \r\n");

            
            #line 11 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_CardSortAdvanceEditor.cshtml"
// The label for each row comes from the Resources.Labels properties, so its text follows the
// resource lookup for the current request. The value is taken from the model unchanged.
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.CustomErrorMessage, Model.CustomErrorMessage));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 13 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_CardSortAdvanceEditor.cshtml"
// Width and Height here are the card dimensions. The two rows further down, labelled ChoiceWidth
// and ChoiceHeight, read separate model members.
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.Width, Model.Width));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 15 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_CardSortAdvanceEditor.cshtml"
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.Height, Model.Height));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 17 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_CardSortAdvanceEditor.cshtml"
// CardColor and ChoiceColor are written as two separate rows from two separate model members.
// Changing one has no effect on the other row.
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.CardColor, Model.CardColor));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 19 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_CardSortAdvanceEditor.cshtml"
// StackCards is passed to the helper as it stands on the model. Any formatting of a flag or number
// into text is left to RenderSetValueRow.
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.StackCards, Model.StackCards));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 21 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_CardSortAdvanceEditor.cshtml"
// ChoiceWidth, ChoiceHeight and ChoiceColor form a run of three consecutive rows. Inserting a new
// row between them splits the run in the output.
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.ChoiceWidth, Model.ChoiceWidth));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 23 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_CardSortAdvanceEditor.cshtml"
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.ChoiceHeight, Model.ChoiceHeight));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 25 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_CardSortAdvanceEditor.cshtml"
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.ChoiceColor, Model.ChoiceColor));

            
            #line default
            #line hidden
WriteLiteral("\r\n   \r\n");

            
            #line 27 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_CardSortAdvanceEditor.cshtml"
// DisplayOrder is the last plain row. Everything written after it comes from partial views rather
// than from the row helper.
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.DisplayOrder, Model.DisplayOrder));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 29 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_CardSortAdvanceEditor.cshtml"
// Html.Partial renders ControlsStructure/_EliminateIf with Model.EliminateIf as its model and
// returns an MvcHtmlString, which Write emits without encoding. If EliminateIf is null,
// Html.Partial hands the partial a copy of this view's ViewData, whose model is the card-sort
// model itself. The partial then sees a CardSortQuestionAdvanceModel instead.
Write(Html.Partial("ControlsStructure/_EliminateIf", Model.EliminateIf));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 31 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_CardSortAdvanceEditor.cshtml"
// The randomization partial receives Model.Randomization and the same copied ViewData. The same
// null fallback applies: a null Randomization leaves the partial holding this view's own model.
Write(Html.Partial("ControlsStructure/_RandomizationOptions", Model.Randomization));

            
            #line default
            #line hidden
// Writes the closing whitespace after the last partial.
WriteLiteral("\r\n\r\n");

        }
    }
}
namespace ASP {
    using A4Survey.Areas.Survey.Controllers;
    using A4Survey.Areas.Survey.Controllers.FilterOptions;
    using A4Survey.Common;
    using A4Survey.Controllers;
    using A4Survey.Controllers.App_Code.Logic._QualityChecks;
    using A4Survey.Controllers.Dashboard;
    using A4Survey.Controllers.Missing;
    using A4Survey.Controllers.Parsers;
    using A4Survey.Controllers.StudyEditorServices;
    using A4Survey.Models;
    using A4Survey.Resources;
    using A4Survey.Services;
    using A4Survey.Services.Extractors;
    using Acuity.Common;
    using Acuity.Survey.Common;
    using Acuity.Survey.Me;
    using Acuity.Survey.Me.ClientScript;
    using Acuity.Survey.Me.SurveyEngine;
    using Acuity.Survey.Me.SurveyEngine.ExtendedClasses;
    using Acuity.Survey.Me.SurveyEngine.Managers;
    using Acuity.Survey.Me.SurveyEngine.Sections;
    using Acuity.Survey.Me.SurveyEngine.StudyTree;
    using Acuity.Survey.Resources;
    using Evsano.Resources;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using System.Web.WebPages.Instrumentation;
    using Telerik.Web.UI;
    
    #line 2 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_SliderAdvanceEditor.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Async;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    
    /// <summary>
    /// Binds this class to the slider .cshtml path and types it to SliderQuestionAdvanceModel. A
    /// model of any other type is refused before Execute runs.
    /// </summary>
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Survey/Views/Questionnaire/AdvanceEditorsStructure/_SliderAdvanceEditor.cs" +
        "html")]
    public class _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__SliderAdvanceEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.SliderQuestionAdvanceModel> {
        public _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__SliderAdvanceEditor_cshtml() {
        }
        protected ASP.global_asax ApplicationInstance {
            get {
                return ((ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Writes nine rows and no partials. Unlike the card-sort view, it opens with a line break
        /// and writes nothing after its last row.
        /// </summary>
        public override void Execute() {
WriteLiteral("\r\n");

            
            #line 9 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_SliderAdvanceEditor.cshtml"
// ShortText and CustomErrorMessage open this view, as they open most views in this file.
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.ShortText, Model.ShortText));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 11 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_SliderAdvanceEditor.cshtml"
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.CustomErrorMessage, Model.CustomErrorMessage));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 13 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_SliderAdvanceEditor.cshtml"
// ShowCurrentValue goes straight from the model to the helper. Nothing in this view reads the
// value itself.
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.ShowCurrentValue, Model.ShowCurrentValue));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 15 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_SliderAdvanceEditor.cshtml"
// No branch surrounds the three no-answer rows. DisplayNoAnswer, NoAnswerLabel and NoAnswerValue
// therefore all appear whatever DisplayNoAnswer holds, unlike the conditional rows in the text
// view.
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.DisplayNoAnswer, Model.DisplayNoAnswer));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 17 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_SliderAdvanceEditor.cshtml"
// NoAnswerLabel is a model value passed as the row value. The row's own caption still comes from
// Resources.Labels.NoAnswerLabel.
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.NoAnswerLabel, Model.NoAnswerLabel));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 19 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_SliderAdvanceEditor.cshtml"
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.NoAnswerValue, Model.NoAnswerValue));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 21 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_SliderAdvanceEditor.cshtml"
// SelectValueLabel is written between the no-answer rows and the cursor rows. Moving this call
// moves its row within the page.
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.SelectValueLabel, Model.SelectValueLabel));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 23 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_SliderAdvanceEditor.cshtml"
// CursorPositionWhenNoValue and HideCursor close the view. HideCursor is the final output, with no
// trailing literal after it.
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.CursorPositionWhenNoValue, Model.CursorPositionWhenNoValue));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 25 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_SliderAdvanceEditor.cshtml"
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.HideCursor, Model.HideCursor));

            
            #line default
            #line hidden
        }
    }
}
namespace ASP {
    using A4Survey.Areas.Survey.Controllers;
    using A4Survey.Areas.Survey.Controllers.FilterOptions;
    using A4Survey.Common;
    using A4Survey.Controllers;
    using A4Survey.Controllers.App_Code.Logic._QualityChecks;
    using A4Survey.Controllers.Dashboard;
    using A4Survey.Controllers.Missing;
    using A4Survey.Controllers.Parsers;
    using A4Survey.Controllers.StudyEditorServices;
    using A4Survey.Models;
    using A4Survey.Resources;
    using A4Survey.Services;
    using A4Survey.Services.Extractors;
    using Acuity.Common;
    using Acuity.Survey.Common;
    using Acuity.Survey.Me;
    using Acuity.Survey.Me.ClientScript;
    using Acuity.Survey.Me.SurveyEngine;
    using Acuity.Survey.Me.SurveyEngine.ExtendedClasses;
    using Acuity.Survey.Me.SurveyEngine.Managers;
    using Acuity.Survey.Me.SurveyEngine.Sections;
    using Acuity.Survey.Me.SurveyEngine.StudyTree;
    using Acuity.Survey.Resources;
    using Evsano.Resources;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using System.Web.WebPages.Instrumentation;
    using Telerik.Web.UI;
    
    #line 2 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_CarrouselAdvanceEditor.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Async;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    
    /// <summary>
    /// Binds this class to the carrousel .cshtml path and types it to
    /// CarrouselQuestionAdvanceModel.
    /// </summary>
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Survey/Views/Questionnaire/AdvanceEditorsStructure/_CarrouselAdvanceEditor." +
        "cshtml")]
    public class _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__CarrouselAdvanceEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.CarrouselQuestionAdvanceModel> {
        public _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__CarrouselAdvanceEditor_cshtml() {
        }
        protected ASP.global_asax ApplicationInstance {
            get {
                return ((ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Writes two rows, then renders the same eliminate-if partial twice, once for choices and
        /// once for statements. The partial is given a different model each time.
        /// </summary>
        public override void Execute() {
            
            #line 11 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_CarrouselAdvanceEditor.cshtml"
// The ShortText row comes first, just as in the card-sort and slider views, so all three share the
// same opening rows.
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.ShortText, Model.ShortText));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 13 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_CarrouselAdvanceEditor.cshtml"
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.CustomErrorMessage, Model.CustomErrorMessage));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 17 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_CarrouselAdvanceEditor.cshtml"
// Passes ChoicesEliminateIf to the shared partial. If that value is null, Html.Partial falls back
// to this view's ViewData model. The partial would then receive the carrousel model rather than an
// eliminate-if value.
Write(Html.Partial("ControlsStructure/_EliminateIf", Model.ChoicesEliminateIf));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 19 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_CarrouselAdvanceEditor.cshtml"
// The second call renders the same partial with StatementEliminateIf. Both outputs go to the page
// in this order: choices first, then statements.
Write(Html.Partial("ControlsStructure/_EliminateIf", Model.StatementEliminateIf));

            
            #line default
            #line hidden
// Writes the trailing whitespace after the second partial.
WriteLiteral("\r\n\r\n");

        }
    }
}
namespace ASP {
    using A4Survey.Areas.Survey.Controllers;
    using A4Survey.Areas.Survey.Controllers.FilterOptions;
    using A4Survey.Common;
    using A4Survey.Controllers;
    using A4Survey.Controllers.App_Code.Logic._QualityChecks;
    using A4Survey.Controllers.Dashboard;
    using A4Survey.Controllers.Missing;
    using A4Survey.Controllers.Parsers;
    using A4Survey.Controllers.StudyEditorServices;
    using A4Survey.Models;
    using A4Survey.Resources;
    using A4Survey.Services;
    using A4Survey.Services.Extractors;
    using Acuity.Common;
    using Acuity.Survey.Common;
    using Acuity.Survey.Me;
    using Acuity.Survey.Me.ClientScript;
    using Acuity.Survey.Me.SurveyEngine;
    using Acuity.Survey.Me.SurveyEngine.ExtendedClasses;
    using Acuity.Survey.Me.SurveyEngine.Managers;
    using Acuity.Survey.Me.SurveyEngine.Sections;
    using Acuity.Survey.Me.SurveyEngine.StudyTree;
    using Acuity.Survey.Resources;
    using Evsano.Resources;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using System.Web.WebPages.Instrumentation;
    using Telerik.Web.UI;
    
    #line 2 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_AutoCompleteAdvanceEditor.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Async;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    
    /// <summary>
    /// Binds this class to the auto-complete .cshtml path and types it to
    /// AutoCompleteQuestionAdvanceModel.
    /// </summary>
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Survey/Views/Questionnaire/AdvanceEditorsStructure/_AutoCompleteAdvanceEdito" +
        "r.cshtml")]
    public class _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__AutoCompleteAdvanceEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.AutoCompleteQuestionAdvanceModel> {
        public _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__AutoCompleteAdvanceEditor_cshtml() {
        }
        protected ASP.global_asax ApplicationInstance {
            get {
                return ((ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Writes eight rows and then one eliminate-if partial, with nothing written after the
        /// partial.
        /// </summary>
        public override void Execute() {
            
            #line 9 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_AutoCompleteAdvanceEditor.cshtml"
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.ShortText, Model.ShortText));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 11 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_AutoCompleteAdvanceEditor.cshtml"
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.CustomErrorMessage, Model.CustomErrorMessage));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 13 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_AutoCompleteAdvanceEditor.cshtml"
// The label property is InvalidAnswerAsOpenEnd, while the model member is InvalidAsOpenEnd.
// Renaming either one does not rename the other, so both sides must be edited separately.
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.InvalidAnswerAsOpenEnd, Model.InvalidAsOpenEnd));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 15 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_AutoCompleteAdvanceEditor.cshtml"
// OpenEndAnswerCode follows directly after the invalid-as-open-end row. The two rows stay adjacent
// only as long as the calls stay adjacent.
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.OpenEndAnswerCode, Model.OpenEndAnswerCode));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 17 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_AutoCompleteAdvanceEditor.cshtml"
// ShowDropDown, MinSearchLength and MaxResults are passed through unchanged. No range or minimum
// is checked in this view.
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.ShowDropDown, Model.ShowDropDown));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 19 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_AutoCompleteAdvanceEditor.cshtml"
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.MinSearchLength, Model.MinSearchLength));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 21 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_AutoCompleteAdvanceEditor.cshtml"
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.MaxResults, Model.MaxResults));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 23 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_AutoCompleteAdvanceEditor.cshtml"
// Width is the last plain row before the partial.
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.Width, Model.Width));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 25 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_AutoCompleteAdvanceEditor.cshtml"
// Renders the eliminate-if partial with Model.EliminateIf. If that value is null, the partial
// receives this auto-complete model instead.
Write(Html.Partial("ControlsStructure/_EliminateIf", Model.EliminateIf));

            
            #line default
            #line hidden
        }
    }
}
namespace ASP {
    using A4Survey.Areas.Survey.Controllers;
    using A4Survey.Areas.Survey.Controllers.FilterOptions;
    using A4Survey.Common;
    using A4Survey.Controllers;
    using A4Survey.Controllers.App_Code.Logic._QualityChecks;
    using A4Survey.Controllers.Dashboard;
    using A4Survey.Controllers.Missing;
    using A4Survey.Controllers.Parsers;
    using A4Survey.Controllers.StudyEditorServices;
    using A4Survey.Models;
    using A4Survey.Resources;
    using A4Survey.Services;
    using A4Survey.Services.Extractors;
    using Acuity.Common;
    using Acuity.Survey.Common;
    using Acuity.Survey.Me;
    using Acuity.Survey.Me.ClientScript;
    using Acuity.Survey.Me.SurveyEngine;
    using Acuity.Survey.Me.SurveyEngine.ExtendedClasses;
    using Acuity.Survey.Me.SurveyEngine.Managers;
    using Acuity.Survey.Me.SurveyEngine.Sections;
    using Acuity.Survey.Me.SurveyEngine.StudyTree;
    using Acuity.Survey.Resources;
    using Evsano.Resources;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using System.Web.WebPages.Instrumentation;
    using Telerik.Web.UI;
    
    #line 2 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_StarRatingAdvanceEditor.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Async;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    
    /// <summary>
    /// Binds this class to the star-rating .cshtml path and types it to
    /// StarRatingQuestionAdvanceModel.
    /// </summary>
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Survey/Views/Questionnaire/AdvanceEditorsStructure/_StarRatingAdvanceEditor." +
        "cshtml")]
    public class _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__StarRatingAdvanceEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.StarRatingQuestionAdvanceModel> {
        public _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__StarRatingAdvanceEditor_cshtml() {
        }
        protected ASP.global_asax ApplicationInstance {
            get {
                return ((ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Writes ten rows and then the eliminate-if partial. Unlike most views here, it has no
        /// ShortText row and starts with the width.
        /// </summary>
        public override void Execute() {
            
            #line 9 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_StarRatingAdvanceEditor.cshtml"
// The Width label is paired with Model.WidthValue rather than a member named Width. Renaming Width
// on another model does not touch this row.
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.Width, Model.WidthValue));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 11 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_StarRatingAdvanceEditor.cshtml"
// The five image rows take their values from ImageUrl, SelectedImageUrl, HighlightedImageUrl,
// ClearRatingUrl and ClearRatingHoverImageUrl. Their captions come from differently named labels,
// so each pair must be matched by hand.
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.CustomImage, Model.ImageUrl));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 13 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_StarRatingAdvanceEditor.cshtml"
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.CustomSelectedImage, Model.SelectedImageUrl));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 15 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_StarRatingAdvanceEditor.cshtml"
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.CustomHighlightedImage, Model.HighlightedImageUrl));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 17 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_StarRatingAdvanceEditor.cshtml"
// ClearAnswerImage is paired with ClearRatingUrl, and the row after it pairs
// ClearAnswerHighlightedImage with ClearRatingHoverImageUrl. In both pairs the label and member
// names differ.
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.ClearAnswerImage, Model.ClearRatingUrl));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 19 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_StarRatingAdvanceEditor.cshtml"
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.ClearAnswerHighlightedImage, Model.ClearRatingHoverImageUrl));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 21 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_StarRatingAdvanceEditor.cshtml"
// CustomErrorMessage sits in the middle of this view, after the image rows, rather than near the
// top as in the other views.
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.CustomErrorMessage, Model.CustomErrorMessage));

            
            #line default
            #line hidden
WriteLiteral("\r\n    \r\n");

            
            #line 23 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_StarRatingAdvanceEditor.cshtml"
// The two axis rows, highlighting then selection, come straight from the model.
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.EnableAxisHighlighting, Model.EnableAxisHighlighting));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 25 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_StarRatingAdvanceEditor.cshtml"
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.EnableAxisSelection, Model.EnableAxisSelection));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 27 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_StarRatingAdvanceEditor.cshtml"
// RepeatHeaders is the only value in this file converted with ToString before the call. The helper
// therefore receives its text form rather than the value itself.
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.RepeatHeaders, Model.RepeatHeaders.ToString()));

            
            #line default
            #line hidden
WriteLiteral("\r\n        \r\n");

            
            #line 29 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_StarRatingAdvanceEditor.cshtml"
// Passes RowEliminateIf to the partial. A null value makes the partial receive the star-rating
// model instead.
Write(Html.Partial("ControlsStructure/_EliminateIf", Model.RowEliminateIf));

            
            #line default
            #line hidden
        }
    }
}
namespace ASP {
    using A4Survey.Areas.Survey.Controllers;
    using A4Survey.Areas.Survey.Controllers.FilterOptions;
    using A4Survey.Common;
    using A4Survey.Controllers;
    using A4Survey.Controllers.App_Code.Logic._QualityChecks;
    using A4Survey.Controllers.Dashboard;
    using A4Survey.Controllers.Missing;
    using A4Survey.Controllers.Parsers;
    using A4Survey.Controllers.StudyEditorServices;
    using A4Survey.Models;
    using A4Survey.Resources;
    using A4Survey.Services;
    using A4Survey.Services.Extractors;
    using Acuity.Common;
    using Acuity.Survey.Common;
    using Acuity.Survey.Me;
    using Acuity.Survey.Me.ClientScript;
    using Acuity.Survey.Me.SurveyEngine;
    using Acuity.Survey.Me.SurveyEngine.ExtendedClasses;
    using Acuity.Survey.Me.SurveyEngine.Managers;
    using Acuity.Survey.Me.SurveyEngine.Sections;
    using Acuity.Survey.Me.SurveyEngine.StudyTree;
    using Acuity.Survey.Resources;
    using Evsano.Resources;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using System.Web.WebPages.Instrumentation;
    using Telerik.Web.UI;
    
    #line 2 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_NumericAdvanceEditor.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Async;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    
    /// <summary>
    /// Binds this class to the numeric .cshtml path and types it to NumericQuestionAdvanceModel.
    /// </summary>
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Survey/Views/Questionnaire/AdvanceEditorsStructure/_NumericAdvanceEditor.ch" +
        "tml")]
    public class _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__NumericAdvanceEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.NumericQuestionAdvanceModel> {
        public _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__NumericAdvanceEditor_cshtml() {
        }
        protected ASP.global_asax ApplicationInstance {
            get {
                return ((ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Writes six rows and then the display-options partial, fed with a model object built in
        /// place.
        /// </summary>
        public override void Execute() {
WriteLiteral("\r\n");

            
            #line 9 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_NumericAdvanceEditor.cshtml"
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.ShortText, Model.ShortText));

            
            #line default
            #line hidden
WriteLiteral("\r\n    \r\n");

            
            #line 11 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_NumericAdvanceEditor.cshtml"
// AutoFormatting comes second, before CustomErrorMessage. The literal after it starts with spaces,
// which only changes whitespace in the output.
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.AutoFormatting, Model.AutoFormatting));

            
            #line default
            #line hidden
WriteLiteral("   \r\n\r\n");

            
            #line 13 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_NumericAdvanceEditor.cshtml"
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.CustomErrorMessage, Model.CustomErrorMessage));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 15 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_NumericAdvanceEditor.cshtml"
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.Width, Model.Width));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 17 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_NumericAdvanceEditor.cshtml"
// LeftLabel and RightLabel are model values passed as row values. Their captions come from the
// matching label resources.
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.LeftLabel, Model.LeftLabel));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 19 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_NumericAdvanceEditor.cshtml"
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.RightLabel, Model.RightLabel));

            
            #line default
            #line hidden
WriteLiteral("\r\n    \r\n");

            
            #line 21 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_NumericAdvanceEditor.cshtml"
// Builds a new ChoiceDisplayModel on every render from Model.UseS2 and Model.DisplayOrder,
// followed by the fixed arguments null, false and false. The object is never null, so the partial
// always receives a ChoiceDisplayModel and never falls back to the numeric model. The text view
// builds it with the same fixed arguments.
Write(Html.Partial("ControlsStructure/_DisplayOptions", new A4Survey.Areas.Survey.Models.ChoiceDisplayModel(Model.UseS2, Model.DisplayOrder, null, false, false)));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

        }
    }
}
namespace ASP {
    using A4Survey.Areas.Survey.Controllers;
    using A4Survey.Areas.Survey.Controllers.FilterOptions;
    using A4Survey.Common;
    using A4Survey.Controllers;
    using A4Survey.Controllers.App_Code.Logic._QualityChecks;
    using A4Survey.Controllers.Dashboard;
    using A4Survey.Controllers.Missing;
    using A4Survey.Controllers.Parsers;
    using A4Survey.Controllers.StudyEditorServices;
    using A4Survey.Models;
    using A4Survey.Resources;
    using A4Survey.Services;
    using A4Survey.Services.Extractors;
    using Acuity.Common;
    using Acuity.Survey.Common;
    using Acuity.Survey.Me;
    using Acuity.Survey.Me.ClientScript;
    using Acuity.Survey.Me.SurveyEngine;
    using Acuity.Survey.Me.SurveyEngine.ExtendedClasses;
    using Acuity.Survey.Me.SurveyEngine.Managers;
    using Acuity.Survey.Me.SurveyEngine.Sections;
    using Acuity.Survey.Me.SurveyEngine.StudyTree;
    using Acuity.Survey.Resources;
    using Evsano.Resources;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using System.Web.WebPages.Instrumentation;
    using Telerik.Web.UI;
    
    #line 2 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_CustomAdvanceEditor.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Async;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    
    /// <summary>
    /// Binds this class to the custom-question .cshtml path and types it to
    /// CustomQuestionAdvanceModel.
    /// </summary>
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Survey/Views/Questionnaire/AdvanceEditorsStructure/_CustomAdvanceEditor.csht" +
        "ml")]
    public class _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__CustomAdvanceEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.CustomQuestionAdvanceModel> {
        public _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__CustomAdvanceEditor_cshtml() {
        }
        protected ASP.global_asax ApplicationInstance {
            get {
                return ((ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Writes one line break and a single CustomErrorMessage row, with no partials.
        /// </summary>
        public override void Execute() {
WriteLiteral("\r\n");

            
            #line 9 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_CustomAdvanceEditor.cshtml"
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.CustomErrorMessage, Model.CustomErrorMessage));

            
            #line default
            #line hidden
        }
    }
}
namespace ASP {
    using A4Survey.Areas.Survey.Controllers;
    using A4Survey.Areas.Survey.Controllers.FilterOptions;
    using A4Survey.Common;
    using A4Survey.Controllers;
    using A4Survey.Controllers.App_Code.Logic._QualityChecks;
    using A4Survey.Controllers.Dashboard;
    using A4Survey.Controllers.Missing;
    using A4Survey.Controllers.Parsers;
    using A4Survey.Controllers.StudyEditorServices;
    using A4Survey.Models;
    using A4Survey.Resources;
    using A4Survey.Services;
    using A4Survey.Services.Extractors;
    using Acuity.Common;
    using Acuity.Survey.Common;
    using Acuity.Survey.Me;
    using Acuity.Survey.Me.ClientScript;
    using Acuity.Survey.Me.SurveyEngine;
    using Acuity.Survey.Me.SurveyEngine.ExtendedClasses;
    using Acuity.Survey.Me.SurveyEngine.Managers;
    using Acuity.Survey.Me.SurveyEngine.Sections;
    using Acuity.Survey.Me.SurveyEngine.StudyTree;
    using Acuity.Survey.Resources;
    using Evsano.Resources;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using System.Web.WebPages.Instrumentation;
    using Telerik.Web.UI;
    
    #line 2 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_RankingAdvanceEditor.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Async;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    
    /// <summary>
    /// Binds this class to the ranking .cshtml path. Its model type is RankingAdvanceEditor, which
    /// has no AdvanceModel suffix, so a search for the suffix will not find it.
    /// </summary>
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Survey/Views/Questionnaire/AdvanceEditorsStructure/_RankingAdvanceEditor.cs" +
        "html")]
    public class _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__RankingAdvanceEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.RankingAdvanceEditor> {
        public _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__RankingAdvanceEditor_cshtml() {
        }
        protected ASP.global_asax ApplicationInstance {
            get {
                return ((ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Writes four rows and then the eliminate-if partial.
        /// </summary>
        public override void Execute() {
            
            #line 9 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_RankingAdvanceEditor.cshtml"
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.ShortText, Model.ShortText));

            
            #line default
            #line hidden
WriteLiteral("\r\n    \r\n");

            
            #line 11 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_RankingAdvanceEditor.cshtml"
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.CustomErrorMessage, Model.CustomErrorMessage));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 13 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_RankingAdvanceEditor.cshtml"
// The Width and Height labels are filled from WidthValueNoUnit and HeightValueNoUnit. They show
// whatever those members hold, not a Width or Height member.
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.Width, Model.WidthValueNoUnit));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 15 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_RankingAdvanceEditor.cshtml"
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.Height, Model.HeightValueNoUnit));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 17 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_RankingAdvanceEditor.cshtml"
// Passes Model.EliminateIf to the partial. A null value hands the partial the ranking model
// instead.
Write(Html.Partial("ControlsStructure/_EliminateIf", Model.EliminateIf));

            
            #line default
            #line hidden
        }
    }
}
namespace ASP {
    using A4Survey.Areas.Survey.Controllers;
    using A4Survey.Areas.Survey.Controllers.FilterOptions;
    using A4Survey.Common;
    using A4Survey.Controllers;
    using A4Survey.Controllers.App_Code.Logic._QualityChecks;
    using A4Survey.Controllers.Dashboard;
    using A4Survey.Controllers.Missing;
    using A4Survey.Controllers.Parsers;
    using A4Survey.Controllers.StudyEditorServices;
    using A4Survey.Models;
    using A4Survey.Resources;
    using A4Survey.Services;
    using A4Survey.Services.Extractors;
    using Acuity.Common;
    using Acuity.Survey.Common;
    using Acuity.Survey.Me;
    using Acuity.Survey.Me.ClientScript;
    using Acuity.Survey.Me.SurveyEngine;
    using Acuity.Survey.Me.SurveyEngine.ExtendedClasses;
    using Acuity.Survey.Me.SurveyEngine.Managers;
    using Acuity.Survey.Me.SurveyEngine.Sections;
    using Acuity.Survey.Me.SurveyEngine.StudyTree;
    using Acuity.Survey.Resources;
    using Evsano.Resources;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using System.Web.WebPages.Instrumentation;
    using Telerik.Web.UI;
    
    #line 2 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_TextAdvanceEditor.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Async;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    
    /// <summary>
    /// Binds this class to the text-question .cshtml path and types it to TextQuestionAdvanceModel.
    /// </summary>
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Survey/Views/Questionnaire/AdvanceEditorsStructure/_TextAdvanceEditor.cshtm" +
        "l")]
    public class _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__TextAdvanceEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.TextQuestionAdvanceModel> {
        public _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__TextAdvanceEditor_cshtml() {
        }
        protected ASP.global_asax ApplicationInstance {
            get {
                return ((ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// The only view in this file whose rows depend on flags. IsFreeText, IsEmail, IsSystem and
        /// IsOpenEnd each switch groups of rows on or off, and nothing here checks that at most one
        /// of them is set. Example: with only IsFreeText true, the rows are ShortText,
        /// ValidationMask, MultiLine, CustomErrorMessage, Width, Height and CaseMode, followed by
        /// the display-options partial.
        /// </summary>
        public override void Execute() {
WriteLiteral("\r\n");

            
            #line 9 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_TextAdvanceEditor.cshtml"
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.ShortText, Model.ShortText));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 11 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_TextAdvanceEditor.cshtml"
      
        // ValidationMask and MultiLine appear only when IsFreeText is true. With IsFreeText false,
        // neither row is written, while the literal line break after the branch is still written.
        if (Model.IsFreeText)
        {
            
            #line default
            #line hidden
            
            #line 13 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_TextAdvanceEditor.cshtml"
       Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.ValidationMask, Model.ValidationMask));

            
            #line default
            #line hidden
            
            #line 13 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_TextAdvanceEditor.cshtml"
                                                                                                              
    
            
            #line default
            #line hidden
            
            #line 14 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_TextAdvanceEditor.cshtml"
       Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.MultiLine, Model.MultiLine));

            
            #line default
            #line hidden
            
            #line 14 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_TextAdvanceEditor.cshtml"
                                                                                                   
        }
    

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 16 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_TextAdvanceEditor.cshtml"
      
        // EnforceValidation appears when either IsEmail or IsSystem is true. Example: with only
        // IsSystem true, the output is ShortText, EnforceValidation, CustomErrorMessage and Width,
        // with no display-options partial.
        if (Model.IsEmail || Model.IsSystem)
        {
            
            #line default
            #line hidden
            
            #line 18 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_TextAdvanceEditor.cshtml"
       Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.EnforceValidation, Model.EnforceValidation));

            
            #line default
            #line hidden
            
            #line 18 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_TextAdvanceEditor.cshtml"
                                                                                                           
        }
    

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 22 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_TextAdvanceEditor.cshtml"
// CustomErrorMessage and Width sit outside every branch and are written for every model.
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.CustomErrorMessage, Model.CustomErrorMessage));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 24 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_TextAdvanceEditor.cshtml"
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.Width, Model.Width));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 26 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_TextAdvanceEditor.cshtml"
    
        // Height and CaseMode are written when IsFreeText or IsOpenEnd is true. Because this is
        // one combined condition, each row is written once even when both flags are true.
        if (Model.IsFreeText || Model.IsOpenEnd)
        {
            
            #line default
            #line hidden
            
            #line 28 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_TextAdvanceEditor.cshtml"
       Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.Height, Model.Height));

            
            #line default
            #line hidden
            
            #line 29 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_TextAdvanceEditor.cshtml"
       // The CaseMode label is paired with Model.LetterCase. The caption and the member are named
       // differently.
       Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.CaseMode, Model.LetterCase));

            
            #line default
            #line hidden
            
            #line 31 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_TextAdvanceEditor.cshtml"
        }
    

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 33 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_TextAdvanceEditor.cshtml"
      
        // MaxCodedAnswers and AnswerCode appear only when IsOpenEnd is true. Example: with only
        // IsOpenEnd true, the output is ShortText, CustomErrorMessage, Width, Height, CaseMode,
        // MaxCodedAnswers and AnswerCode, followed by the partial.
        if (Model.IsOpenEnd)
        {
            
            #line default
            #line hidden
            
            #line 35 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_TextAdvanceEditor.cshtml"
       Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.MaxCodedAnswers, Model.MaxCodedAnswers));

            
            #line default
            #line hidden
            
            #line 36 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_TextAdvanceEditor.cshtml"
       Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.AnswerCode, Model.AnswerCode));

            
            #line default
            #line hidden
            
            #line 38 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_TextAdvanceEditor.cshtml"
        }
    

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 40 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_TextAdvanceEditor.cshtml"
      
        // The display-options partial is skipped whenever IsSystem is true. When it is rendered,
        // it gets a new ChoiceDisplayModel built from UseS2 and DisplayOrder with the fixed
        // arguments null, false and false, so it never falls back to the text model.
        if (!Model.IsSystem)
        {
            
            #line default
            #line hidden
            
            #line 42 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_TextAdvanceEditor.cshtml"
       Write(Html.Partial("ControlsStructure/_DisplayOptions", new A4Survey.Areas.Survey.Models.ChoiceDisplayModel(Model.UseS2, Model.DisplayOrder, 
    null, false, false)));

            
            #line default
            #line hidden
            
            #line 44 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_TextAdvanceEditor.cshtml"
                                                       
        }
            
            #line default
            #line hidden
        }
    }
}
