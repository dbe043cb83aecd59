/*
 * Renders the project data Browse page for a BrowseModel. Execute first registers a "scripts"
 * section. The layout runs that section later, and it emits the project/data script bundle plus
 * one inline block of JavaScript objects holding localized labels, dialog texts and the
 * HasA4SActive flag. Execute then writes the body: a header with an Actions dropdown, hidden
 * ProjectId, StratumId and Criterion fields, a collapsible case filter panel filled by a child
 * action, an empty table container, the model's LocationOptions markup and three hidden popup
 * templates. Nothing here reads those values back; the object keys, ids and CSS classes are what
 * page script works with.
 */
namespace ASP {
    #line 1 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
    using A4Survey;
    
    #line default
    #line hidden
    #line 2 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
    using A4Survey.Areas.Project.Models;
    
    #line default
    #line hidden
    #line 3 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
    using A4Survey.Helpers;
    
    #line default
    #line hidden
    #line 4 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
    using A4Survey.Models;
    
    #line default
    #line hidden
    #line 5 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
    using Evsano.API;
    
    #line default
    #line hidden
    #line 6 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
    using Evsano.API.Projects;
    
    #line default
    #line hidden
    using System;
    using System.Data;
    using System.Linq;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    
    
    #line 1 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
    /// <summary>
    /// Typed to BrowseModel, so Model inside Execute is a BrowseModel. The members read below are
    /// HasA4SActive, CanModify, CanFindAndReplace, CanUseDataProcessing, IsInterviewerActive,
    /// ProjectId, StratumId, Criterion and LocationOptions. Changing the model type means each of
    /// these must still exist on the new type with a compatible meaning.
    /// </summary>
    public class _Page_Areas_Project_Views_Data_Browse_cshtml : System.Web.Mvc.WebViewPage<BrowseModel> {
        /// <summary>
        /// Uses a direct cast of the running HttpApplication to global_asax, so it throws
        /// InvalidCastException, rather than returning null, when the application object is of
        /// another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
/// <summary>
/// Writes the page into the output in the order of the calls below. The section body is not written
/// here: DefineSection only stores its delegate, and the layout decides where it runs by calling
/// RenderSection for "scripts". A layout that defines no place for a section this page defines
/// makes the request fail with an unrendered-section error. Everything after the registration is
/// the page body, which the layout places where it calls RenderBody.
/// </summary>
public override void Execute() {
WriteLiteral("\r\n");


  
// The lambda captures this page, so Model, Html and Resources are read when the layout invokes it,
// not at this point in Execute. Its whole output is the bundle's script tags followed by one
// inline script element.
DefineSection("scripts", () =>
{
WriteLiteral("\r\n");

WriteLiteral("    ");
// Scripts.Render emits one script tag per file when bundle optimizations are off and a single
// versioned bundle URL when they are on. Because these tags come before the inline script below,
// top-level code in those files runs before resources and the confirm objects exist. Only code
// that runs later, such as event handlers or ready callbacks, can see them.
Write(Scripts.Render("~/bundles/project/data"));
WriteLiteral("\r\n \r\n\r\n    <script");

WriteLiteral(" type=\"text/javascript\"");

// Starts the resources object. Each entry is a JavaScript string literal: the quotes come from the
// literal text and the content from Html.Raw, so the resource text goes in without HTML encoding.
// Keys are the names script sees, and they do not always match the resource property: "DoNotCall"
// takes Labels.DNC, "CallBackDate" takes Labels.CallbackDate and "Recording" takes
// Labels.AudioRecording.
WriteLiteral(">\r\n        var resources = {\r\n            \"Id\": \"");

            
            #line 18 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
             Write(Html.Raw(Resources.Labels.Id));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Index\": \"");

            
            #line 19 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
             Write(Html.Raw(Resources.Labels.Index));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"A4SID\": \"");

            
            #line 20 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
              // The key A4SID matches its resource property exactly, as most keys in this object
              // do; the odd ones are noted where they occur.
              Write(Html.Raw(Resources.Labels.A4SID));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Active\": \"");

            
            #line 21 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
              Write(Html.Raw(Resources.Labels.Active));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"CallBackDate\": \"");

            
            #line 22 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                    // The key is spelled CallBackDate with a capital B, while the resource is
                    // CallbackDate. A script lookup has to use the key as written here, because
                    // JavaScript property names are case-sensitive.
                    Write(Html.Raw(Resources.Labels.CallbackDate));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Blocked\": \"");

            
            #line 23 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
               Write(Html.Raw(Resources.Labels.Blocked));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Callback\": \"");

            
            #line 24 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                 Write(Html.Raw(Resources.Labels.Callback));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"CaseId\": \"");

            
            #line 25 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                 Write(Html.Raw(Resources.Labels.CaseId));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Completed\": \"");

            
            #line 26 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                  Write(Html.Raw(Resources.Labels.Completed));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"DoNotCall\": \"");

            
            #line 27 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                   // The key DoNotCall is filled from Labels.DNC. Renaming the resource property
                   // changes only the right-hand side, and the key script reads stays DoNotCall.
                   Write(Html.Raw(Resources.Labels.DNC));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Interviewer\": \"");

            
            #line 28 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                    Write(Html.Raw(Resources.Labels.Interviewer));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Language\": \"");

            
            #line 29 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                   Write(Html.Raw(Resources.Labels.Language));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Location\": \"");

            
            #line 30 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                   Write(Html.Raw(Resources.Labels.Location));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"NextInterviewer\": \"");

            
            #line 31 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                        Write(Html.Raw(Resources.Labels.NextInterviewer));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"PIN\": \"");

            
            #line 32 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                Write(Html.Raw(Resources.Labels.PIN));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Phone\": \"");

            
            #line 33 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                 Write(Html.Raw(Resources.Labels.Phone));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Result\": \"");

            
            #line 34 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                 Write(Html.Raw(Resources.Labels.Result));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"All\": \"");

            
            #line 35 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
               // All is a single shared label. The activate and assign popups further down use
               // Labels.AllFilteredCases for their own All radio instead, so the two texts can
               // differ.
               Write(Html.Raw(Resources.Labels.All));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Activate\": \"");

            
            #line 36 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                 Write(Html.Raw(Resources.Labels.Activate));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ActivateFilteredCases\": \"");

            
            #line 37 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                           Write(Html.Raw(Resources.Labels.ActivateFilteredCases));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ActivateCases\": \"");

            
            #line 38 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                       // This value and DeactivateCases come from Resources.Titles, while their
                       // neighbours come from Resources.Labels. Both classes are read the same
                       // way, so moving a string between them only changes which class this line
                       // names.
                       Write(Html.Raw(Resources.Titles.ActivateCases));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Deactivate\": \"");

            
            #line 39 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                   Write(Html.Raw(Resources.Labels.Deactivate));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"DeactivateFilteredCases\": \"");

            
            #line 40 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                             Write(Html.Raw(Resources.Labels.DeactivateFilteredCases));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"DeactivateCases\": \"");

            
            #line 41 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                         Write(Html.Raw(Resources.Titles.DeactivateCases));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"AddDNC\": \"");

            
            #line 42 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                // AddDNC here and the Title of confirmDNCCasesResources below read the same
                // Labels.AddDNC value, so one resource edit changes both.
                Write(Html.Raw(Resources.Labels.AddDNC));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"AssignInterviewer\": \"");

            
            #line 43 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                            Write(Html.Raw(Resources.Labels.AssignInterviewer));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"BringBackToServer\": \"");

            
            #line 44 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                             Write(Html.Raw(Resources.Labels.BringBackToServer));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Delete\": \"");

            
            #line 45 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                // Delete reads Labels.Delete, the same value later written with plain Write as the
                // ConfirmButton of the case filter and project data dialogs.
                Write(Html.Raw(Resources.Labels.Delete));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"DeleteFilteredCases\": \"");

            
            #line 46 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                             Write(Html.Raw(Resources.Labels.DeleteFilteredCases));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"DeleteCase\": \"");

            
            #line 47 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                    Write(Html.Raw(Resources.Labels.DeleteCase));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"PreAssignInterviewer\": \"");

            
            #line 48 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                                Write(Html.Raw(Resources.Labels.PreAssignInterviewer));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Reset\": \"");

            
            #line 49 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                // Reset reads Labels.Reset, which also labels the buttons of the reset cases and
                // reset location dialogs further down.
                Write(Html.Raw(Resources.Labels.Reset));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ResetCase\": \"");

            
            #line 50 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                    Write(Html.Raw(Resources.Labels.ResetCase));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ResetLocation\": \"");

            
            #line 51 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                          Write(Html.Raw(Resources.Labels.ResetLocation));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"SelectQuestions\": \"");

            
            #line 52 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                            Write(Html.Raw(Resources.Labels.SelectQuestions));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"UnflagCompleted\": \"");

            
            #line 53 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                            Write(Html.Raw(Resources.Labels.UnflagCompleted));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"UploadToA4S\": \"");

            
            #line 54 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                        // UploadToA4S feeds both this entry and the Title of
                        // confirmUploadCasesResources.
                        Write(Html.Raw(Resources.Labels.UploadToA4S));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"EditDetails\": \"");

            
            #line 55 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                       Write(Html.Raw(Resources.Titles.EditDetails));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"EditResponses\": \"");

            
            #line 56 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                         Write(Html.Raw(Resources.Labels.EditResponses));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ViewHistory\": \"");

            
            #line 57 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                        Write(Html.Raw(Resources.Labels.ViewHistory));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ViewNotes\": \"");

            
            #line 58 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                       Write(Html.Raw(Resources.Labels.ViewNotes));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ViewLogs\": \"");

            
            #line 59 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                      Write(Html.Raw(Resources.Labels.ViewLogs));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"AttributeEmpty\": \"");

            
            #line 60 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                           // AttributeEmpty, MaxCodeLengthExceeded, EmptyCode and
                           // InvalidQuestionChoice come from Resources.ErrorMessages, so this one
                           // object carries both button labels and error texts.
                           Write(Html.Raw(Resources.ErrorMessages.AttributeEmpty));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Anonymize\": \"");

            
            #line 61 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                     // Anonymize here is the same Labels.Anonymize value that later becomes the
                     // ConfirmButton of confirmAnonymizeResources.
                     Write(Html.Raw(Resources.Labels.Anonymize));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Anonymized\": \"");

            
            #line 62 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                      Write(Html.Raw(Resources.Labels.Anonymized));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"MaxCodeLengthExceeded\": \"");

            
            #line 63 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                                 Write(Html.Raw(Resources.ErrorMessages.MaxCodeLengthExceeded));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"EmptyCode\": \"");

            
            #line 64 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                     Write(Html.Raw(Resources.ErrorMessages.EmptyCode));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"AnonymizeCase\": \"");

            
            #line 65 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                         Write(Html.Raw(Resources.Labels.AnonymizeCase));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"AnonymizeCases\": \"");

            
            #line 66 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                          Write(Html.Raw(Resources.Labels.AnonymizeCases));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"AnonymizeSelectedCases\": \"");

            
            #line 67 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                                 Write(Html.Raw(Resources.Labels.AnonymizeSelectedCases));

            
            #line default
            #line hidden
// The two spaces after the colon are only whitespace in the emitted script; the value is read like
// any other entry.
WriteLiteral("\",\r\n            \"InvalidQuestionChoice\":  \"");

            
            #line 68 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                                    Write(Html.Raw(Resources.ErrorMessages.InvalidQuestionChoice));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"SearchBrowse\": \"");

            
            #line 69 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                          Write(Html.Raw(Resources.Labels.SearchBrowse));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Recording\": \"");

            
            #line 70 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                      // Recording is filled from Labels.AudioRecording and is the last key in the
                      // object.
                      Write(Html.Raw(Resources.Labels.AudioRecording));

            
            #line default
            #line hidden
// Closes resources with a comma after Recording, which ES5 object literals allow, and opens the
// first confirmation object. Most confirm objects share the shape Title, Message, CheckBoxText,
// ConfirmButton. The exceptions below carry fewer keys or a different order, so code reading them
// cannot count on every key being present.
WriteLiteral("\",\r\n        };\r\n\r\n        var confirmUnflagCasesResources = {\r\n            \"Title" +
"\": \"");

            
            #line 74 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
               // This Title comes from Titles.UnflagCompleted, while the resources entry of the
               // same name reads Labels.UnflagCompleted, so the menu text and the dialog title are
               // separate strings.
               Write(Html.Raw(Resources.Titles.UnflagCompleted));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Message\": \"");

            
            #line 75 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
               Write(Html.Raw(Resources.BlockTexts.UnflagCompleted));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"CheckBoxText\": \"");

            
            #line 76 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                  Write(Html.Raw(Resources.InlineTexts.UnflagCompletedConfirmation));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ConfirmButton\": \"");

            
            #line 77 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                     // Each Confirm entry reads the same Labels.Confirm resource. The reset,
                     // delete and anonymize objects below put a different label on that button
                     // instead.
                     Write(Html.Raw(Resources.Labels.Confirm));

            
            #line default
            #line hidden
WriteLiteral("\"\r\n        };\r\n\r\n        var confirmUploadCasesResources = {\r\n            \"Title" +
"\": \"");

            
            #line 81 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
               // The upload dialog reuses Labels.UploadToA4S as its title, the same text as
               // resources.UploadToA4S.
               Write(Html.Raw(Resources.Labels.UploadToA4S));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Message\": \"");

            
            #line 82 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
               // Every dialog that has a Message takes it from BlockTexts, and every one with a
               // CheckBoxText takes that from InlineTexts. Here they are UploadCasesToA4S and
               // UploadCasesToA4SConfirmation.
               Write(Html.Raw(Resources.BlockTexts.UploadCasesToA4S));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"CheckBoxText\": \"");

            
            #line 83 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                  Write(Html.Raw(Resources.InlineTexts.UploadCasesToA4SConfirmation));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ConfirmButton\": \"");

            
            #line 84 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                     Write(Html.Raw(Resources.Labels.Confirm));

            
            #line default
            #line hidden
WriteLiteral("\"\r\n        };\r\n\r\n        var confirmDNCCasesResources = {\r\n            \"Title\": " +
"\"");

            
            #line 88 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
               Write(Html.Raw(Resources.Labels.AddDNC));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Message\": \"");

            
            #line 89 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
               Write(Html.Raw(Resources.BlockTexts.DNCRespondents));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"CheckBoxText\": \"");

            
            #line 90 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                  Write(Html.Raw(Resources.InlineTexts.AddToDNCConfirmation));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ConfirmButton\": \"");

            
            #line 91 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                     Write(Html.Raw(Resources.Labels.Confirm));

            
            #line default
            #line hidden
// The variable is named confirmValidateSampleResources, but its texts come from the ValidateDNC
// resources. Script must use the variable name, not the resource name.
WriteLiteral("\"\r\n        };\r\n\r\n        var confirmValidateSampleResources = {\r\n            \"Tit" +
"le\": \"");

            
            #line 95 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
               Write(Html.Raw(Resources.Labels.ValidateDNC));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Message\": \"");

            
            #line 96 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
               Write(Html.Raw(Resources.BlockTexts.ValidateDNC));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"CheckBoxText\": \"");

            
            #line 97 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                  Write(Html.Raw(Resources.InlineTexts.ConfirmationValidateDNC));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ConfirmButton\": \"");

            
            #line 98 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                     Write(Html.Raw(Resources.Labels.Confirm));

            
            #line default
            #line hidden
// Unlike its neighbours, confirmRecomputeTimeZones has no Resources suffix. A lookup by name has
// to match it as written.
WriteLiteral("\"\r\n        };\r\n\r\n        var confirmRecomputeTimeZones = {\r\n            \"Title" +
"\": \"");

            
            #line 102 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
               Write(Html.Raw(Resources.Titles.RecomputeTimeZones));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Message\": \"");

            
            #line 103 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
               Write(Html.Raw(Resources.BlockTexts.RecomputeTimeZones));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"CheckBoxText\": \"");

            
            #line 104 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                  Write(Html.Raw(Resources.InlineTexts.ConfirmRecomputeTimeZones));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ConfirmButton\": \"");

            
            #line 105 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                     Write(Html.Raw(Resources.Labels.Confirm));

            
            #line default
            #line hidden
WriteLiteral("\"\r\n        };\r\n\r\n        var confirmResetCasesResources = {\r\n            \"Title" +
"\": \"");

            
            #line 109 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
               // This Title comes from Titles.ResetCases, while the resources entry ResetCase
               // reads Labels.ResetCase. They are separate strings in separate classes.
               Write(Html.Raw(Resources.Titles.ResetCases));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Message\": \"");

            
            #line 110 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
               Write(Html.Raw(Resources.BlockTexts.ResetCases));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"CheckBoxText\": \"");

            
            #line 111 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                  Write(Html.Raw(Resources.InlineTexts.ResetCasesConfirmation));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ConfirmButton\": \"");

            
            #line 112 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                     // The reset dialog's button reads Labels.Reset rather than Labels.Confirm.
                     // confirmResetLocationResources below does the same.
                     Write(Html.Raw(Resources.Labels.Reset));

            
            #line default
            #line hidden
// The three delete objects each hold only SingularName, all filled from Labels.Case. They have no
// Title, Message, CheckBoxText or ConfirmButton keys.
WriteLiteral("\"\r\n        };\r\n\r\n        var confirmDeleteCasesResources = {\r\n            \"Si" +
"ngularName\": \"");

            
            #line 116 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                      Write(Html.Raw(Resources.Labels.Case));

            
            #line default
            #line hidden
WriteLiteral("\"\r\n        };\r\n\r\n        var confirmDeleteFilteredCasesResources = {\r\n            " +
"\"SingularName\": \"");

            
            #line 120 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                      Write(Html.Raw(Resources.Labels.Case));

            
            #line default
            #line hidden
WriteLiteral("\"\r\n        };\r\n\r\n        var confirmDeleteAllCasesResources = {\r\n            " +
"\"SingularName\": \"");

            
            #line 124 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                      Write(Html.Raw(Resources.Labels.Case));

            
            #line default
            #line hidden
WriteLiteral("\"\r\n        };\r\n\r\n        var confirmResetLocationResources = {\r\n            \"" +
"Title\": \"");

            
            #line 128 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
               // The reset location title reuses Labels.ResetLocation, the same text as
               // resources.ResetLocation, while its message and checkbox text come from the
               // ResetRespondentLocation resources.
               Write(Html.Raw(Resources.Labels.ResetLocation));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Message\": \"");

            
            #line 129 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
               Write(Html.Raw(Resources.BlockTexts.ResetRespondentLocation));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"CheckBoxText\": \"");

            
            #line 130 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                  Write(Html.Raw(Resources.InlineTexts.ResetRespondentLocation));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ConfirmButton\": \"");

            
            #line 131 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                     Write(Html.Raw(Resources.Labels.Reset));

            
            #line default
            #line hidden
WriteLiteral("\"\r\n        };\r\n\r\n        var confirmBackToServerResources = {\r\n            \"" +
"Title\": \"");

            
            #line 135 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
               // This Title comes from Titles.BringBackToServer, while resources.BringBackToServer
               // reads Labels.BringBackToServer, so the two can carry different text.
               Write(Html.Raw(Resources.Titles.BringBackToServer));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Message\": \"");

            
            #line 136 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
               Write(Html.Raw(Resources.BlockTexts.BringBackToServer));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"CheckBoxText\": \"");

            
            #line 137 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                  Write(Html.Raw(Resources.InlineTexts.BringBackToServer));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ConfirmButton\": \"");

            
            #line 138 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                     Write(Html.Raw(Resources.Labels.Confirm));

            
            #line default
            #line hidden
// Opens confirmActiveStatusResources, which has Title, Message and CheckBoxText but no
// ConfirmButton key.
WriteLiteral("\"\r\n        };\r\n\r\n        var confirmActiveStatusResources = {\r\n            \"Ti" +
"tle\": \"");

            
            #line 142 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
               // From here through confirmResetProjectDataResources, values go through plain
               // Write, not Html.Raw. They are HTML-encoded, so a `&` in the text reaches the
               // script as `&amp;`, unlike the Html.Raw entries above.
               Write(Resources.Titles.RespondentStatus);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Message\": \"");

            
            #line 143 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
               Write(Resources.BlockTexts.RespondentStatus);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"CheckBoxText\": \"");

            
            #line 144 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                  Write(Resources.InlineTexts.RespondentStatus);

            
            #line default
            #line hidden
// confirmOverwriteCaseFilterResources carries only Title and Message, and like resources it ends
// with a comma before the closing brace.
WriteLiteral("\"\r\n        };\r\n\r\n        var confirmOverwriteCaseFilterResources = {\r\n            " +
"\"Title\": \"");

            
            #line 148 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
               Write(Resources.Titles.OverwriteCaseFilter);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Message\": \"");

            
            #line 149 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
               Write(Resources.BlockTexts.OverwriteCaseFilter);

            
            #line default
            #line hidden
// In confirmDeleteCaseFilterResources, ConfirmButton is written before CheckBoxText; key order has
// no effect on lookups by name. Its button reads Labels.Delete.
WriteLiteral("\",\r\n        };\r\n\r\n        var confirmDeleteCaseFilterResources = {\r\n            " +
"\"Title\": \"");

            
            #line 153 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
               Write(Resources.Titles.DeleteCaseFilter);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Message\": \"");

            
            #line 154 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
               Write(Resources.BlockTexts.DeleteCaseFilter);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ConfirmButton\": \"");

            
            #line 155 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                     Write(Resources.Labels.Delete);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"CheckBoxText\": \"");

            
            #line 156 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                  Write(Resources.InlineTexts.DeleteCaseFilter);

            
            #line default
            #line hidden
// Reset project data also uses Labels.Delete for its button, not Labels.Reset. Like the block
// above, its values pass through plain Write.
WriteLiteral("\"\r\n        };\r\n\r\n        var confirmResetProjectDataResources = {\r\n            " +
"\"Title\": \"");

            
            #line 160 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
               Write(Resources.Titles.ResetProjectData);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Message\": \"");

            
            #line 161 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
               Write(Resources.BlockTexts.ResetProjectData);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ConfirmButton\": \"");

            
            #line 162 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                     Write(Resources.Labels.Delete);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"CheckBoxText\": \"");

            
            #line 163 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                  Write(Resources.InlineTexts.ResetProjectData);

            
            #line default
            #line hidden
// From confirmAnonymizeResources on, values go back through Html.Raw and are written without
// encoding, as in resources.
WriteLiteral("\"\r\n        };\r\n\r\n        var confirmAnonymizeResources = {\r\n            \"Titl" +
"e\": \"");

            
            #line 167 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
               // The title comes from Titles.AnonymizeRespondents. The Anonymize, AnonymizeCase,
               // AnonymizeCases and AnonymizeSelectedCases labels live only in resources and are
               // not repeated here.
               Write(Html.Raw(Resources.Titles.AnonymizeRespondents));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Message\": \"");

            
            #line 168 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
               Write(Html.Raw(Resources.BlockTexts.AnonymizeRespondents));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"CheckBoxText\": \"");

            
            #line 169 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                  Write(Html.Raw(Resources.InlineTexts.AnonymizeRespondentsConfirmation));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ConfirmButton\": \"");

            
            #line 170 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                     Write(Html.Raw(Resources.Labels.Anonymize));

            
            #line default
            #line hidden
WriteLiteral("\"\r\n        };\r\n\r\n        var hasA4SActive = ");

            
            #line 173 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                     // Worked example: when HasA4SActive is true, ToString() gives "True" and
                     // ToLower() gives "true". No quotes surround it, so script sees the boolean
                     // literal true, not a string; false becomes false the same way. Plain Write
                     // HTML-encodes, which leaves these letters unchanged.
                     Write(Model.HasA4SActive.ToString().ToLower());

            
            #line default
            #line hidden
// Closes the script element and ends the section delegate; nothing after this belongs to the
// scripts section.
WriteLiteral(";\r\n    </script>\r\n");

});

            
            #line default
            #line hidden
// The page body begins here. The outer div carries both the browse and v-browse classes and wraps
// the header and main content. The three popup templates further down sit outside it as siblings.
WriteLiteral("\r\n<div");

WriteLiteral(" class=\"browse v-browse\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" id=\"main-header\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

// Html.Partial renders _MainHeader with this page's Model and ViewData and returns the markup as
// an MvcHtmlString, so Write outputs it without encoding.
Write(Html.Partial("_MainHeader"));

WriteLiteral("\r\n        <div");

WriteLiteral(" class=\"toolbar\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

// Builds the Actions dropdown from six options, each with a label and an anonymous object whose
// class becomes that action's h- hook (@class because class is a C# keyword). Four options pass a
// boolean from the model. Example: CanUseDataProcessing true with IsInterviewerActive true gives
// false for validate sample, recompute time zones and reset project data. Find and replace gets
// true only when CanModify and CanFindAndReplace are both true. Case listings and export pass no
// boolean.
Write(Html.RenderButtonDropDown(
                        new[] { 
                            new ButtonDropDownOptionModel(
                                Resources.Titles.FindAndReplaceCode, 
                                Model.CanModify && Model.CanFindAndReplace, 
                                new { 
                                    @class = "h-replaceCodes"
                                }),
                            new ButtonDropDownOptionModel(
                                Resources.Titles.CaseListings, 
                                new { 
                                    @class = "h-caseListing" 
                                }),
                            new ButtonDropDownOptionModel(
                                Resources.Labels.ExportToExcel, 
                                new { 
                                    @class = "h-export button-export" 
                                }),
                            new ButtonDropDownOptionModel(
                                Resources.Titles.ValidateSampleDNC, 
                                Model.CanUseDataProcessing && !Model.IsInterviewerActive, 
                                new { 
                                    @class = "h-validateSample" 
                                }),
                            new ButtonDropDownOptionModel(
                                Resources.Titles.RecomputeTimeZones, 
                                Model.CanUseDataProcessing && !Model.IsInterviewerActive, 
                                new { 
                                    @class = "h-recompute" 
                                }),
                            new ButtonDropDownOptionModel(
                                Resources.Titles.ResetProjectData,
                                Model.CanUseDataProcessing && !Model.IsInterviewerActive, 
                                new {
                                    @class = "h-reset"
                                })
                        }, 
                        Resources.Labels.Actions, 
                        "h-browse-menu button-group-actions"));

            
            #line default
            #line hidden
// Closes the toolbar and the header. The main content with the hidden fields, filter panel and
// table follows.
WriteLiteral("\r\n        </div>\r\n    </div>\r\n\r\n    <div");

WriteLiteral(" class=\"main-content\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

// HiddenFor emits a hidden input named ProjectId. Like the other input helpers, it takes the value
// from ModelState when the request posted one and from the model otherwise, so a posted value wins
// over Model.ProjectId.
Write(Html.HiddenFor(x => x.ProjectId));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("        ");

// StratumId is written the same way; a null value produces an empty value attribute rather than an
// error.
Write(Html.HiddenFor(x => x.StratumId));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("        ");

// Criterion is emitted here as a hidden field and is also passed to the case filter child action
// below, so the page carries the same value in both places at render time.
Write(Html.HiddenFor(x => x.Criterion));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n        <div");

// The filter panel is a collapsible section box with three parts: a header with a right-pointing
// caret and the Filter label, a content div that starts hidden, and a footer with a summary and
// buttons.
WriteLiteral(" class=\"case-filter-container section-box collapsible\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"section-header\"");

WriteLiteral(">\r\n                <span");

WriteLiteral(" class=\"fa fa-fw fa-caret-right\"");

// The Filter label uses plain Write, so it is HTML-encoded text, unlike the Html.Raw values in the
// scripts section.
WriteLiteral("></span>");

            
            #line 252 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                    Write(Resources.Labels.Filter);

            
            #line default
            #line hidden
WriteLiteral("\r\n            </div>\r\n            <div");

// The content div starts with the hidden class. The filter form loaded into it is present in the
// page but not shown until that class is removed.
WriteLiteral(" class=\"section-content callbackcasefilter hidden\"");

WriteLiteral(">\r\n");

            
            #line 254 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                
            
            #line default
            #line hidden
            
            #line 254 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
           // RenderAction runs the _CaseFilter action of CaseFilters as a child request and writes
           // its result straight into the output here, between the surrounding literals. The route
           // values tie the filter to this project: entityType "Project", entityId from
           // Model.ProjectId, the current Criterion, and filterType Browse. An exception in the
           // child action surfaces here and stops the rest of this page from rendering.
           Html.RenderAction("_CaseFilter", "CaseFilters", new { 
                entityType = "Project", 
                entityId = Model.ProjectId,
                criterion = Model.Criterion,
                filterType = CaseFilterTypeEnum.Browse
            });

            
            #line default
            #line hidden
WriteLiteral("\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"section-footer clearfix\"");

WriteLiteral(">\r\n                <div");

// The summary div is written empty, and v-createFilterMessage holds only the CreateFilterMessage
// text. This class fills neither with filter data.
WriteLiteral(" class=\"title v-caseFilterSummary\"");

WriteLiteral("></div>\r\n                <div");

WriteLiteral(" style=\"text-align: center;\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"link-button v-createFilterMessage\"");

WriteLiteral(">");

            
            #line 264 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                                                                                // CreateFilterMessage is also plain Write and sits
                                                                                // in a centred div inside the footer.
                                                                                Write(Resources.InlineTexts.CreateFilterMessage);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                </div>\r\n                <div");

// The Clear and Apply buttons sit inside a div with the hidden class, so they are not visible on
// first render.
WriteLiteral(" class=\"buttons hidden\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"link-button h-clearFilter\"");

WriteLiteral(">");

            
            #line 266 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                                                                         Write(Resources.Labels.ClearFilter);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                    <div");

WriteLiteral(" class=\"button primary h-applyFilter\"");

WriteLiteral(">");

            
            #line 267 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                                                                       Write(Resources.Labels.ApplyFilter);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                </div>\r\n            </div>\r\n        </div>\r\n\r\n        <" +
"div");

// The table container is written empty; the page emits no rows or headers for it.
WriteLiteral(" class=\"h-browse-table\"");

WriteLiteral("></div>\r\n\r\n");

WriteLiteral("        ");

// LocationOptions is written verbatim through Html.Raw, so whatever the model builds appears here
// as HTML elements rather than as visible text.
Write(Html.Raw(Model.LocationOptions));

WriteLiteral("\r\n    </div>\r\n</div>\r\n\r\n<div");

// First popup template, hidden on load. It holds a checkbox, a span whose text lives only in its
// data-label attribute, and a text box for a number of days.
WriteLiteral(" id=\"uploadToA4S\"");

WriteLiteral(" class=\"basic-popup-message hidden\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"move-to-panel flex-section small\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"ui-control-container clear clearfix \"");

WriteLiteral(">\r\n            <input");

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" class=\"v-autoDeleteDays\"");

WriteLiteral(" />\r\n            <span");

WriteLiteral(" id=\"nbDaysLabel\"");

WriteLiteral(" class=\"v-nbDaysLabel requiredField\"");

// The AutoDeleteTransferedCases text goes into the data-label attribute through Html.Raw, so it is
// not attribute-encoded. The span's own content is written empty.
WriteLiteral(" data-label=\"");

            
            #line 288 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                                                                           Write(Html.Raw(Resources.InlineTexts.AutoDeleteTransferedCases));

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral("></span><br /><br />\r\n            <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" class=\"short v-nbDays\"");

// The days box is written disabled, and nothing in this class enables it.
WriteLiteral(" disabled=\"disabled\"");

WriteLiteral(" />&nbsp;");

            
            #line 291 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                                                                                                      // Days is lowercased with the current culture before
                                                                                                      // writing. Because ToLower is called on the resource
                                                                                                      // value, a null there would throw
                                                                                                      // NullReferenceException, unlike the plain Write
                                                                                                      // calls, which write nothing for null.
                                                                                                      Write(Resources.Labels.Days.ToLower());

            
            #line default
            #line hidden
WriteLiteral("\r\n        </div>\r\n    </div>\r\n</div>\r\n\r\n<div");

// Second popup template. Its three radios choose which filtered cases apply: all of them (checked
// by default), the first N, or N picked at random, with N typed into the box beside the radio.
WriteLiteral(" id=\"activateContainer\"");

WriteLiteral(" class=\"basic-popup-message hidden\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"move-to-panel flex-section small\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"ui-control-container clear clearfix \"");

WriteLiteral(">\r\n            <input");

WriteLiteral(" type=\"radio\"");

// The shared name filterType makes these three radios one group, so only one can be checked; the
// selected value is All, First or Random.
WriteLiteral(" name=\"filterType\"");

WriteLiteral(" value=\"All\"");

WriteLiteral(" checked=\"checked\"");

WriteLiteral(" />");

            
            #line 300 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                                                                             // The All radio's text is Labels.AllFilteredCases,
                                                                             // encoded by plain Write.
                                                                             Write(Resources.Labels.AllFilteredCases);

            
            #line default
            #line hidden
WriteLiteral("<br />\r\n            <input");

WriteLiteral(" type=\"radio\"");

WriteLiteral(" name=\"filterType\"");

WriteLiteral(" value=\"First\"");

WriteLiteral(" />");

            
            #line 301 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                                                                           // First has its label before the count box and
                                                                           // FilteredCases after it, so the row reads as First,
                                                                           // then the number, then the filtered-cases text.
                                                                           Write(Resources.Labels.First);

            
            #line default
            #line hidden
WriteLiteral("<input");

WriteLiteral(" type=\"text\"");

// The count box carries FilteredCases twice, once in data-text and once as the visible text after
// it. It is a plain text input; only the integer and tiny-inline classes mark it as numeric, so
// the browser itself accepts any characters.
WriteLiteral(" class=\"firstFiltered tiny-inline integer\"");

WriteLiteral(" data-text=\"");

            
            #line 301 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                                                                                                                                            Write(Resources.Labels.FilteredCases);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(" />");

            
            #line 301 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                                                                                                                                                                      Write(Resources.Labels.FilteredCases);

            
            #line default
            #line hidden
WriteLiteral("<br />\r\n            <input");

WriteLiteral(" type=\"radio\"");

WriteLiteral(" name=\"filterType\"");

WriteLiteral(" value=\"Random\"");

WriteLiteral(" /><input");

WriteLiteral(" type=\"text\"");

// The Random radio has no label of its own. Its count box follows it directly, and the
// RandomlySelectedCases text appears both in data-text and after the box.
WriteLiteral(" class=\"randomFiltered tiny-inline integer\"");

WriteLiteral(" data-text=\"");

            
            #line 302 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                                                                                                                                                   Write(Resources.Labels.RandomlySelectedCases);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(" />");

            
            #line 302 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                                                                                                                                                                                Write(Resources.Labels.RandomlySelectedCases);

            
            #line default
            #line hidden
WriteLiteral("<br />\r\n        </div><br />\r\n    </div>\r\n</div>\r\n\r\n<div");

// Third popup template, hidden on load. It has the same three filterType radios as
// activateContainer, then an assignType pair, then an agent name field.
WriteLiteral(" id=\"assignContainer\"");

WriteLiteral(" class=\"basic-popup-message hidden\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"move-to-panel flex-section small\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"ui-control-container clear clearfix \"");

WriteLiteral(">\r\n            <input");

WriteLiteral(" type=\"radio\"");

WriteLiteral(" name=\"filterType\"");

WriteLiteral(" value=\"All\"");

WriteLiteral(" checked=\"checked\"");

WriteLiteral(" />");

            
            #line 309 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                                                                             // Same radio set as activateContainer, with All
                                                                             // again marked checked in its own markup.
                                                                             Write(Resources.Labels.AllFilteredCases);

            
            #line default
            #line hidden
WriteLiteral("<br />\r\n            <input");

WriteLiteral(" type=\"radio\"");

WriteLiteral(" name=\"filterType\"");

WriteLiteral(" value=\"First\"");

WriteLiteral(" />");

            
            #line 310 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                                                                           Write(Resources.Labels.First);

            
            #line default
            #line hidden
WriteLiteral("<input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" class=\"firstFiltered tiny-inline integer\"");

WriteLiteral(" data-text=\"");

            
            #line 310 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                                                                                                                                            Write(Resources.Labels.FilteredCases);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(" />");

            
            #line 310 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                                                                                                                                                                      Write(Resources.Labels.FilteredCases);

            
            #line default
            #line hidden
WriteLiteral("<br />\r\n            <input");

WriteLiteral(" type=\"radio\"");

WriteLiteral(" name=\"filterType\"");

WriteLiteral(" value=\"Random\"");

WriteLiteral(" /><input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" class=\"randomFiltered tiny-inline integer\"");

WriteLiteral(" data-text=\"");

            
            #line 311 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                                                                                                                                                   Write(Resources.Labels.RandomlySelectedCases);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(" />");

            
            #line 311 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                                                                                                                                                                                Write(Resources.Labels.RandomlySelectedCases);

            
            #line default
            #line hidden
WriteLiteral("<br />\r\n        </div><br />\r\n        <div");

WriteLiteral(" class=\"ui-control-container clear clearfix \"");

WriteLiteral(">\r\n            <br />\r\n            <input");

WriteLiteral(" type=\"radio\"");

WriteLiteral(" name=\"assignType\"");

// Assign and Unassign are labelled Select and None. Neither is checked, so until one is chosen the
// assignType group has no value.
WriteLiteral(" value=\"Assign\"");

WriteLiteral(" />");

            
            #line 314 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                                                                             Write(Resources.Labels.Select);

            
            #line default
            #line hidden
WriteLiteral("\r\n            <input");

WriteLiteral(" type=\"radio\"");

WriteLiteral(" name=\"assignType\"");

WriteLiteral(" value=\"Unassign\"");

WriteLiteral(" />");

            
            #line 315 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                                                                               // The Unassign radio is labelled Labels.None,
                                                                               // encoded by plain Write.
                                                                               Write(Resources.Labels.None);

            
            #line default
            #line hidden
WriteLiteral("\r\n        </div><br />\r\n        <div");

// The agent section has a label marked requiredField and a plain text box with class v-agentList.
// The box starts empty.
WriteLiteral(" class=\"ui-control-container clear clearfix v-agentSection\"");

WriteLiteral(">\r\n            <span");

WriteLiteral(" id=\"agentLabel\"");

WriteLiteral(" class=\"label requiredField\"");

WriteLiteral(">");

            
            #line 317 "..\..\Projects\Project36\mysurvey\Areas\Project\Views\Data\Browse.cshtml"
                                                     // AgentName labels the text box below. The span's id
                                                     // agentLabel, like every id this class writes,
                                                     // appears only once in the markup it emits.
                                                     Write(Resources.Labels.AgentName);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n            <div");

WriteLiteral(" class=\"inputField\"");

WriteLiteral(">\r\n                <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" class=\"v-agentList\"");

// Closes the agent section and the assignContainer popup, which is the last output Execute writes.
WriteLiteral(" />\r\n            </div>\r\n        </div>\r\n    </div>\r\n</div>");

        }
    }
}
#pragma warning restore 1591
