/*
 * Renders the admin form fragment that edits a license's limits, one section per counter, from a
 * LicenseLimitsEditorModel. Execute writes the markup top to bottom in a fixed order. For each of
 * eleven limits it emits a localized title, a text box bound by name to that limit's MaxValue, a
 * hidden field carrying the limit's Type, and an Unlimited check box with a label tied to it by
 * id. Every section has the same shape, so the posted form holds name pairs such as
 * QuestionsPerSurvey.MaxValue and QuestionsPerSurvey.Unlimited that MVC model binding can map back
 * onto the model's nested properties. The only shared state is Model, which must be set, with each
 * of its eleven limit properties, before Execute runs.
 */
namespace ASP
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.IO;
    using global::System.Text;
    using global::System.Web;
    using global::System.Web.Helpers;
    using global::System.Web.Security;
    using global::System.Web.Routing;
    using global::System.Web.Mvc;
    using global::System.Web.Mvc.Ajax;
    using global::System.Web.Mvc.Html;
    using global::System.Web.Optimization;
    using global::System.Web.WebPages;
    
    #line 1 "..\..\Areas\Admin\Views\Licensing\_LicenseLimitEditor.cshtml"
    using A4Survey.Areas.Admin.Models;
    
    #line default
    #line hidden
    using global::Evsano.API.Enums.Client;
    
    
    #line 2 "..\..\Areas\Admin\Views\Licensing\_LicenseLimitEditor.cshtml"
    using global::Evsano.Resources;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\Admin\Views\Licensing\_LicenseLimitEditor.cshtml"
    using global::Resources;
    
    #line default
    #line hidden
    
    /// <summary>
    /// Strongly typed view page whose Model is a LicenseLimitsEditorModel, and the Html helper
    /// resolves lambda expressions against that type. Renaming a limit property therefore breaks
    /// the HiddenFor and CheckBoxFor calls at compile time, but not the string names passed to
    /// TextBox or the hard-coded label targets.
    /// </summary>
    public class _Page_Areas_Admin_Views_Licensing__LicenseLimitEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Admin.Models.LicenseLimitsEditorModel>
    {
        /// <summary>
        /// Holds no state. Everything the page renders comes from Model, the resources and the
        /// request context that the MVC view pipeline sets before calling Execute.
        /// </summary>
        public _Page_Areas_Admin_Views_Licensing__LicenseLimitEditor_cshtml()
        {
        }
        /// <summary>
        /// Typed access to the running HttpApplication object; Execute never reads it.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                // The cast throws InvalidCastException if the current request's application object
                // is not a global_asax instance.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Writes the whole fragment to the page's output in document order, so the order of the
        /// calls below is the order of the markup. Moving a block moves it on screen and changes
        /// the order of the fields in the posted form. A null limit property on Model surfaces here
        /// as a NullReferenceException when its MaxValueDisplay is read.
        /// </summary>
        public override void Execute()
        {
            
            #line 4 "..\..\Areas\Admin\Views\Licensing\_LicenseLimitEditor.cshtml"
             
            #line default
            #line hidden
// WriteLiteral writes its text unencoded, so these pieces must add up to well-formed HTML. Each
// div is opened in one call and only closed in a later literal, so splitting or reordering
// literals can break nesting.
WriteLiteral("     \r\n<div");

WriteLiteral(" class=\"section\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");

            
            #line 7 "..\..\Areas\Admin\Views\Licensing\_LicenseLimitEditor.cshtml"
// Write HTML-encodes plain strings, so a localized title containing markup characters is shown as
// text rather than interpreted.
Write(Resources.Types.LicenseCounterTypeMaxQuestions);

            
            #line default
            #line hidden
WriteLiteral(":</div>\r\n    <div");

WriteLiteral(" class=\"field inline-field\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 9 "..\..\Areas\Admin\Views\Licensing\_LicenseLimitEditor.cshtml"
   // The text box is named by a string rather than a lambda, so the name
   // QuestionsPerSurvey.MaxValue drives binding on post, while the shown value comes from the
   // separate MaxValueDisplay property. When the form is shown again after a failed post, MVC
   // prefers the attempted value held in ModelState under that name over MaxValueDisplay, so the
   // user's typed text is kept.
   Write(Html.TextBox("QuestionsPerSurvey.MaxValue", Model.QuestionsPerSurvey.MaxValueDisplay, new { @class = "v-counter" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("        ");

            
            #line 10 "..\..\Areas\Admin\Views\Licensing\_LicenseLimitEditor.cshtml"
   // Sends the limit's Type back in a hidden input named QuestionsPerSurvey.Type, so the posted
   // limit still identifies its counter even though the user never edits it.
   Write(Html.HiddenFor(x => x.QuestionsPerSurvey.Type));

            
            #line default
            #line hidden
WriteLiteral("\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"field inline-field right\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 12 "..\..\Areas\Admin\Views\Licensing\_LicenseLimitEditor.cshtml"
   // CheckBoxFor writes the visible check box plus a hidden input of the same name with value
   // false. A checked box posts both "true" and "false", which MVC binds to true; an unchecked box
   // posts only "false". Either way Unlimited is always present in the form.
   Write(Html.CheckBoxFor(x => x.QuestionsPerSurvey.Unlimited, new { @class = "v-unlimited" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n        <label");

// This for value must equal the id CheckBoxFor generates, which replaces the dot in
// QuestionsPerSurvey.Unlimited with an underscore. If the property name changes, the label
// silently stops toggling the check box.
WriteLiteral(" for=\"QuestionsPerSurvey_Unlimited\"");

WriteLiteral(">");

            
            #line 13 "..\..\Areas\Admin\Views\Licensing\_LicenseLimitEditor.cshtml"
// Every section repeats the same Unlimited label text; only its for target differs.
Write(Resources.Labels.Unlimited);

            
            #line default
            #line hidden
// Closes the right-hand field div and then the section div before the next section opens. Each
// section must leave the nesting balanced, because nothing here checks it.
WriteLiteral("</label>\r\n    </div>\r\n</div>\r\n\r\n<div");

WriteLiteral(" class=\"section\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");

            
            #line 17 "..\..\Areas\Admin\Views\Licensing\_LicenseLimitEditor.cshtml"
// The second section follows the same four-control pattern with the prefix VariablesPerQuestion.
// When a section is added or copied, its title resource, text box name, Type hidden field and
// label target must all change together.
Write(Resources.Types.LicenseCounterTypeMaxQuestionVariables);

            
            #line default
            #line hidden
WriteLiteral(":</div>\r\n    <div");

WriteLiteral(" class=\"field inline-field\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 19 "..\..\Areas\Admin\Views\Licensing\_LicenseLimitEditor.cshtml"
   // The binding name and the display property both use the VariablesPerQuestion prefix. If this
   // string stops matching a Model property, the posted value binds to nothing.
   Write(Html.TextBox("VariablesPerQuestion.MaxValue", Model.VariablesPerQuestion.MaxValueDisplay, new { @class = "v-counter" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("        ");

            
            #line 20 "..\..\Areas\Admin\Views\Licensing\_LicenseLimitEditor.cshtml"
   Write(Html.HiddenFor(x => x.VariablesPerQuestion.Type));

            
            #line default
            #line hidden
WriteLiteral("\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"field inline-field right\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 22 "..\..\Areas\Admin\Views\Licensing\_LicenseLimitEditor.cshtml"
   // Every check box gets the same v-unlimited class, and every text box gets the same v-counter
   // class. A selector on either class therefore matches all eleven rows alike; only the field
   // name or id tells the sections apart.
   Write(Html.CheckBoxFor(x => x.VariablesPerQuestion.Unlimited, new { @class = "v-unlimited" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n        <label");

WriteLiteral(" for=\"VariablesPerQuestion_Unlimited\"");

WriteLiteral(">");

            
            #line 23 "..\..\Areas\Admin\Views\Licensing\_LicenseLimitEditor.cshtml"
Write(Resources.Labels.Unlimited);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n    </div>\r\n</div>\r\n\r\n<div");

WriteLiteral(" class=\"section\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");

            
            #line 27 "..\..\Areas\Admin\Views\Licensing\_LicenseLimitEditor.cshtml"
Write(Resources.Types.LicenseCounterTypeMaxQuestionChoices);

            
            #line default
            #line hidden
WriteLiteral(":</div>\r\n    <div");

WriteLiteral(" class=\"field inline-field\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 29 "..\..\Areas\Admin\Views\Licensing\_LicenseLimitEditor.cshtml"
   // In the ChoicesPerQuestion row, the text box shows MaxValueDisplay and posts back under
   // ChoicesPerQuestion.MaxValue.
   Write(Html.TextBox("ChoicesPerQuestion.MaxValue", Model.ChoicesPerQuestion.MaxValueDisplay, new { @class = "v-counter" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("        ");

            
            #line 30 "..\..\Areas\Admin\Views\Licensing\_LicenseLimitEditor.cshtml"
   // Carries ChoicesPerQuestion.Type back unchanged on post.
   Write(Html.HiddenFor(x => x.ChoicesPerQuestion.Type));

            
            #line default
            #line hidden
WriteLiteral("\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"field inline-field right\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 32 "..\..\Areas\Admin\Views\Licensing\_LicenseLimitEditor.cshtml"
   // The Unlimited check box for ChoicesPerQuestion gets the id ChoicesPerQuestion_Unlimited,
   // which the label written just after targets.
   Write(Html.CheckBoxFor(x => x.ChoicesPerQuestion.Unlimited, new { @class = "v-unlimited" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n        <label");

WriteLiteral(" for=\"ChoicesPerQuestion_Unlimited\"");

WriteLiteral(">");

            
            #line 33 "..\..\Areas\Admin\Views\Licensing\_LicenseLimitEditor.cshtml"
Write(Resources.Labels.Unlimited);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n    </div>\r\n</div>\r\n\r\n<div");

WriteLiteral(" class=\"section\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");

            
            #line 37 "..\..\Areas\Admin\Views\Licensing\_LicenseLimitEditor.cshtml"
Write(Resources.Types.LicenseCounterTypeMaxQuestionActions);

            
            #line default
            #line hidden
WriteLiteral(":</div>\r\n    <div");

WriteLiteral(" class=\"field inline-field\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 39 "..\..\Areas\Admin\Views\Licensing\_LicenseLimitEditor.cshtml"
   // In the ActionsPerQuestion row, as in every section, this page does no checking of its own. An
   // empty or non-numeric entry is posted as typed, and model binding and validation on the server
   // decide what happens to it.
   Write(Html.TextBox("ActionsPerQuestion.MaxValue", Model.ActionsPerQuestion.MaxValueDisplay, new { @class = "v-counter" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("        ");

            
            #line 40 "..\..\Areas\Admin\Views\Licensing\_LicenseLimitEditor.cshtml"
   Write(Html.HiddenFor(x => x.ActionsPerQuestion.Type));

            
            #line default
            #line hidden
WriteLiteral("\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"field inline-field right\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 42 "..\..\Areas\Admin\Views\Licensing\_LicenseLimitEditor.cshtml"
   Write(Html.CheckBoxFor(x => x.ActionsPerQuestion.Unlimited, new { @class = "v-unlimited" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n        <label");

WriteLiteral(" for=\"ActionsPerQuestion_Unlimited\"");

WriteLiteral(">");

            
            #line 43 "..\..\Areas\Admin\Views\Licensing\_LicenseLimitEditor.cshtml"
Write(Resources.Labels.Unlimited);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n    </div>\r\n</div>\r\n\r\n<div");

WriteLiteral(" class=\"section\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");

            
            #line 47 "..\..\Areas\Admin\Views\Licensing\_LicenseLimitEditor.cshtml"
Write(Resources.Types.LicenseCounterTypeMaxStrata);

            
            #line default
            #line hidden
WriteLiteral(":</div>\r\n    <div");

WriteLiteral(" class=\"field inline-field\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 49 "..\..\Areas\Admin\Views\Licensing\_LicenseLimitEditor.cshtml"
   // StrataPerSurvey is the fifth of the eleven sections and uses the same binding pattern as the
   // rows above it.
   Write(Html.TextBox("StrataPerSurvey.MaxValue", Model.StrataPerSurvey.MaxValueDisplay, new { @class = "v-counter" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("        ");

            
            #line 50 "..\..\Areas\Admin\Views\Licensing\_LicenseLimitEditor.cshtml"
   Write(Html.HiddenFor(x => x.StrataPerSurvey.Type));

            
            #line default
            #line hidden
WriteLiteral("\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"field inline-field right\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 52 "..\..\Areas\Admin\Views\Licensing\_LicenseLimitEditor.cshtml"
   Write(Html.CheckBoxFor(x => x.StrataPerSurvey.Unlimited, new { @class = "v-unlimited" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n        <label");

WriteLiteral(" for=\"StrataPerSurvey_Unlimited\"");

WriteLiteral(">");

            
            #line 53 "..\..\Areas\Admin\Views\Licensing\_LicenseLimitEditor.cshtml"
Write(Resources.Labels.Unlimited);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n    </div>\r\n</div>\r\n\r\n<div");

WriteLiteral(" class=\"section\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");

            
            #line 57 "..\..\Areas\Admin\Views\Licensing\_LicenseLimitEditor.cshtml"
Write(Resources.Types.LicenseCounterTypeMaxCaseGenerator);

            
            #line default
            #line hidden
WriteLiteral(":</div>\r\n    <div");

WriteLiteral(" class=\"field inline-field\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 59 "..\..\Areas\Admin\Views\Licensing\_LicenseLimitEditor.cshtml"
   // For MaxCaseGeneration, the binding prefix is the model property name, not the title resource
   // name, so the two can change independently.
   Write(Html.TextBox("MaxCaseGeneration.MaxValue", Model.MaxCaseGeneration.MaxValueDisplay, new { @class = "v-counter" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("        ");

            
            #line 60 "..\..\Areas\Admin\Views\Licensing\_LicenseLimitEditor.cshtml"
   Write(Html.HiddenFor(x => x.MaxCaseGeneration.Type));

            
            #line default
            #line hidden
WriteLiteral("\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"field inline-field right\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 62 "..\..\Areas\Admin\Views\Licensing\_LicenseLimitEditor.cshtml"
   Write(Html.CheckBoxFor(x => x.MaxCaseGeneration.Unlimited, new { @class = "v-unlimited" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n        <label");

WriteLiteral(" for=\"MaxCaseGeneration_Unlimited\"");

WriteLiteral(">");

            
            #line 63 "..\..\Areas\Admin\Views\Licensing\_LicenseLimitEditor.cshtml"
Write(Resources.Labels.Unlimited);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n    </div>\r\n</div>\r\n\r\n<div");

WriteLiteral(" class=\"section\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");

            
            #line 67 "..\..\Areas\Admin\Views\Licensing\_LicenseLimitEditor.cshtml"
Write(Resources.Types.LicenseCounterTypeMaxRespondents);

            
            #line default
            #line hidden
WriteLiteral(":</div>\r\n    <div");

WriteLiteral(" class=\"field inline-field\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 69 "..\..\Areas\Admin\Views\Licensing\_LicenseLimitEditor.cshtml"
   // The RespondentsPerSurvey row is bound under RespondentsPerSurvey.MaxValue.
   Write(Html.TextBox("RespondentsPerSurvey.MaxValue", Model.RespondentsPerSurvey.MaxValueDisplay, new { @class = "v-counter" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("        ");

            
            #line 70 "..\..\Areas\Admin\Views\Licensing\_LicenseLimitEditor.cshtml"
   Write(Html.HiddenFor(x => x.RespondentsPerSurvey.Type));

            
            #line default
            #line hidden
WriteLiteral("\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"field inline-field right\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 72 "..\..\Areas\Admin\Views\Licensing\_LicenseLimitEditor.cshtml"
   Write(Html.CheckBoxFor(x => x.RespondentsPerSurvey.Unlimited, new { @class = "v-unlimited" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n        <label");

WriteLiteral(" for=\"RespondentsPerSurvey_Unlimited\"");

WriteLiteral(">");

            
            #line 73 "..\..\Areas\Admin\Views\Licensing\_LicenseLimitEditor.cshtml"
Write(Resources.Labels.Unlimited);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n    </div>\r\n</div>\r\n\r\n<div");

WriteLiteral(" class=\"section\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");

            
            #line 77 "..\..\Areas\Admin\Views\Licensing\_LicenseLimitEditor.cshtml"
Write(Resources.Types.LicenseCounterTypeMaxSimulatedRespondents);

            
            #line default
            #line hidden
WriteLiteral(":</div>\r\n    <div");

WriteLiteral(" class=\"field inline-field\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 79 "..\..\Areas\Admin\Views\Licensing\_LicenseLimitEditor.cshtml"
   // The singular prefix MaxSimulatedRespondent must match the model property exactly, since
   // nothing checks this string at compile time.
   Write(Html.TextBox("MaxSimulatedRespondent.MaxValue", Model.MaxSimulatedRespondent.MaxValueDisplay, new { @class = "v-counter" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("        ");

            
            #line 80 "..\..\Areas\Admin\Views\Licensing\_LicenseLimitEditor.cshtml"
   Write(Html.HiddenFor(x => x.MaxSimulatedRespondent.Type));

            
            #line default
            #line hidden
WriteLiteral("\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"field inline-field right\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 82 "..\..\Areas\Admin\Views\Licensing\_LicenseLimitEditor.cshtml"
   Write(Html.CheckBoxFor(x => x.MaxSimulatedRespondent.Unlimited, new { @class = "v-unlimited" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n        <label");

WriteLiteral(" for=\"MaxSimulatedRespondent_Unlimited\"");

WriteLiteral(">");

            
            #line 83 "..\..\Areas\Admin\Views\Licensing\_LicenseLimitEditor.cshtml"
Write(Resources.Labels.Unlimited);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n    </div>\r\n</div>\r\n\r\n<div");

WriteLiteral(" class=\"section\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");

            
            #line 87 "..\..\Areas\Admin\Views\Licensing\_LicenseLimitEditor.cshtml"
Write(Resources.Types.LicenseCounterTypeMaxSimulations);

            
            #line default
            #line hidden
WriteLiteral(":</div>\r\n    <div");

WriteLiteral(" class=\"field inline-field\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 89 "..\..\Areas\Admin\Views\Licensing\_LicenseLimitEditor.cshtml"
   // The MaxConcurrentSimulations text box takes its title from LicenseCounterTypeMaxSimulations,
   // so the title and the binding name differ here.
   Write(Html.TextBox("MaxConcurrentSimulations.MaxValue", Model.MaxConcurrentSimulations.MaxValueDisplay, new { @class = "v-counter" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("        ");

            
            #line 90 "..\..\Areas\Admin\Views\Licensing\_LicenseLimitEditor.cshtml"
   Write(Html.HiddenFor(x => x.MaxConcurrentSimulations.Type));

            
            #line default
            #line hidden
WriteLiteral("\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"field inline-field right\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 92 "..\..\Areas\Admin\Views\Licensing\_LicenseLimitEditor.cshtml"
   Write(Html.CheckBoxFor(x => x.MaxConcurrentSimulations.Unlimited, new { @class = "v-unlimited" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n        <label");

WriteLiteral(" for=\"MaxConcurrentSimulations_Unlimited\"");

WriteLiteral(">");

            
            #line 93 "..\..\Areas\Admin\Views\Licensing\_LicenseLimitEditor.cshtml"
Write(Resources.Labels.Unlimited);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n    </div>\r\n</div>\r\n\r\n<div");

WriteLiteral(" class=\"section\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");

            
            #line 97 "..\..\Areas\Admin\Views\Licensing\_LicenseLimitEditor.cshtml"
Write(Resources.Types.LicenseCounterTypeMaxPanelSize);

            
            #line default
            #line hidden
WriteLiteral(":</div>\r\n    <div");

WriteLiteral(" class=\"field inline-field\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 99 "..\..\Areas\Admin\Views\Licensing\_LicenseLimitEditor.cshtml"
   // The MaxPanelSize row is bound under MaxPanelSize.MaxValue and follows the same pattern as the
   // others.
   Write(Html.TextBox("MaxPanelSize.MaxValue", Model.MaxPanelSize.MaxValueDisplay, new { @class = "v-counter" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("        ");

            
            #line 100 "..\..\Areas\Admin\Views\Licensing\_LicenseLimitEditor.cshtml"
   Write(Html.HiddenFor(x => x.MaxPanelSize.Type));

            
            #line default
            #line hidden
WriteLiteral("\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"field inline-field right\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 102 "..\..\Areas\Admin\Views\Licensing\_LicenseLimitEditor.cshtml"
   Write(Html.CheckBoxFor(x => x.MaxPanelSize.Unlimited, new { @class = "v-unlimited" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n        <label");

WriteLiteral(" for=\"MaxPanelSize_Unlimited\"");

WriteLiteral(">");

            
            #line 103 "..\..\Areas\Admin\Views\Licensing\_LicenseLimitEditor.cshtml"
Write(Resources.Labels.Unlimited);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n    </div>\r\n</div>\r\n\r\n<div");

WriteLiteral(" class=\"section\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");

            
            #line 107 "..\..\Areas\Admin\Views\Licensing\_LicenseLimitEditor.cshtml"
// In the last section, the title resource and the binding prefix MaxFileUploadSize have different
// names, so search for both when changing this limit.
Write(Resources.Types.LicenseCounterTypeMaxUploadFileSize);

            
            #line default
            #line hidden
WriteLiteral(":</div>\r\n    <div");

WriteLiteral(" class=\"field inline-field\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 109 "..\..\Areas\Admin\Views\Licensing\_LicenseLimitEditor.cshtml"
   // The text box shows MaxValueDisplay as given; this page applies no formatting or unit
   // conversion to it.
   Write(Html.TextBox("MaxFileUploadSize.MaxValue", Model.MaxFileUploadSize.MaxValueDisplay, new { @class = "v-counter" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("        ");

            
            #line 110 "..\..\Areas\Admin\Views\Licensing\_LicenseLimitEditor.cshtml"
   Write(Html.HiddenFor(x => x.MaxFileUploadSize.Type));

            
            #line default
            #line hidden
WriteLiteral("\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"field inline-field right\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 112 "..\..\Areas\Admin\Views\Licensing\_LicenseLimitEditor.cshtml"
   // The final Unlimited check box is rendered with its hidden false companion, like the others.
   Write(Html.CheckBoxFor(x => x.MaxFileUploadSize.Unlimited, new { @class = "v-unlimited" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n        <label");

// The label target MaxFileUploadSize_Unlimited must match the check box id produced by the call
// above.
WriteLiteral(" for=\"MaxFileUploadSize_Unlimited\"");

WriteLiteral(">");

            
            #line 113 "..\..\Areas\Admin\Views\Licensing\_LicenseLimitEditor.cshtml"
Write(Resources.Labels.Unlimited);

            
            #line default
            #line hidden
// Closes the last section and ends the fragment with a newline. No form tag or submit button is
// written here, so these fields are submitted only if the page including this fragment wraps it in
// a form or sends them another way.
WriteLiteral("</label>\r\n    </div>\r\n</div>\r\n");

        }
    }
}
#pragma warning restore 1591
