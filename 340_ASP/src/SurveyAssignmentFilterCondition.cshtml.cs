/*
 * Renders the editor markup for one survey-assignment filter condition row, writing HTML to the
 * page output strictly in the order the calls appear. A single branch on Model.IsPopupEditor picks
 * between a two-row wide layout and a compact single flex row. Both layouts emit the same five
 * form fields: LinkedCondition, SurveyCondition, NumberOfSurvey, SelectedSurveys and
 * PanelistSurveyStatus. In both, the current SurveyCondition decides which optional sections are
 * hidden with an inline display:none, and in the wide layout it also decides the width classes.
 * Hidden sections are still written, so all five fields are always present in the page.
 */
namespace ASP
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.IO;
	using System.Security.Principal;
	using System.Web;
	using System.Web.Mvc;
	using System.Web.Mvc.Ajax;
	using System.Web.Mvc.Html;
	using System.Web.Routing;
	using System.Web.Security;
	using System.Web.UI;
	using A4Survey;
	using A4Survey.Models;
	
	#line 1 "Areas\Panel\Views\Panelists\EditorTemplates\SurveyAssignmentFilterCondition.cshtml"
	
	#line default
	#line hidden
	using System.Web.WebPages;
    using System.Web.Helpers;
	using System.Net.Http;
	using System.Net.Http.Headers;
	using Evsano.API.Panel.Enums;
	using SurveyAssignmentFilterConditionTypes = Evsano.API.Panel.Enums.SurveyAssignmentFilterConditionTypes;
	using Evsano.Resources;
	using A4Survey.Areas.Panel.Models;
	
	#line 11 "Areas\Panel\Views\Panelists\EditorTemplates\SurveyAssignmentFilterCondition.cshtml"
	
	#line default
	#line hidden
	
	#line 13 "Areas\Panel\Views\Panelists\EditorTemplates\SurveyAssignmentFilterCondition.cshtml"
	using Evsano.API.Security;
	
	#line default
	#line hidden
	using Evsano.API.Panel;
	using System.Data.Entity;
	
	/// <summary>
	/// View page typed to SurveyAssignmentFilterCondition, so Model and the lambda expressions
	/// passed to the Html helpers all refer to that condition's properties.
	/// </summary>
	public class _Page_Areas_Panel_Views_Panelists_EditorTemplates_SurveyAssignmentFilterCondition_cshtml : System.Web.Mvc.WebViewPage<Evsano.API.Panel.PanelistFilterDefinition.SurveyAssignmentFilterCondition>
    {
        /// <summary>
        /// Empty constructor; all rendering work happens in Execute.
        /// </summary>
        public _Page_Areas_Panel_Views_Panelists_EditorTemplates_SurveyAssignmentFilterCondition_cshtml()
        {
        }
        /// <summary>
        /// Exposes the running application object as global_asax through a direct cast, which
        /// throws InvalidCastException if the context's application instance is of another type.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Writes the whole row: the two outer wrapper divs, then one layout branch, then the
        /// closing tags. WriteLiteral emits markup unencoded, while Write HTML-encodes plain values
        /// such as resource labels and RowId; helper results are already HTML strings and are not
        /// encoded a second time.
        /// </summary>
        public override void Execute()
        {
            
            #line 3 "Areas\Panel\Views\Panelists\EditorTemplates\SurveyAssignmentFilterCondition.cshtml"
   

            
            #line default
            #line hidden
// Opens the outer row and condition wrappers that both layouts share; they are closed together by
// the final WriteLiteral at the end of Execute.
WriteLiteral("<div");
WriteLiteral(" class=\"survey-assignment-row\"");
WriteLiteral(">\r\n    <div");
WriteLiteral(" class=\"survey-assignment-condition v-surveyAssignmentCondition\"");
WriteLiteral(">\r\n");

            
            #line 8 "Areas\Panel\Views\Panelists\EditorTemplates\SurveyAssignmentFilterCondition.cshtml"
        // The wide layout is the default; popup editors take the else branch, which uses fixed
        // widths and no width calculation.
        if (!Model.IsPopupEditor)
        {
            // Width class for each visible child of the upper row. Two children are normally
            // visible, Panelist and LinkedTo, so each gets width-48.
            string width = "width-48";
            // Completed and NotComplete are the same two conditions that make the NumberOfSurveys
            // box visible further down, so the upper row then holds three children. Each shrinks
            // to width-31: for example, 3 × 31 = 93 instead of 2 × 48 = 96.
            if (Model.SurveyCondition == SurveyAssignmentFilterConditionTypes.SurveyCondtionType.Completed ||
                Model.SurveyCondition == SurveyAssignmentFilterConditionTypes.SurveyCondtionType.NotComplete)
            {
                width = "width-31";
            }

            
            #line default
            #line hidden
WriteLiteral("            <div");
WriteLiteral(" class=\"customAssignmentDiv\"");
WriteLiteral(">\r\n                <div");
// Builds the class attribute from fixed pieces plus the computed width. Pieces flagged true are
// literal text and the one flagged false is a runtime value; the integer paired with each piece is
// a position, not rendered text.
WriteAttribute("class", Tuple.Create(" class=\"", 658), Tuple.Create("\"", 726)
, Tuple.Create(Tuple.Create("", 666), Tuple.Create("labelInTextboxBorder", 666), true)
, Tuple.Create(Tuple.Create(" ", 686), Tuple.Create("floatLeft", 687), true)
, Tuple.Create(Tuple.Create(" ", 696), Tuple.Create("upperRowChild", 697), true)
, Tuple.Create(Tuple.Create("  ", 710), Tuple.Create<System.Object, System.Int32>(width
            
            #line 18 "Areas\Panel\Views\Panelists\EditorTemplates\SurveyAssignmentFilterCondition.cshtml"
                             , 712), false)
, Tuple.Create(Tuple.Create(" ", 721), Tuple.Create("pr-5", 722), true)
);
WriteLiteral(">\r\n                    <label>");

            
            #line 19 "Areas\Panel\Views\Panelists\EditorTemplates\SurveyAssignmentFilterCondition.cshtml"
                      // Label text comes from the resource class, so it follows the current
                      // culture's resources and is HTML-encoded on output.
                      Write(Resources.Labels.Panelist);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n");

WriteLiteral("                    ");

            
            #line 21 "Areas\Panel\Views\Panelists\EditorTemplates\SurveyAssignmentFilterCondition.cshtml"
               // Dropdown bound to LinkedCondition, with options from the model's static list
               // builder. The explicit Name attribute is set to the bare property name.
               Write(Html.DropDownListFor(model => model.LinkedCondition, A4Survey.Areas.Panel.Models.SurveyAssignmentFilterModel.GetLinkedConditionsSelectListItems(), new { @class = "h-linkedCondition width-95", @Name = "LinkedCondition" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n                </div>\r\n                <div");
// Same class composition as the Panelist box; sharing the width variable keeps both boxes the same
// size.
WriteAttribute("class", Tuple.Create(" class=\"", 1060), Tuple.Create("\"", 1127)
, Tuple.Create(Tuple.Create("", 1068), Tuple.Create("labelInTextboxBorder", 1068), true)
, Tuple.Create(Tuple.Create(" ", 1088), Tuple.Create("floatLeft", 1089), true)
, Tuple.Create(Tuple.Create(" ", 1098), Tuple.Create("upperRowChild", 1099), true)
, Tuple.Create(Tuple.Create(" ", 1112), Tuple.Create<System.Object, System.Int32>(width
            
            #line 23 "Areas\Panel\Views\Panelists\EditorTemplates\SurveyAssignmentFilterCondition.cshtml"
                             , 1113), false)
, Tuple.Create(Tuple.Create(" ", 1122), Tuple.Create("pr-5", 1123), true)
);
WriteLiteral(">\r\n                    <label>");

            
            #line 24 "Areas\Panel\Views\Panelists\EditorTemplates\SurveyAssignmentFilterCondition.cshtml"
                      Write(Resources.Labels.LinkedTo);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n");

WriteLiteral("                    ");

            
            #line 26 "Areas\Panel\Views\Panelists\EditorTemplates\SurveyAssignmentFilterCondition.cshtml"
               // The SurveyCondition dropdown is the value that every visibility rule and width
               // choice in this view depends on. Changing its options or enum values changes which
               // sections render visibly.
               Write(Html.DropDownListFor(model => model.SurveyCondition, A4Survey.Areas.Panel.Models.SurveyAssignmentFilterModel.GetSurveyConditionsSelectListItems(), new { @class = "h-surveyCondition width-95", @Name = "SurveyCondition" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n                </div>\r\n                <div");
// The NumberOfSurveys box takes the shared width, which is only width-31 when this box is visible,
// plus the v-numberOfSurvey and number-of-survey marker classes.
WriteAttribute("class", Tuple.Create(" class=\"", 1461), Tuple.Create("\"", 1557)
, Tuple.Create(Tuple.Create("", 1469), Tuple.Create("labelInTextboxBorder", 1469), true)
, Tuple.Create(Tuple.Create(" ", 1489), Tuple.Create("floatLeft", 1490), true)
, Tuple.Create(Tuple.Create(" ", 1499), Tuple.Create("upperRowChild", 1500), true)
, Tuple.Create(Tuple.Create(" ", 1513), Tuple.Create<System.Object, System.Int32>(width
            
            #line 28 "Areas\Panel\Views\Panelists\EditorTemplates\SurveyAssignmentFilterCondition.cshtml"
                             , 1514), false)
, Tuple.Create(Tuple.Create(" ", 1523), Tuple.Create("v-numberOfSurvey", 1524), true)
, Tuple.Create(Tuple.Create(" ", 1540), Tuple.Create("number-of-survey", 1541), true)
);
// Hidden unless the condition is Completed or NotComplete. For example, with
// SelectedSurveysOneSurveyCompleted both comparisons are true, the inline style is display:none,
// and the box is still written.
WriteAttribute("style", Tuple.Create(" style=\"", 1558), Tuple.Create("\"", 1697)
            
            #line 28 "Areas\Panel\Views\Panelists\EditorTemplates\SurveyAssignmentFilterCondition.cshtml"
                                                                                                                                                , Tuple.Create(Tuple.Create("", 1566), Tuple.Create<System.Object, System.Int32>((Model.SurveyCondition != SurveyAssignmentFilterConditionTypes.SurveyCondtionType.Completed && Model.SurveyCondition != SurveyAssignmentFilterConditionTypes.SurveyCondtionType.NotComplete ? "display:none;" : "")
            
            #line default
            #line hidden
, 1566), false)
);
WriteLiteral(">\r\n                    <label>");

            
            #line 29 "Areas\Panel\Views\Panelists\EditorTemplates\SurveyAssignmentFilterCondition.cshtml"
                      Write(Resources.Labels.NumberOfSurveys);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n");

WriteLiteral("                    ");

            
            #line 31 "Areas\Panel\Views\Panelists\EditorTemplates\SurveyAssignmentFilterCondition.cshtml"
               // Text box for NumberOfSurvey carrying the v-numeric class. This view writes no
               // numeric range or validation itself.
               Write(Html.TextBoxFor(model => model.NumberOfSurvey, new { @class = "v-numeric width-95", @Name = "NumberOfSurvey" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n                </div>\r\n            </div>\r\n");

// Second row: the row index on the left and the delete icon on the right. The clear class places
// this row below the floated boxes above it.
WriteLiteral("            <div");
WriteLiteral(" class=\"survey-assignment-conditionIndex clear\"");
WriteLiteral(">\r\n                <span");
WriteLiteral(" class=\"floatLeft conditionIndex\"");
WriteLiteral(" data-section=\"Index\"");
WriteLiteral(">");

            
            #line 36 "Areas\Panel\Views\Panelists\EditorTemplates\SurveyAssignmentFilterCondition.cshtml"
                                                        // RowId is written HTML-encoded inside the span
                                                        // marked data-section Index.
                                                        Write(Model.RowId);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n                <span");
WriteLiteral(" class=\"fa fa-times deleteRow h-deleteRow floatRight\"");
// Tooltip for the delete icon; being a runtime piece, the RemoveItem label is encoded into the
// title attribute.
WriteAttribute("title", Tuple.Create(" title=\"", 2196), Tuple.Create("\"", 2232)
            
            #line 37 "Areas\Panel\Views\Panelists\EditorTemplates\SurveyAssignmentFilterCondition.cshtml"
                                                                                                                     , Tuple.Create(Tuple.Create("", 2204), Tuple.Create<System.Object, System.Int32>(Resources.Labels.RemoveItem
            
            #line default
            #line hidden
, 2204), false)
);
WriteLiteral("></span>\r\n            </div>\r\n");

WriteLiteral("            <div");
WriteLiteral(" class=\"customAssignmentDiv\"");
WriteLiteral(">\r\n                <div");
// Survey selection box is fixed at width-50. Its visibility rule is the opposite pairing to the
// NumberOfSurveys box.
WriteLiteral(" class=\"v-surveySelectionSection labelInTextboxBorder survey-selection floatLeft wid" +
"th-50\"");
// Shown only for SelectedSurveysAllSurveysCompleted or SelectedSurveysOneSurveyCompleted and
// hidden for every other condition, including Completed and NotComplete.
WriteAttribute("style", Tuple.Create(" style=\"", 2420), Tuple.Create("\"", 2568)
            
            #line 40 "Areas\Panel\Views\Panelists\EditorTemplates\SurveyAssignmentFilterCondition.cshtml"
                                                                                                                                                                                       , Tuple.Create(Tuple.Create("", 2428), Tuple.Create<System.Object, System.Int32>((Model.SurveyCondition != SurveyAssignmentFilterConditionTypes.SurveyCondtionType.SelectedSurveysAllSurveysCompleted && Model.SurveyCondition != SurveyAssignmentFilterConditionTypes.SurveyCondtionType.SelectedSurveysOneSurveyCompleted ? "display:none;" : "")
            
            #line default
            #line hidden
, 2428), false)
);
WriteLiteral(">\r\n                    <label>");

            
            #line 41 "Areas\Panel\Views\Panelists\EditorTemplates\SurveyAssignmentFilterCondition.cshtml"
                      Write(Resources.Labels.Surveys);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n");

WriteLiteral("                    ");

            
            #line 43 "Areas\Panel\Views\Panelists\EditorTemplates\SurveyAssignmentFilterCondition.cshtml"
               // The input's value is the empty string, and the existing selection travels
               // separately as JSON in a data-selectedsurvey attribute. MVC turns the underscore
               // in data_selectedsurvey into a hyphen.
               Write(Html.TextBox("SelectedSurveys", "", new { @class = "multiSurveysAutoComplete width-100", Name = "SelectedSurveys", @data_selectedsurvey = Model.SelectedSurveysJson }));

            
            #line default
            #line hidden
WriteLiteral("\r\n                </div>\r\n");

            
            #line 45 "Areas\Panel\Views\Panelists\EditorTemplates\SurveyAssignmentFilterCondition.cshtml"
                  
                    // Width classes for the Action box and its dropdown. The defaults are full
                    // width, which applies to any condition not listed in the switch.
                    string actionClass = "width-100";
                    string resultClass = "width-95";
                    switch (Model.SurveyCondition)
                    {
                        // For the two selected-survey conditions, the Action box shares the row
                        // with the width-50 survey selection box, so it narrows to width-49 (50 +
                        // 49 = 99).
                        case SurveyAssignmentFilterConditionTypes.SurveyCondtionType.SelectedSurveysAllSurveysCompleted:
                        case SurveyAssignmentFilterConditionTypes.SurveyCondtionType.SelectedSurveysOneSurveyCompleted:
                            actionClass = "width-49";
                            // The dropdown inside the narrowed box shrinks to width-92 to fit it.
                            resultClass = "width-92";
                            break;
                        // Completed and NotComplete set the same values as the defaults, so the
                        // survey selection box is hidden and Action takes the full line.
                        case SurveyAssignmentFilterConditionTypes.SurveyCondtionType.Completed:
                        case SurveyAssignmentFilterConditionTypes.SurveyCondtionType.NotComplete:
                            actionClass = "width-100";
                            resultClass = "width-95";
                            break;
                    }
                

            
            #line default
            #line hidden
WriteLiteral("\r\n                <div");
// Class attribute for the Action box, made from two literal classes plus actionClass as the only
// runtime piece.
WriteAttribute("class", Tuple.Create(" class=\"", 3653), Tuple.Create("\"", 3719)
, Tuple.Create(Tuple.Create("", 3661), Tuple.Create("labelInTextboxBorder", 3661), true)
, Tuple.Create(Tuple.Create(" ", 3681), Tuple.Create("floatLeft", 3682), true)
, Tuple.Create(Tuple.Create(" ", 3691), Tuple.Create<System.Object, System.Int32>(actionClass
            
            #line 60 "Areas\Panel\Views\Panelists\EditorTemplates\SurveyAssignmentFilterCondition.cshtml"
                             , 3692), false)
);
WriteLiteral(">\r\n                    <label>");

            
            #line 61 "Areas\Panel\Views\Panelists\EditorTemplates\SurveyAssignmentFilterCondition.cshtml"
                      Write(Resources.Labels.Action);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n");

WriteLiteral("                    ");

            
            #line 63 "Areas\Panel\Views\Panelists\EditorTemplates\SurveyAssignmentFilterCondition.cshtml"
               // resultClass is joined onto h-surveyStatus with a space, so it must stay a single
               // class name. This layout also fixes the dropdown height at 20px through an inline
               // style.
               Write(Html.DropDownListFor(model => model.PanelistSurveyStatus, A4Survey.Areas.Panel.Models.SurveyAssignmentFilterModel.GetPanelistSurveyStatusListItems(), new { @class = "h-surveyStatus " + resultClass, @Name = "PanelistSurveyStatus", @style = "height:20px;" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n                </div>\r\n            </div>\r\n");

            
            #line 66 "Areas\Panel\Views\Panelists\EditorTemplates\SurveyAssignmentFilterCondition.cshtml"
        }
        else
        {

            
            #line default
            #line hidden
// Popup layout: a single flex row holding the index, the three 30-percent boxes, the survey
// selection and the Action box, with the delete icon floated outside it. None of its widths depend
// on the condition.
WriteLiteral("            <div");
WriteLiteral(" class=\"width-100 display-inline\"");
WriteLiteral(">\r\n                <div");
WriteLiteral(" class=\"width-97 flex floatLeft\"");
WriteLiteral(">\r\n                    <div");
WriteLiteral(" class=\"survey-assignment-conditionIndex\"");
WriteLiteral(" style=\"width: 10px; padding: 5px;\"");
WriteLiteral(">\r\n                        <span");
WriteLiteral(" class=\"floatLeft conditionIndex\"");
WriteLiteral(" data-section=\"Index\"");
WriteLiteral(">");

            
            #line 71 "Areas\Panel\Views\Panelists\EditorTemplates\SurveyAssignmentFilterCondition.cshtml"
                                                            // Same index output as the wide layout, placed at
                                                            // the start of the row inside a narrow padded box.
                                                            Write(Model.RowId);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n                    </div>\r\n                    <div");
WriteLiteral(" class=\"labelInTextboxBorder width-30\"");
WriteLiteral(">\r\n                        <label>");

            
            #line 73 "Areas\Panel\Views\Panelists\EditorTemplates\SurveyAssignmentFilterCondition.cshtml"
                          Write(Resources.Labels.Panelist);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n");

WriteLiteral("                        ");

            
            #line 75 "Areas\Panel\Views\Panelists\EditorTemplates\SurveyAssignmentFilterCondition.cshtml"
                   // Same LinkedCondition binding and option source as the wide layout, only at
                   // width-90.
                   Write(Html.DropDownListFor(model => model.LinkedCondition, A4Survey.Areas.Panel.Models.SurveyAssignmentFilterModel.GetLinkedConditionsSelectListItems(), new { @class = "h-linkedCondition width-90", @Name = "LinkedCondition" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n                    </div>\r\n                    <div");
WriteLiteral(" class=\"labelInTextboxBorder width-30\"");
WriteLiteral(">\r\n                        <label>");

            
            #line 78 "Areas\Panel\Views\Panelists\EditorTemplates\SurveyAssignmentFilterCondition.cshtml"
                          Write(Resources.Labels.LinkedTo);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n");

WriteLiteral("                        ");

            
            #line 80 "Areas\Panel\Views\Panelists\EditorTemplates\SurveyAssignmentFilterCondition.cshtml"
                   // Same SurveyCondition dropdown as the wide layout; its value drives the two
                   // inline visibility rules below.
                   Write(Html.DropDownListFor(model => model.SurveyCondition, A4Survey.Areas.Panel.Models.SurveyAssignmentFilterModel.GetSurveyConditionsSelectListItems(), new { @class = "h-surveyCondition width-90", @Name = "SurveyCondition" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n                    </div>\r\n                    <div");
WriteLiteral(" class=\"labelInTextboxBorder v-numberOfSurvey number-of-survey width-30\"");
// Same Completed/NotComplete rule as the wide layout. A hidden box keeps its markup, so
// NumberOfSurvey is still part of the page.
WriteAttribute("style", Tuple.Create(" style=\"", 5348), Tuple.Create("\"", 5487)
            
            #line 82 "Areas\Panel\Views\Panelists\EditorTemplates\SurveyAssignmentFilterCondition.cshtml"
                                                                                                                                                        , Tuple.Create(Tuple.Create("", 5356), Tuple.Create<System.Object, System.Int32>((Model.SurveyCondition != SurveyAssignmentFilterConditionTypes.SurveyCondtionType.Completed && Model.SurveyCondition != SurveyAssignmentFilterConditionTypes.SurveyCondtionType.NotComplete ? "display:none;" : "")
            
            #line default
            #line hidden
, 5356), false)
);
WriteLiteral(">\r\n                        <label>");

            
            #line 83 "Areas\Panel\Views\Panelists\EditorTemplates\SurveyAssignmentFilterCondition.cshtml"
                          Write(Resources.Labels.NumberOfSurveys);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n");

WriteLiteral("                        ");

            
            #line 85 "Areas\Panel\Views\Panelists\EditorTemplates\SurveyAssignmentFilterCondition.cshtml"
                   // NumberOfSurvey input at width-90, with the same v-numeric marker and explicit
                   // Name as the wide layout.
                   Write(Html.TextBoxFor(model => model.NumberOfSurvey, new { @class = "v-numeric width-90", @Name = "NumberOfSurvey" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n                    </div>\r\n                    <div");
WriteLiteral(" class=\"v-surveySelectionSection labelInTextboxBorder survey-selection width-50\"");
// Same selected-survey visibility rule as the wide layout, applied to a non-floated width-50 box.
WriteAttribute("style", Tuple.Create(" style=\"", 5843), Tuple.Create("\"", 5991)
            
            #line 87 "Areas\Panel\Views\Panelists\EditorTemplates\SurveyAssignmentFilterCondition.cshtml"
                                                                                                                                                      , Tuple.Create(Tuple.Create("", 5851), Tuple.Create<System.Object, System.Int32>((Model.SurveyCondition != SurveyAssignmentFilterConditionTypes.SurveyCondtionType.SelectedSurveysAllSurveysCompleted && Model.SurveyCondition != SurveyAssignmentFilterConditionTypes.SurveyCondtionType.SelectedSurveysOneSurveyCompleted ? "display:none;" : "")
            
            #line default
            #line hidden
, 5851), false)
);
WriteLiteral(">\r\n                        <label>");

            
            #line 88 "Areas\Panel\Views\Panelists\EditorTemplates\SurveyAssignmentFilterCondition.cshtml"
                          Write(Resources.Labels.Surveys);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n");

WriteLiteral("                        ");

            
            #line 90 "Areas\Panel\Views\Panelists\EditorTemplates\SurveyAssignmentFilterCondition.cshtml"
                   // Identical to the wide layout's survey input, including the empty value and
                   // the JSON carried in data-selectedsurvey.
                   Write(Html.TextBox("SelectedSurveys", "", new { @class = "multiSurveysAutoComplete width-100", Name = "SelectedSurveys", @data_selectedsurvey = Model.SelectedSurveysJson }));

            
            #line default
            #line hidden
WriteLiteral("\r\n                    </div>\r\n                    <div");
// The Action box is always width-97 here, with no switch on the condition.
WriteLiteral(" class=\"labelInTextboxBorder width-97\"");
WriteLiteral(">\r\n                        <label>");

            
            #line 92 "Areas\Panel\Views\Panelists\EditorTemplates\SurveyAssignmentFilterCondition.cshtml"
                          Write(Resources.Labels.Action);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n");

WriteLiteral("                        ");

            
            #line 94 "Areas\Panel\Views\Panelists\EditorTemplates\SurveyAssignmentFilterCondition.cshtml"
                   // Unlike the wide layout, this dropdown has a fixed width-100 class and no
                   // inline height.
                   Write(Html.DropDownListFor(model => model.PanelistSurveyStatus, A4Survey.Areas.Panel.Models.SurveyAssignmentFilterModel.GetPanelistSurveyStatusListItems(), new { @class = "h-surveyStatus width-100", @Name = "PanelistSurveyStatus" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n                    </div>\r\n                </div>\r\n                <div");
// The delete icon sits in its own narrow right-floated column, outside the width-97 flex row.
WriteLiteral(" class=\"floatRight width-1\"");
WriteLiteral(" style=\"margin-top:5px;\"");
WriteLiteral(">\r\n                    <span");
WriteLiteral(" class=\"fa fa-times deleteRow h-deleteRow\"");
// Tooltip for the popup delete icon, using the same encoded RemoveItem label as the wide layout.
WriteAttribute("title", Tuple.Create(" title=\"", 6946), Tuple.Create("\"", 6982)
            
            #line 97 "Areas\Panel\Views\Panelists\EditorTemplates\SurveyAssignmentFilterCondition.cshtml"
                                                                                                        , Tuple.Create(Tuple.Create("", 6954), Tuple.Create<System.Object, System.Int32>(Resources.Labels.RemoveItem
            
            #line default
            #line hidden
, 6954), false)
);
WriteLiteral("></span>\r\n                </div>\r\n            </div>\r\n");

            
            #line 100 "Areas\Panel\Views\Panelists\EditorTemplates\SurveyAssignmentFilterCondition.cshtml"
        }
    

            
            #line default
            #line hidden
// Closes the condition and row wrappers opened at the start of Execute. Both branches rely on
// this, so neither branch may close them itself.
WriteLiteral("    </div>\r\n</div>");

        }
    }
}
#pragma warning restore 1591
