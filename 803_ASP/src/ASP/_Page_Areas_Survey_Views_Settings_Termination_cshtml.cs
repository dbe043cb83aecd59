/*
 * Renders the survey settings page where an editor chooses what happens when a session ends in
 * each tracked way, when a survey is inactive or re-accessed, and whether a sample provider
 * variable is used. Execute picks a settings layout and emits a hidden questionnaire id. It then
 * writes eight titled sections in a fixed order, each a set of radio buttons bound to one model
 * property plus the inputs tied to those radios. Each of the seven message properties is
 * HTML-decoded on the model just before its text box is written, so the view changes the model it
 * was given. Every input receives Model.IsReadonly through GetHtmlAttributes, and each message or
 * URL box also receives whether its paired action is the one currently stored.
 */
namespace ASP
{
    using System.Web.Mvc.Html;
    
    
    /// <summary>
    /// View page typed to SettingsTerminationModel. Model, Html and the Write methods come from the
    /// WebViewPage base, and lambdas such as x =&gt; x.QuestionnaireId give each helper both the
    /// form field name and its current value from this model.
    /// </summary>
    public class _Page_Areas_Survey_Views_Settings_Termination_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.SettingsTerminationModel>
    {
        public _Page_Areas_Survey_Views_Settings_Termination_cshtml()
        {
        }
        /// <summary>
        /// Casts the running HttpApplication to global_asax; the cast throws InvalidCastException
        /// if the application object is of any other type.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Writes the page body from top to bottom into the output. WriteLiteral emits mark-up
        /// exactly as given. Write HTML-encodes plain strings but passes helper results, which are
        /// already HTML strings, through unchanged.
        /// </summary>
        public override void Execute()
        {
            // The shared settings layout wraps everything this method writes, so this view emits
            // only the inner editor mark-up; no form element appears in this view's own literals.
            this.Layout = "~/Areas/Survey/Views/Shared/_LayoutSettings.cshtml";
WriteLiteral("\r\n\r\n");

// Emits the questionnaire id as a hidden input named after the property, so it is sent with every
// submission without being shown or editable.
Write(Html.HiddenFor(x => x.QuestionnaireId));

// The default-termination section offers only the message or redirect choice. Unlike the
// completed, screened-out and interrupted sections, it has no None radio.
WriteLiteral("\r\n\r\n<div class=\"editorPage flex-container\">\r\n\r\n\r\n    <div class=\"flex-section\">\r\n        <div" +
" class=\"sectionTitle\">");

     // Resource strings go through Write, so characters such as < or & in a translation are
     // HTML-encoded instead of being read as mark-up.
     Write(Resources.Titles.DefaultSurveyTermination);

WriteLiteral("</div>\r\n        <div class=\"content\">\r\n            <div class=\"section clearfix\">\r\n" +
"                <div class=\"title smalltitle\">");

                                          Write(Resources.InlineTexts.TerminateAction);

// The question mark is part of the literal mark-up, so resource texts such as TerminateAction are
// shown followed by it in every section heading.
WriteLiteral("?</div>\r\n                <div class=\"field\">\r\n                    <div class=\"v-di" +
"sableableParentGroup\">\r\n                        <label>\r\n");

WriteLiteral("                            ");

       // RadioButtonFor marks this radio checked when Model.TerminationAction equals
       // DisplayMessage. The h-toggleDisableableSection class goes only to radios that share a
       // v-disableableParentGroup with a text box section. None, DoNothing and the provider No
       // radio get IsReadonly alone.
       Write(Html.RadioButtonFor(model => model.TerminationAction, Evsano.API.Settings.TerminationActions.DisplayMessage, Html.GetHtmlAttributes("h-toggleDisableableSection", Model.IsReadonly)));

WriteLiteral("\r\n");

WriteLiteral("                            ");

       Write(Resources.InlineTexts.DisplayMessage);

WriteLiteral("\r\n                        </label>\r\n                        <div class=\"h-disa" +
"bleableSection\">\r\n");

// Runs before TextBoxFor so the stored message is decoded first. TextBoxFor HTML-encodes its value
// again, so a message saved in encoded form would otherwise show entities such as &amp; to the
// editor. This overwrites the model property, so any later read of it in this view sees the
// decoded text. HtmlDecode returns null for null, so an unset message stays unset.
Model.TerminationActionMessage = System.Web.HttpUtility.HtmlDecode(Model.TerminationActionMessage);

WriteLiteral("\r\n");

WriteLiteral("                            ");

       // The boolean is true when the page is read-only or another action is stored. Example:
       // TerminationAction is RedirectToUrl and IsReadonly is false, so this message box gets true
       // while the URL box below gets false.
       Write(Html.TextBoxFor(model => model.TerminationActionMessage, Html.GetHtmlAttributes(Model.IsReadonly || Model.TerminationAction != Evsano.API.Settings.TerminationActions.DisplayMessage)));

WriteLiteral("\r\n                            <div class=\"error\">");

      // Writes the model-state error for the message property, if any, inside the error div. On a
      // first load with no posted errors the div stays empty.
      Write(Html.ValidationMessageFor(model => model.TerminationActionMessage));

WriteLiteral("</div>\r\n                        </div>\r\n                    </div>\r\n              " +
"      <div class=\"v-disableableParentGroup\">\r\n                        <label>\r\n" +
"");

WriteLiteral("                            ");

       // Second radio of the same group. Both radios are bound to TerminationAction and so share
       // one input name, which means the browser submits only the checked radio's value.
       Write(Html.RadioButtonFor(model => model.TerminationAction, Evsano.API.Settings.TerminationActions.RedirectToUrl, Html.GetHtmlAttributes("h-toggleDisableableSection", Model.IsReadonly)));

WriteLiteral("\r\n");

WriteLiteral("                            ");

       Write(Resources.InlineTexts.RedirectRespondent);

WriteLiteral("\r\n                        </label>\r\n                        <div class=\"h-disablea" +
"bleSection\">\r\n");

WriteLiteral("                            ");

       // Follows the same rule as the message box, with RedirectToUrl as the value that gives
       // false. The URL is not decoded first, so TextBoxFor encodes its stored text as it is.
       Write(Html.TextBoxFor(model => model.TerminationActionRedirectURL, Html.GetHtmlAttributes(Model.IsReadonly || Model.TerminationAction != Evsano.API.Settings.TerminationActions.RedirectToUrl)));

WriteLiteral("\r\n                            <div class=\"error\">");

      Write(Html.ValidationMessageFor(model => model.TerminationActionRedirectURL));

WriteLiteral("</div>\r\n                        </div>\r\n                    </div>\r\n                " +
"</div>\r\n            </div>\r\n        </div>\r\n    </div>\r\n\r\n    <div class=\"flex-secti" +
"on\">\r\n        <div class=\"sectionTitle\">");

             // The completed-session section repeats the default section's structure for
             // CompletedTerminationAction and its two text fields, and adds a leading None option.
             Write(Resources.Titles.CompletedSurveyTermination);

WriteLiteral("</div>\r\n        <div class=\"content\">\r\n            <div class=\"section clearfix\">\r" +
"\n                <div class=\"title smalltitle\">");

                                          Write(Resources.InlineTexts.CompletedTerminateAction);

WriteLiteral("?</div>\r\n                <div class=\"field\">\r\n                    <div>\r\n          " +
"              <label>");

            // The None choice has no text box, so it takes only IsReadonly and no toggle class.
            Write(Html.RadioButtonFor(model => model.CompletedTerminationAction, Evsano.API.Settings.TerminationActions.None, Html.GetHtmlAttributes(Model.IsReadonly)));

WriteLiteral(" ");

                                                                                       // Labels the None radio with the same resource text
                                                                                       // used as the first section's title.
                                                                                       Write(Resources.InlineTexts.DefaultSurveyTermination);

WriteLiteral("</label>\r\n                    </div>\r\n                    <div class=\"v-disableableP" +
"arentGroup\">\r\n                        <label>\r\n");

WriteLiteral("                            ");

       Write(Html.RadioButtonFor(model => model.CompletedTerminationAction, Evsano.API.Settings.TerminationActions.DisplayMessage, Html.GetHtmlAttributes("h-toggleDisableableSection", Model.IsReadonly)));

WriteLiteral("\r\n");

WriteLiteral("                            ");

       Write(Resources.InlineTexts.DisplayMessage);

WriteLiteral("\r\n                        </label>\r\n                        <div class=\"h-disa" +
"bleableSection\">\r\n");

// Decodes the completed-session message before its text box. Example: a stored "Done &amp; thanks"
// becomes "Done & thanks" here. TextBoxFor then writes value="Done &amp; thanks", which the
// browser shows as Done & thanks. Without this step the attribute would hold "Done &amp;amp;
// thanks".
Model.CompletedTerminationActionMessage = System.Web.HttpUtility.HtmlDecode(Model.CompletedTerminationActionMessage);

WriteLiteral("\r\n");

WriteLiteral("                            ");

       // This flag follows CompletedTerminationAction, not the default TerminationAction, so each
       // section's boxes depend only on their own radio group.
       Write(Html.TextBoxFor(model => model.CompletedTerminationActionMessage, Html.GetHtmlAttributes(Model.IsReadonly || Model.CompletedTerminationAction != Evsano.API.Settings.TerminationActions.DisplayMessage)));

WriteLiteral("\r\n                            <div class=\"error\">");

      Write(Html.ValidationMessageFor(model => model.CompletedTerminationActionMessage));

WriteLiteral("</div>\r\n                        </div>\r\n                    </div>\r\n              " +
"      <div class=\"v-disableableParentGroup\">\r\n                        <label>\r\n" +
"");

WriteLiteral("                            ");

       Write(Html.RadioButtonFor(model => model.CompletedTerminationAction, Evsano.API.Settings.TerminationActions.RedirectToUrl, Html.GetHtmlAttributes("h-toggleDisableableSection", Model.IsReadonly)));

WriteLiteral("\r\n");

WriteLiteral("                            ");

       Write(Resources.InlineTexts.RedirectRespondent);

WriteLiteral("\r\n                        </label>\r\n                        <div class=\"h-disablea" +
"bleSection\">\r\n");

WriteLiteral("                            ");

       // The URL box gets false only when CompletedTerminationAction is RedirectToUrl and the page
       // is editable.
       Write(Html.TextBoxFor(model => model.CompletedTerminationActionRedirectURL, Html.GetHtmlAttributes(Model.IsReadonly || Model.CompletedTerminationAction != Evsano.API.Settings.TerminationActions.RedirectToUrl)));

WriteLiteral("\r\n                            <div class=\"error\">");

      Write(Html.ValidationMessageFor(model => model.CompletedTerminationActionRedirectURL));

WriteLiteral("</div>\r\n                        </div>\r\n                    </div>\r\n                " +
"</div>\r\n            </div>\r\n        </div>\r\n    </div>\r\n\r\n    <div class=\"flex-secti" +
"on\">\r\n        <div class=\"sectionTitle\">");

             // The screened-out section uses the same None, message and redirect structure over
             // the ScreenedOut properties.
             Write(Resources.Titles.ScreenedOutSurveyTermination);

WriteLiteral("</div>\r\n        <div class=\"content\">\r\n            <div class=\"section clearfix\">\r" +
"\n                <div class=\"title smalltitle\">");

                                          Write(Resources.InlineTexts.ScreenedOutTerminateAction);

WriteLiteral("?</div>\r\n                <div class=\"field\">\r\n                    <div>\r\n          " +
"              <label>");

            Write(Html.RadioButtonFor(model => model.ScreenedOutTerminationAction, Evsano.API.Settings.TerminationActions.None, Html.GetHtmlAttributes(Model.IsReadonly)));

WriteLiteral(" ");

                                                                                       Write(Resources.InlineTexts.DefaultSurveyTermination);

WriteLiteral("</label>\r\n                    </div>\r\n                    <div class=\"v-disableableP" +
"arentGroup\">\r\n                        <label>\r\n");

WriteLiteral("                            ");

       Write(Html.RadioButtonFor(model => model.ScreenedOutTerminationAction, Evsano.API.Settings.TerminationActions.DisplayMessage, Html.GetHtmlAttributes("h-toggleDisableableSection", Model.IsReadonly)));

WriteLiteral("\r\n");

WriteLiteral("                            ");

       Write(Resources.InlineTexts.DisplayMessage);

WriteLiteral("\r\n                        </label>\r\n                        <div class=\"h-disa" +
"bleableSection\">\r\n");

// Same decode as the other messages, applied to the screened-out text. It must come before that
// text box, or the box would show the still-encoded entities.
Model.ScreenedOutTerminationActionMessage = System.Web.HttpUtility.HtmlDecode(Model.ScreenedOutTerminationActionMessage);

WriteLiteral("\r\n");

WriteLiteral("                            ");

       // True unless ScreenedOutTerminationAction is DisplayMessage and the page is editable.
       Write(Html.TextBoxFor(model => model.ScreenedOutTerminationActionMessage, Html.GetHtmlAttributes(Model.IsReadonly || Model.ScreenedOutTerminationAction != Evsano.API.Settings.TerminationActions.DisplayMessage)));

WriteLiteral("\r\n                            <div class=\"error\">");

      Write(Html.ValidationMessageFor(model => model.ScreenedOutTerminationActionMessage));

WriteLiteral("</div>\r\n                        </div>\r\n                    </div>\r\n              " +
"      <div class=\"v-disableableParentGroup\">\r\n                        <label>\r\n" +
"");

WriteLiteral("                            ");

       Write(Html.RadioButtonFor(model => model.ScreenedOutTerminationAction, Evsano.API.Settings.TerminationActions.RedirectToUrl, Html.GetHtmlAttributes("h-toggleDisableableSection", Model.IsReadonly)));

WriteLiteral("\r\n");

WriteLiteral("                            ");

       Write(Resources.InlineTexts.RedirectRespondent);

WriteLiteral("\r\n                        </label>\r\n                        <div class=\"h-disablea" +
"bleSection\">\r\n");

WriteLiteral("                            ");

       Write(Html.TextBoxFor(model => model.ScreenedOutTerminationActionRedirectURL, Html.GetHtmlAttributes(Model.IsReadonly || Model.ScreenedOutTerminationAction != Evsano.API.Settings.TerminationActions.RedirectToUrl)));

WriteLiteral("\r\n                            <div class=\"error\">");

      Write(Html.ValidationMessageFor(model => model.ScreenedOutTerminationActionRedirectURL));

WriteLiteral("</div>\r\n                        </div>\r\n                    </div>\r\n                " +
"</div>\r\n            </div>\r\n        </div>\r\n    </div>\r\n\r\n    <div class=\"flex-secti" +
"on\">\r\n        <div class=\"sectionTitle\">");

             // The interrupted section follows the completed and screened-out pattern, bound to
             // the Interrupted properties.
             Write(Resources.Titles.InterruptedSurveyTermination);

WriteLiteral("</div>\r\n        <div class=\"content\">\r\n            <div class=\"section clearfix\">\r" +
"\n                <div class=\"title smalltitle\">");

                                          Write(Resources.InlineTexts.InterruptedTerminateAction);

WriteLiteral("?</div>\r\n                <div class=\"field\">\r\n                    <div>\r\n          " +
"              <label>");

            Write(Html.RadioButtonFor(model => model.InterruptedTerminationAction, Evsano.API.Settings.TerminationActions.None, Html.GetHtmlAttributes(Model.IsReadonly)));

WriteLiteral(" ");

                                                                                       Write(Resources.InlineTexts.DefaultSurveyTermination);

WriteLiteral("</label>\r\n                    </div>\r\n                    <div class=\"v-disableableP" +
"arentGroup\">\r\n                        <label>\r\n");

WriteLiteral("                            ");

       Write(Html.RadioButtonFor(model => model.InterruptedTerminationAction, Evsano.API.Settings.TerminationActions.DisplayMessage, Html.GetHtmlAttributes("h-toggleDisableableSection", Model.IsReadonly)));

WriteLiteral("\r\n");

WriteLiteral("                            ");

       Write(Resources.InlineTexts.DisplayMessage);

WriteLiteral("\r\n                        </label>\r\n                        <div class=\"h-disa" +
"bleableSection\">\r\n");

// Decodes the interrupted message ahead of its text box. A null message stays null, so the box
// renders empty.
Model.InterruptedTerminationActionMessage = System.Web.HttpUtility.HtmlDecode(Model.InterruptedTerminationActionMessage);

WriteLiteral("\r\n");

WriteLiteral("                            ");

       Write(Html.TextBoxFor(model => model.InterruptedTerminationActionMessage, Html.GetHtmlAttributes(Model.IsReadonly || Model.InterruptedTerminationAction != Evsano.API.Settings.TerminationActions.DisplayMessage)));

WriteLiteral("\r\n                            <div class=\"error\">");

      Write(Html.ValidationMessageFor(model => model.InterruptedTerminationActionMessage));

WriteLiteral("</div>\r\n                        </div>\r\n                    </div>\r\n              " +
"      <div class=\"v-disableableParentGroup\">\r\n                        <label>\r\n" +
"");

WriteLiteral("                            ");

       Write(Html.RadioButtonFor(model => model.InterruptedTerminationAction, Evsano.API.Settings.TerminationActions.RedirectToUrl, Html.GetHtmlAttributes("h-toggleDisableableSection", Model.IsReadonly)));

WriteLiteral("\r\n");

WriteLiteral("                            ");

       Write(Resources.InlineTexts.RedirectRespondent);

WriteLiteral("\r\n                        </label>\r\n                        <div class=\"h-disablea" +
"bleSection\">\r\n");

WriteLiteral("                            ");

       Write(Html.TextBoxFor(model => model.InterruptedTerminationActionRedirectURL, Html.GetHtmlAttributes(Model.IsReadonly || Model.InterruptedTerminationAction != Evsano.API.Settings.TerminationActions.RedirectToUrl)));

WriteLiteral("\r\n                            <div class=\"error\">");

      Write(Html.ValidationMessageFor(model => model.InterruptedTerminationActionRedirectURL));

WriteLiteral("</div>\r\n                        </div>\r\n                    </div>\r\n                " +
"</div>\r\n            </div>\r\n        </div>\r\n    </div>\r\n\r\n    <div class=\"flex-secti" +
"on\">\r\n        <div class=\"sectionTitle\">");

             // The quota section uses its own QuotaMetOrCloseActions values (DoNothing,
             // DisplayMessageAndExit, RedirectToUrl) instead of TerminationActions. Its message
             // box therefore compares against DisplayMessageAndExit.
             Write(Resources.Titles.QuotaMetClosed);

WriteLiteral("</div>\r\n        <div class=\"content\">\r\n            <div class=\"section clearfix\">\r" +
"\n                <div class=\"title smalltitle\">");

                                          Write(Resources.InlineTexts.QuotaMetClosedAction);

WriteLiteral("?</div>\r\n                <div class=\"field\">\r\n                    <div>\r\n          " +
"              <label>");

            // DoNothing plays the role that None plays in the earlier sections: it has no text box
            // and no toggle class.
            Write(Html.RadioButtonFor(model => model.QuotaMetOrClosedAction, Evsano.API.Settings.QuotaMetOrCloseActions.DoNothing, Html.GetHtmlAttributes(Model.IsReadonly)));

WriteLiteral(" ");

                                                                                       Write(Resources.InlineTexts.DoNothing);

WriteLiteral("</label>\r\n                    </div>\r\n                    <div class=\"v-disableableP" +
"arentGroup\">\r\n                        <label>\r\n");

WriteLiteral("                            ");

       Write(Html.RadioButtonFor(model => model.QuotaMetOrClosedAction, Evsano.API.Settings.QuotaMetOrCloseActions.DisplayMessageAndExit, Html.GetHtmlAttributes("h-toggleDisableableSection", Model.IsReadonly)));

WriteLiteral("\r\n");

WriteLiteral("                            ");

       Write(Resources.InlineTexts.ExitSurveyNDisplayMessage);

WriteLiteral("\r\n                        </label>\r\n                        <div class=\"h-disa" +
"bleableSection\">\r\n");

// Decodes the quota message before its text box, with the same ordering need as the other
// messages.
Model.QuotaMetOrClosedMessage = System.Web.HttpUtility.HtmlDecode(Model.QuotaMetOrClosedMessage);

WriteLiteral("\r\n");

WriteLiteral("                            ");

       // Example: QuotaMetOrClosedAction is DisplayMessageAndExit and IsReadonly is false, so
       // false is passed here and true is passed to the URL box below.
       Write(Html.TextBoxFor(model => model.QuotaMetOrClosedMessage, Html.GetHtmlAttributes(Model.IsReadonly || Model.QuotaMetOrClosedAction != Evsano.API.Settings.QuotaMetOrCloseActions.DisplayMessageAndExit)));

WriteLiteral("\r\n                            <div class=\"error\">");

      Write(Html.ValidationMessageFor(model => model.QuotaMetOrClosedMessage));

WriteLiteral("</div>\r\n                        </div>\r\n                    </div>\r\n              " +
"      <div class=\"v-disableableParentGroup\">\r\n                        <label>\r\n" +
"");

WriteLiteral("                            ");

       Write(Html.RadioButtonFor(model => model.QuotaMetOrClosedAction, Evsano.API.Settings.QuotaMetOrCloseActions.RedirectToUrl, Html.GetHtmlAttributes("h-toggleDisableableSection", Model.IsReadonly)));

WriteLiteral("\r\n");

WriteLiteral("                            ");

       Write(Resources.InlineTexts.ExitSurveyNRedirect);

WriteLiteral("\r\n                        </label>\r\n                        <div class=\"h-disablea" +
"bleSection\">\r\n");

WriteLiteral("                            ");

       Write(Html.TextBoxFor(model => model.QuotaMetOrClosedRedirectURL, Html.GetHtmlAttributes(Model.IsReadonly || Model.QuotaMetOrClosedAction != Evsano.API.Settings.QuotaMetOrCloseActions.RedirectToUrl)));

WriteLiteral("\r\n                            <div class=\"error\">");

      Write(Html.ValidationMessageFor(model => model.QuotaMetOrClosedRedirectURL));

WriteLiteral("</div>\r\n                        </div>\r\n                    </div>\r\n                " +
"</div>\r\n            </div>\r\n        </div>\r\n    </div>\r\n\r\n    <div class=\"flex-secti" +
"on\">\r\n        <div class=\"sectionTitle\">");

             // The inactive-survey section offers only message and redirect, with no None option,
             // and reuses the TerminationActions values.
             Write(Resources.Titles.InactiveSurvey);

WriteLiteral("</div>\r\n        <div class=\"content\">\r\n            <div class=\"section clearfix\">\r" +
"\n                <div class=\"title smalltitle\">");

                                          Write(Resources.InlineTexts.InactiveSurveyAction);

WriteLiteral("?</div>\r\n                <div class=\"field\">\r\n                    <div class=\"v-di" +
"sableableParentGroup\">\r\n                        <label>\r\n");

WriteLiteral("                            ");

       Write(Html.RadioButtonFor(model => model.InactiveSurveyAction, Evsano.API.Settings.TerminationActions.DisplayMessage, Html.GetHtmlAttributes("h-toggleDisableableSection", Model.IsReadonly)));

WriteLiteral("\r\n");

WriteLiteral("                            ");

       Write(Resources.InlineTexts.DisplayMessage);

WriteLiteral("\r\n                        </label>\r\n                        <div class=\"h-disa" +
"bleableSection\">\r\n");

// Decodes the inactive-survey message before its text box.
Model.InactiveSurveyActionMessage = System.Web.HttpUtility.HtmlDecode(Model.InactiveSurveyActionMessage);

WriteLiteral("\r\n");

WriteLiteral("                            ");

       Write(Html.TextBoxFor(model => model.InactiveSurveyActionMessage, Html.GetHtmlAttributes(Model.IsReadonly || Model.InactiveSurveyAction != Evsano.API.Settings.TerminationActions.DisplayMessage)));

WriteLiteral("\r\n                            <div class=\"error\">");

      Write(Html.ValidationMessageFor(model => model.InactiveSurveyActionMessage));

WriteLiteral("</div>\r\n                        </div>\r\n                    </div>\r\n              " +
"      <div class=\"v-disableableParentGroup\">\r\n                        <label>\r\n" +
"");

WriteLiteral("                            ");

       Write(Html.RadioButtonFor(model => model.InactiveSurveyAction, Evsano.API.Settings.TerminationActions.RedirectToUrl, Html.GetHtmlAttributes("h-toggleDisableableSection", Model.IsReadonly)));

WriteLiteral("\r\n");

WriteLiteral("                            ");

       Write(Resources.InlineTexts.RedirectRespondent);

WriteLiteral("\r\n                        </label>\r\n                        <div class=\"h-disablea" +
"bleSection\">\r\n");

WriteLiteral("                            ");

       Write(Html.TextBoxFor(model => model.InactiveSurveyActionRedirectURL, Html.GetHtmlAttributes(Model.IsReadonly || Model.InactiveSurveyAction != Evsano.API.Settings.TerminationActions.RedirectToUrl)));

WriteLiteral("\r\n                            <div class=\"error\">");

      Write(Html.ValidationMessageFor(model => model.InactiveSurveyActionRedirectURL));

WriteLiteral("</div>\r\n                        </div>\r\n                    </div>\r\n                " +
"</div>\r\n            </div>\r\n        </div>\r\n    </div>\r\n\r\n    <div class=\"flex-secti" +
"on\">\r\n        <div class=\"sectionTitle\">");

             // The re-access section binds SurveyReaccessAction to SurveyReaccessActions values,
             // again with only message or redirect.
             Write(Resources.Titles.SurveyReaccess);

WriteLiteral("</div>\r\n        <div class=\"content\">\r\n            <div class=\"section clearfix\">\r" +
"\n                <div class=\"title smalltitle\">");

                                          Write(Resources.InlineTexts.SurveyReaccessAction);

WriteLiteral("?</div>\r\n                <div class=\"field\">\r\n                    <div class=\"v-di" +
"sableableParentGroup\">\r\n                        <label>\r\n");

WriteLiteral("                            ");

       Write(Html.RadioButtonFor(model => model.SurveyReaccessAction, Evsano.API.Settings.SurveyReaccessActions.DisplayMessage, Html.GetHtmlAttributes("h-toggleDisableableSection", Model.IsReadonly)));

WriteLiteral("\r\n");

WriteLiteral("                            ");

       Write(Resources.InlineTexts.DisplayMessage);

WriteLiteral("\r\n                        </label>\r\n                        <div class=\"h-disa" +
"bleableSection\">\r\n");

// Decodes the re-access message before its text box. This is the last of the seven message
// properties the view rewrites on the model.
Model.SurveyReaccessActionMessage = System.Web.HttpUtility.HtmlDecode(Model.SurveyReaccessActionMessage);

WriteLiteral("\r\n");

WriteLiteral("                            ");

       // True unless SurveyReaccessAction is DisplayMessage and the page is editable.
       Write(Html.TextBoxFor(model => model.SurveyReaccessActionMessage, Html.GetHtmlAttributes(Model.IsReadonly || Model.SurveyReaccessAction != Evsano.API.Settings.SurveyReaccessActions.DisplayMessage)));

WriteLiteral("\r\n                            <div class=\"error\">");

      Write(Html.ValidationMessageFor(model => model.SurveyReaccessActionMessage));

WriteLiteral("</div>\r\n                        </div>\r\n                    </div>\r\n              " +
"      <div class=\"v-disableableParentGroup\">\r\n                        <label>\r\n" +
"");

WriteLiteral("                            ");

       Write(Html.RadioButtonFor(model => model.SurveyReaccessAction, Evsano.API.Settings.SurveyReaccessActions.RedirectToUrl, Html.GetHtmlAttributes("h-toggleDisableableSection", Model.IsReadonly)));

WriteLiteral("\r\n");

WriteLiteral("                            ");

       Write(Resources.InlineTexts.RedirectRespondent);

WriteLiteral("\r\n                        </label>\r\n                        <div class=\"h-disablea" +
"bleSection\">\r\n");

WriteLiteral("                            ");

       Write(Html.TextBoxFor(model => model.SurveyReaccessActionRedirectURL, Html.GetHtmlAttributes(Model.IsReadonly || Model.SurveyReaccessAction != Evsano.API.Settings.SurveyReaccessActions.RedirectToUrl)));

WriteLiteral("\r\n                            <div class=\"error\">");

      Write(Html.ValidationMessageFor(model => model.SurveyReaccessActionRedirectURL));

WriteLiteral("</div>\r\n                        </div>\r\n                    </div>\r\n                " +
"</div>\r\n            </div>\r\n        </div>\r\n    </div>\r\n\r\n    <div class=\"flex-secti" +
"on\">\r\n        <div class=\"sectionTitle\">");

             // The last section differs from the others: a bool UseSurveyProvider radio pair and a
             // single text box for the provider variable name, with no message or URL.
             Write(Resources.Titles.SampleProvider);

WriteLiteral("</div>\r\n        <div class=\"content\">\r\n            <div class=\"section clearfix\">\r" +
"\n                <div class=\"title smalltitle\">");

                                          Write(Resources.InlineTexts.UseSampleProvider);

WriteLiteral("?</div>\r\n                <div class=\"field\">\r\n                    <div class=\"v-di" +
"sableableParentGroup\">\r\n                        <label>\r\n");

WriteLiteral("                            ");

       // The radios are matched against the bool values false and true, so a stored false checks
       // No. The No radio has no toggle class.
       Write(Html.RadioButtonFor(model => model.UseSurveyProvider, false, Html.GetHtmlAttributes(Model.IsReadonly)));

WriteLiteral("\r\n");

WriteLiteral("                            ");

       Write(Resources.Labels.No);

WriteLiteral("\r\n                        </label>\r\n                        <label>\r\n");

WriteLiteral("                            ");

       // The Yes radio carries the toggle class and shares a group with the variable-name section,
       // matching the message and redirect radios above.
       Write(Html.RadioButtonFor(model => model.UseSurveyProvider, true, Html.GetHtmlAttributes("h-toggleDisableableSection", Model.IsReadonly)));

WriteLiteral("\r\n");

WriteLiteral("                            ");

       Write(Resources.Labels.Yes);

WriteLiteral("\r\n                        </label>\r\n                        <div class=\"h-disa" +
"bleableSection\">\r\n                            <label>\r\n");

WriteLiteral("                                ");

       Write(Resources.Labels.SelectProviderVariable);

WriteLiteral(" :\r\n");

WriteLiteral("                                ");

       // This box's boolean depends only on IsReadonly, not on UseSurveyProvider, so the same flag
       // is passed whichever radio is checked. It also carries the extra class
       // h-surveyProviderVariablesAutocomplete for client script.
       Write(Html.TextBoxFor(x => x.SurveyProviderVariableName, Html.GetHtmlAttributes("h-surveyProviderVariablesAutocomplete",Model.IsReadonly)));

WriteLiteral("\r\n                            </label>\r\n                        </div>\r\n              " +
"          <div class=\"error\">");

      // Here the error div sits outside the h-disableableSection block, unlike the action
      // sections, so the variable-name error is placed directly in the group.
      Write(Html.ValidationMessageFor(model => model.SurveyProviderVariableName));

// Closes the last section and the outer editorPage container. No submit control appears in this
// view's own mark-up.
WriteLiteral("</div>\r\n                    </div>\r\n                </div>\r\n            </div>\r" +
"\n        </div>\r\n    </div>\r\n\r\n</div>\r\n");
        }
    }
}
