/*
 * Renders one script element that loads localized text into the browser-side questionnaire editor,
 * so client code can show labels, tooltips, confirmation prompts and validation errors in the
 * user's language. Execute alternates between two kinds of call. WriteLiteral calls emit fixed
 * JavaScript punctuation and key names, and Write calls each emit one resource string, so every
 * value sits between a literal ending in an opening quote and a literal starting with a closing
 * quote. The boolean model only switches one entry between two texts. A loop over the
 * RandomizationPattern enum adds an array of value and label pairs, and two small extra objects
 * follow the main map.
 */
#pragma warning disable 1591

namespace ASP
{
    #line hidden

    using System;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    
        using Evsano.API.Enums;
        using Resources;
    
    #nullable restore
    /// <summary>
    /// View page whose Model is a bool, and the page reads it in one place only, the
    /// CopyActionsFrom entry. Html, Model, Context, Write and WriteLiteral all come from the
    /// WebViewPage base class, and all output goes to the page's writer in the order Execute calls
    /// them.
    /// </summary>
    public class _Page_Areas_Survey_Views_Questionnaire__QuestionnaireResources_cshtml : System.Web.Mvc.WebViewPage<
#nullable restore
bool
#line default
#line hidden
#nullable disable
    >
    {
        #line hidden

                /// <summary>
                /// Casts the request's HttpApplication to global_asax on every access. The cast
                /// throws InvalidCastException if the running application object is of another
                /// type. Execute never reads this property.
                /// </summary>
                protected global_asax ApplicationInstance => ((global_asax)this.Context.ApplicationInstance);
        
        /// <summary>
        /// Writes the whole script in one pass from top to bottom and keeps no state between
        /// renders. Output order is call order, so each WriteLiteral must supply exactly the
        /// quotes, commas and braces that the Write calls next to it depend on.
        /// </summary>
        public override void Execute()
        {
WriteLiteral("<script");

// Marks the body as JavaScript. The element is not closed until the last literal in Execute, so
// every write in between lands inside the script.
WriteLiteral(" type=\"text/javascript\"");

// The truthiness test means that if questionnaireEditor is declared but null, undefined or
// otherwise falsy, none of the assignments below run. If the name is not declared at all, the
// browser throws a ReferenceError here, so the script that defines questionnaireEditor must run
// before this one. The object literal opened here replaces any existing resources object as a
// whole; it does not merge into it.
WriteLiteral(">\r\n\r\n    if (questionnaireEditor) {\r\n        questionnaireEditor.resources = {\r\n            \"Action_Branc" +
"hTo\": \"");

            
            #nullable restore
            // Write HTML-encodes plain strings, so characters such as <, >, & and double quotes in
            // a translation reach the script as entity text like &quot; instead of raw characters.
            // Browsers do not entity-decode script content, so the editor receives those sequences
            // as they are. Because of the encoding, a quote in the text cannot end the surrounding
            // JavaScript string.
            Write(Resources.Types.BranchTo);

            
            #line default
            #line hidden
            
            #nullable disable

// Every literal after the first value has the same shape. It starts with the closing quote and
// comma of the previous entry and ends with the next key and its opening quote. Adding an entry
// means adding one literal of this shape plus one Write call. Leaving out either piece unbalances
// the object literal, and the whole script then fails to parse.
WriteLiteral("\",\r\n            \"Action_ComputeVariable\": \"");

            
            #nullable restore
            // The Action_ keys take their text from Resources.Types. The randomization labels near
            // the end are looked up by enum member name in the same class.
            Write(Resources.Types.ComputeVariable);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"Action_ExitSurvey\": \"");

            
            #nullable restore
            Write(Resources.Types.ExitSurvey);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"Action_PanelistReward\": \"");

            
            #nullable restore
            Write(Resources.Types.PanelistReward);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"Action_Selection\": \"");

            
            #nullable restore
            Write(Resources.Types.Selection);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"Action_SendEmail\": \"");

            
            #nullable restore
            Write(Resources.Types.SendEmail);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"Action_SetLoopRow\": \"");

            
            #nullable restore
            Write(Resources.Types.SetLoopRow);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"Action_SetPanelistData\": \"");

            
            #nullable restore
            Write(Resources.Types.SetPanelistData);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"Action_SetVariableValue\": \"");

            
            #nullable restore
            Write(Resources.Types.SetVariableValue);

            
            #line default
            #line hidden
            
            #nullable disable

// JavaScript ignores the space before the colon, so this key behaves exactly like its neighbours.
WriteLiteral("\",\r\n            \"Action_MobileAudioRecording\" : \"");

            
            #nullable restore
            Write(Resources.Types.MobileAudioRecording);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"PointsReward\": \"");

            
            #nullable restore
            // The key (PointsReward) and the resource property (ActionPointsReward) differ. The
            // client looks entries up by the JavaScript key, so renaming a key changes what the
            // editor must ask for, while renaming the resource property only affects this line.
            Write(Resources.InlineTexts.ActionPointsReward);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"AddEditRowsAndColumns\": \"");

            
            #nullable restore
            // The same AddEditRowsAndColumns resource is written again later under
            // Button_AddEditRowsAndColumns, so the two keys always carry identical text, and
            // changing the resource changes both.
            Write(Resources.Labels.AddEditRowsAndColumns);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"AddEditMultiple\": \"");

            
            #nullable restore
            Write(Resources.Labels.AddEditMultiple);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"AddImage\": \"");

            
            #nullable restore
            Write(Resources.Labels.AddImage);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"AddQuestionRequiresBlock\": \"");

            
            #nullable restore
            // Text comes from several resource classes. Validation messages come from
            // Resources.ErrorMessages, short labels from Resources.Labels, titles from
            // Resources.Titles, and longer prose from Resources.InlineTexts or
            // Resources.BlockTexts. The key alone does not reveal the source class, so check the
            // Write call before editing a translation.
            Write(Resources.ErrorMessages.AddQuestionRequiresBlock);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"AddToLibrary\": \"");

            
            #nullable restore
            Write(Resources.InlineTexts.AddQuestionToLibrary);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"BlockNameRequired\": \"");

            
            #nullable restore
            Write(Resources.ErrorMessages.BlockNameRequired);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"BlockEditor_EmptyName\": \"");

            
            #nullable restore
            // The BlockEditor_ prefix exists only in the key. The value is the shared EmptyName
            // message, and InvalidName on the next entry works the same way.
            Write(Resources.ErrorMessages.EmptyName);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"BlockEditor_InvalidName\": \"");

            
            #nullable restore
            Write(Resources.ErrorMessages.InvalidName);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"BlocksCount\": \"");

            
            #nullable restore
            // No formatting happens on this page. Each value is written exactly as the resource
            // stores it, apart from encoding, so any count or name shown next to it has to be
            // inserted by the client.
            Write(Resources.Titles.BlocksCount);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"Button_AddEditRows\": \"");

            
            #nullable restore
            Write(Resources.Labels.AddEditRows);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"Button_AddEditRowsAndColumns\": \"");

            
            #nullable restore
            Write(Resources.Labels.AddEditRowsAndColumns);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"Cancel\": \"");

            
            #nullable restore
            Write(Resources.Labels.Cancel);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"Confirm\": \"");

            
            #nullable restore
            Write(Resources.Labels.Confirm);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"CardHideIf\": \"");

            
            #nullable restore
            Write(Resources.InlineTexts.CardHideIf);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"CategoryHideIf\": \"");

            
            #nullable restore
            Write(Resources.InlineTexts.CategoryHideIf);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"CategoryRequired\": \"");

            
            #nullable restore
            Write(Resources.ErrorMessages.CategoryRequired);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"ChangeQuestionMultiToSingle\": \"");

            
            #nullable restore
            Write(Resources.Titles.ChangeQuestionMultiToSingle);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"ChangeQuestionMultiToSingleCheck\": \"");

            
            #nullable restore
            Write(Resources.InlineTexts.ChangeQuestionMultiToSingleCheck);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"ChangeQuestionMultiToSingleConfirmation\": \"");

            
            #nullable restore
            // Html.Raw wraps the text so that Write outputs it without HTML encoding. Markup such
            // as tags in this confirmation reaches the editor as real markup. In exchange, the
            // resource text must already be valid inside a double-quoted JavaScript string, with
            // no bare double quotes and no line breaks.
            Write(Html.Raw(Resources.InlineTexts.ChangeQuestionMultiToSingleConfirmation));

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"ChangeQuestionGridToMultiConfirmation\": \"");

            
            #nullable restore
            // Takes the same raw path as the previous entry. Writing it through plain Write
            // instead would turn any markup in the text into visible entity sequences.
            Write(Html.Raw(Resources.InlineTexts.ChangeQuestionGridToMultiConfirmation));

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"ChoiceCodeIsRequired\": \"");

            
            #nullable restore
            Write(Resources.ErrorMessages.ChoiceCodeIsRequired);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"ChoiceListEditor_DisableColumns\": \"");

            
            #nullable restore
            Write(Resources.Labels.DisableColumns);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"CreatePanelistDefinition\": \"");

            
            #nullable restore
            Write(Resources.Labels.CreatePanelistDefinition);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"CopyActionsFrom\": \"");

            
            #nullable restore
            // This is the only place the bool Model is used. When it is true the value is the
            // CopyActionsFrom text, and when it is false the value is the CopyRulesFrom text. The
            // key is CopyActionsFrom in both cases, so the client reads one key and needs no
            // branch of its own.
            Write(Model ? Resources.InlineTexts.CopyActionsFrom : Resources.InlineTexts.CopyRulesFrom);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"CopySelectedQuestions\": \"");

            
            #nullable restore
            Write(Resources.Titles.CopySelectedQuestions);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"CopyNumberRequired\": \"");

            
            #nullable restore
            Write(Resources.ErrorMessages.CopyNumberRequired);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"Delete\": \"");

            
            #nullable restore
            Write(Resources.Labels.Delete);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"DeleteAction\": \"");

            
            #nullable restore
            Write(Resources.Titles.DeleteAction);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"DeleteBlock\": \"");

            
            #nullable restore
            Write(Resources.Titles.DeleteBlock);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"DeleteBlockCheck\": \"");

            
            #nullable restore
            Write(Resources.InlineTexts.DeleteBlockCheck);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"DeleteItems\": \"");

            
            #nullable restore
            Write(Resources.Titles.DeleteItems);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"DeleteItemsCheck\": \"");

            
            #nullable restore
            // DeleteItemsCheck is filled from DeleteItemsConfirmation, not from a resource of the
            // same name. This differs from DeleteBlockCheck and DeleteQuestionCheck around it,
            // which map to same-named resources.
            Write(Resources.InlineTexts.DeleteItemsConfirmation);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"DeletePageBreak\": \"");

            
            #nullable restore
            Write(Resources.Titles.DeletePageBreak);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"DeleteQuestion\": \"");

            
            #nullable restore
            Write(Resources.Titles.DeleteQuestion);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"DeleteQuestionCheck\": \"");

            
            #nullable restore
            Write(Resources.InlineTexts.DeleteQuestionCheck);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"DeleteQuestionsConfirmation\": \"");

            
            #nullable restore
            // This confirmation is written raw while DeleteQuestionCheck above is encoded, so the
            // two texts follow different rules. Markup renders in this one, but in
            // DeleteQuestionCheck it shows as entity text.
            Write(Html.Raw(Resources.InlineTexts.DeleteQuestionsConfirmation));

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"DeleteSkipLogic\": \"");

            
            #nullable restore
            Write(Resources.Titles.DeleteSkipLogic);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"DeleteStyle\": \"");

            
            #nullable restore
            Write(Resources.Titles.DeleteStyle);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"DontRenameVariables\": \"");

            
            #nullable restore
            // DontRenameVariables is written raw, but RenameVariables later in the map is encoded,
            // so the two paired options do not accept the same kinds of characters in their text.
            Write(Html.Raw(Resources.Labels.DontRenameVariables));

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"EditorField_Color\": \"");

            
            #nullable restore
            Write(Resources.Labels.Color);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"EditorField_GridOpenEnd_AnswerCode\": \"");

            
            #nullable restore
            // The EditorField_GridOpenEnd_ keys from here through the DisplayIf entry all draw on
            // Resources.Labels. ColumnTitle on the next entry reuses the OpenEnd label that
            // SectionTitle_OpenEnd also uses, so those two keys share one text.
            Write(Resources.Labels.OpenEndAnswerCode);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"EditorField_GridOpenEnd_ColumnTitle\": \"");

            
            #nullable restore
            Write(Resources.Labels.OpenEnd);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"EditorField_GridOpenEnd_EnforceOpenEnd\": \"");

            
            #nullable restore
            Write(Resources.Labels.OpenEndRequired);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"EditorField_GridOpenEnd_Height\": \"");

            
            #nullable restore
            Write(Resources.Labels.OpenEndHeight);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"EditorField_GridOpenEnd_MaxLength\": \"");

            
            #nullable restore
            Write(Resources.Labels.OpenEndMaxLength);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"EditorField_GridOpenEnd_MinLength\": \"");

            
            #nullable restore
            Write(Resources.Labels.OpenEndMinLength);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"EditorField_GridOpenEnd_RowTitle\": \"");

            
            #nullable restore
            Write(Resources.Labels.OpenEndRowTitle);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"EditorField_GridOpenEnd_Type\": \"");

            
            #nullable restore
            Write(Resources.Labels.OpenEndType);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"EditorField_GridOpenEnd_Variable\": \"");

            
            #nullable restore
            Write(Resources.Labels.OpenEndVariable);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"EditorField_GridOpenEnd_Width\": \"");

            
            #nullable restore
            Write(Resources.Labels.OpenEndWidth);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"EditorField_GridOpenEnd_Lines\": \"");

            
            #nullable restore
            Write(Resources.Labels.Lines);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"EditorField_GridOpenEnd_Size\": \"");

            
            #nullable restore
            Write(Resources.Labels.Size);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"EditorField_GridOpenEnd_Size_Small\": \"");

            
            #nullable restore
            // The four size captions (Small, Medium, Large and Full) are written as separate
            // entries with no grouping, so a client that needs the list of sizes builds it from
            // these four keys.
            Write(Resources.Labels.SmallSize);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"EditorField_GridOpenEnd_Size_Medium\": \"");

            
            #nullable restore
            Write(Resources.Labels.MediumSize);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"EditorField_GridOpenEnd_Size_Large\": \"");

            
            #nullable restore
            Write(Resources.Labels.LargeSize);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"EditorField_GridOpenEnd_Size_Full\": \"");

            
            #nullable restore
            Write(Resources.Labels.FullSize);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"EditorField_GridOpenEnd_DisplayIf_UseDisableInstead\": \"");

            
            #nullable restore
            Write(Resources.Labels.OpenEndDisplayIfUseDisable);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"EditorField_MergeCells\": \"");

            
            #nullable restore
            Write(Resources.Labels.MergeCells);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"EditorField_MergeLeftLabel\": \"");

            
            #nullable restore
            Write(Resources.Labels.MergeLeftLabel);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"EditorField_MergeRightLabel\": \"");

            
            #nullable restore
            Write(Resources.Labels.MergeRightLabel);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"EditorField_RowAnswerRequired\": \"");

            
            #nullable restore
            Write(Resources.Labels.RowAnswerRequired);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"EditorField_RowDisableRandomization\": \"");

            
            #nullable restore
            Write(Resources.Labels.RowDisableRandomization);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"EditorField_RowType\": \"");

            
            #nullable restore
            Write(Resources.Labels.RowType);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"EditorField_UpdateCodes\": \"");

            
            #nullable restore
            Write(Resources.Labels.UpdateCodes);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"EditorField_UseChoiceTexts\": \"");

            
            #nullable restore
            Write(Resources.Labels.UseChoiceTexts);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"EditorField_UpdateNames\": \"");

            
            #nullable restore
            Write(Resources.Labels.UpdateNames);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"EditText\": \"");

            
            #nullable restore
            // EditText is filled from the ClickToEdit label, another case where the key and the
            // resource name differ.
            Write(Resources.Labels.ClickToEdit);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"EmailTo\": \"");

            
            #nullable restore
            // EmailTo is emitted raw, so markup in it reaches the editor unchanged. SendRequestTo,
            // later in the map, goes through encoding instead.
            Write(Html.Raw(Resources.Labels.EmailTo));

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"EmptyPipingText\": \"");

            
            #nullable restore
            Write(Resources.Labels.EmptyPipingText);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"ErrorDetractorsLowerThanPromoters\" : \"");

            
            #nullable restore
            // Several error keys from here onward put a space before the colon. JavaScript ignores
            // the space, so these keys resolve like every other key.
            Write(Resources.ErrorMessages.DetractorsLowerThanPromoters);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"ErrorDuplicateVariableNames\" : \"");

            
            #nullable restore
            Write(Resources.ErrorMessages.DuplicateVariableNames);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"ErrorEmailAddressInvalid\" : \"");

            
            #nullable restore
            Write(Resources.ErrorMessages.EmailAddressInvalid);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"ErrorEmailListInvalid\" : \"");

            
            #nullable restore
            Write(Resources.ErrorMessages.EmailListInvalid);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"ErrorFieldIsRequired\" : \"");

            
            #nullable restore
            Write(Resources.ErrorMessages.FieldIsRequired);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"ErrorMessage_SetPanelistActionMissingAttribute\": \"");

            
            #nullable restore
            // Error texts use three key styles: an Error prefix, an ErrorMessage_ prefix, and bare
            // names such as NameRequired or CopyNumberRequired. Client lookups must use the exact
            // spelling shown here, because nothing maps one style onto another.
            Write(Resources.ErrorMessages.SetPanelistActionMissingAttribute);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"ErrorMessage_SetPanelistActionNoAttribute\": \"");

            
            #nullable restore
            Write(Resources.ErrorMessages.SetPanelistActionNoAttribute);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"ErrorUrlIsInvalid\" : \"");

            
            #nullable restore
            Write(Resources.ErrorMessages.UrlIsInvalid);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"ErrorVariableInvalidSyntax\" : \"");

            
            #nullable restore
            Write(Resources.ErrorMessages.VariableInvalidSyntax);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"ErrorDisableDateInvalid\": \"");

            
            #nullable restore
            Write(Resources.ErrorMessages.DisableDateInvalid);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"ErrorMessageRequestTimeout\": \"");

            
            #nullable restore
            // The key ErrorMessageRequestTimeout is generic, but its text comes from
            // RequestTimeoutExecUrl. Any client code that uses this key for other timeouts will
            // show this same message.
            Write(Resources.ErrorMessages.RequestTimeoutExecUrl);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"InvalidDefaultValue\": \"");

            
            #nullable restore
            Write(Resources.ErrorMessages.InvalidDefaultValue);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"Loading\": \"");

            
            #nullable restore
            // The key Loading is filled from LoadingActionText.
            Write(Resources.InlineTexts.LoadingActionText);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"LoopTo\": \"");

            
            #nullable restore
            Write(Resources.Labels.LoopTo);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"MaxRequiredAnswersLowerThanMin\": \"");

            
            #nullable restore
            // The answer-count messages from here on are plain encoded text with no numbers filled
            // in. Any limit the editor shows alongside them must come from the client.
            Write(Resources.ErrorMessages.MaxRequiredAnswersLowerThanMin);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"MinRequiredAnswersHigherThanCards\": \"");

            
            #nullable restore
            Write(Resources.ErrorMessages.MinRequiredAnswersHigherThanCards);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"MaxAllowedAnswersHigherThanCards\": \"");

            
            #nullable restore
            Write(Resources.ErrorMessages.MaxAllowedAnswersHigherThanCards);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"MaxValueLowerThanMinValue\": \"");

            
            #nullable restore
            Write(Resources.ErrorMessages.MaxValueLowerThanMinValue);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"MaxValueRequired\": \"");

            
            #nullable restore
            Write(Resources.ErrorMessages.MaxValueRequired);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"MessageAddLinkedAnswersInstruction\": \"");

            
            #nullable restore
            // This key has no underscore after Message, unlike the Message_ keys that follow, and
            // the client must use this exact spelling. The value is raw, so markup in the
            // instruction is kept.
            Write(Html.Raw(Resources.InlineTexts.AddLinkedAnswersInstruction));

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"Message_AddMultipleAnswerInstruction\": \"");

            
            #nullable restore
            Write(Resources.InlineTexts.AddMultipleAnswerInstruction);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"Message_GridChoicePrefix\": \"");

            
            #nullable restore
            // The Message_Grid prefixes (Choice, Column and Row) and the row type names (Title,
            // Variable and Text) are single generic labels. Each is written once, and combining
            // them with a number or a name is left to the editor.
            Write(Resources.Labels.Choice);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"Message_GridColumnPrefix\": \"");

            
            #nullable restore
            Write(Resources.Labels.Column);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"Message_GridRowTypeTitle\": \"");

            
            #nullable restore
            Write(Resources.Labels.Title);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"Message_GridRowTypeVariable\": \"");

            
            #nullable restore
            Write(Resources.Labels.Variable);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"Message_GridRowTypeText\": \"");

            
            #nullable restore
            Write(Resources.Labels.Text);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"Message_GridRowPrefix\": \"");

            
            #nullable restore
            Write(Resources.Labels.Row);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"Message_NoDisabledColumnsSelected\": \"");

            
            #nullable restore
            Write(Resources.Labels.NoneSelection);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"Message_TranslationDesync\": \"");

            
            #nullable restore
            // TranslationDesync comes from Resources.BlockTexts but goes through plain Write.
            // Unlike the BlockTexts entries near the end, it is HTML-encoded.
            Write(Resources.BlockTexts.TranslationDesync);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"MinValueRequired\": \"");

            
            #nullable restore
            Write(Resources.ErrorMessages.MinValueRequired);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"MoveQuestionTo\": \"");

            
            #nullable restore
            Write(Resources.InlineTexts.MoveQuestionTo);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"MoveSelectedQuestions\": \"");

            
            #nullable restore
            Write(Resources.Titles.MoveSelectedQuestions);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"MorphSameQuestionTypes\": \"");

            
            #nullable restore
            Write(Resources.ErrorMessages.MorphSameQuestionTypes);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"NameInvalidSyntax\": \"");

            
            #nullable restore
            Write(Resources.ErrorMessages.NameInvalidSyntax);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"NameRequired\": \"");

            
            #nullable restore
            Write(Resources.ErrorMessages.NameRequired);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"NoAnswerValueRequired\": \"");

            
            #nullable restore
            Write(Resources.ErrorMessages.NoAnswerValueRequired);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"ChoiceIsRequired\": \"");

            
            #nullable restore
            Write(Resources.ErrorMessages.ChoiceIsRequired);

            
            #line default
            #line hidden
            
            #nullable disable

// OpenEndType_Column uses the OpenEndDisplayColumn label. It sits apart from the other open-end
// keys but is written the same way.
WriteLiteral("\",\r\n            \"OpenEndType_Column\": \"");

            
            #nullable restore
            Write(Resources.Labels.OpenEndDisplayColumn);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"PendingChanges\": \"");

            
            #nullable restore
            Write(Resources.Titles.PendingChanges);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"QuestionAddedToLibrary\": \"");

            
            #nullable restore
            Write(Resources.InlineTexts.QuestionAddedToLibrary);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"QuestionsAddedToLibrary\": \"");

            
            #nullable restore
            Write(Resources.InlineTexts.QuestionsAddedToLibrary);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"QuestionnaireEditor_BlockTotal\": \"");

            
            #nullable restore
            Write(Resources.InlineTexts.BlockTotal);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"QuestionnaireEditor_MoveQuestionTo\": \"");

            
            #nullable restore
            // This key repeats the MoveQuestionTo resource that is already written under the
            // shorter key MoveQuestionTo, so both keys always hold the same text.
            Write(Resources.InlineTexts.MoveQuestionTo);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"QuestionnaireTotal\": \"");

            
            #nullable restore
            Write(Resources.InlineTexts.QuestionnaireTotal);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"QuestionNameIsRequired\": \"");

            
            #nullable restore
            Write(Resources.ErrorMessages.QuestionNameIsRequired);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"RandomizeStartQuestionError\": \"");

            
            #nullable restore
            Write(Resources.ErrorMessages.RandomizeStartQuestionError);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"RandomizeEndQuestionError\": \"");

            
            #nullable restore
            Write(Resources.ErrorMessages.RandomizeEndQuestionError);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"RenameVariables\": \"");

            
            #nullable restore
            Write(Resources.Labels.RenameVariables);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"SectionTitle_AskLogic\": \"");

            
            #nullable restore
            // Every SectionTitle_ key takes its value from Resources.Labels, and all of them are
            // encoded. SectionTitle_OpenEnd below shares the OpenEnd label with
            // EditorField_GridOpenEnd_ColumnTitle.
            Write(Resources.Labels.AskLogic);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"SectionTitle_ColumnHideIf\": \"");

            
            #nullable restore
            Write(Resources.Labels.ColumnHideIf);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"SectionTitle_HideIf\": \"");

            
            #nullable restore
            Write(Resources.Labels.HideIf);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"SectionTitle_OpenEnd\": \"");

            
            #nullable restore
            Write(Resources.Labels.OpenEnd);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"SectionTitle_OpenEndDisplayIf\": \"");

            
            #nullable restore
            Write(Resources.Labels.OpenEndDisplayIf);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"SectionTitle_RowHideIf\": \"");

            
            #nullable restore
            Write(Resources.Labels.RowHideIf);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"SectionTitle_Settings\": \"");

            
            #nullable restore
            Write(Resources.Labels.Settings);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"SectionTitle_SkipLogic\": \"");

            
            #nullable restore
            Write(Resources.Labels.SkipLogic);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"SelectionHasBeenDefined\": \"");

            
            #nullable restore
            // SelectionHasBeenDefined is raw, so markup in it is kept. Its text must also contain
            // no bare double quotes or line breaks.
            Write(Html.Raw(Resources.Labels.SelectionHasBeenDefined));

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"SendRequestTo\": \"");

            
            #nullable restore
            Write(Resources.Labels.SendRequestTo);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"SetPanelistDataDefinition\": \"");

            
            #nullable restore
            Write(Resources.Labels.SetPanelistDataDefinition);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"SplitBlockTitle\": \"");

            
            #nullable restore
            Write(Resources.Labels.SplitBlock);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"Tooltip_DeleteColumn\": \"");

            
            #nullable restore
            // The Tooltip_ entries are plain encoded labels for the row and column actions. Each
            // key maps one-to-one to a Labels resource of a similar name.
            Write(Resources.Labels.DeleteColumn);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"Tooltip_DeleteRow\": \"");

            
            #nullable restore
            Write(Resources.Labels.DeleteRow);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"Tooltip_EditColumn\": \"");

            
            #nullable restore
            Write(Resources.Labels.EditColumn);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"Tooltip_EditColumnLogic\": \"");

            
            #nullable restore
            Write(Resources.Labels.EditColumnLogic);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"Tooltip_EditRow\": \"");

            
            #nullable restore
            Write(Resources.Labels.EditRow);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"Tooltip_EditRowLogic\": \"");

            
            #nullable restore
            Write(Resources.Labels.EditRowLogic);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"Tooltip_MoveDown\": \"");

            
            #nullable restore
            Write(Resources.Labels.MoveDown);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"Tooltip_MoveUp\": \"");

            
            #nullable restore
            Write(Resources.Labels.MoveUp);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"UnsavedChangesForLogic\": \"");

            
            #nullable restore
            // Both unsaved-changes texts are written raw from BlockTexts, the class with the
            // longer prose. They must contain no raw line breaks, because a double-quoted
            // JavaScript string cannot span lines.
            Write(Html.Raw(Resources.BlockTexts.UnsavedChangesForLogic));

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"UnsavedChangesQuestionnaire\": \"");

            
            #nullable restore
            Write(Html.Raw(Resources.BlockTexts.UnsavedChangesQuestionnaire));

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"VariableNameRequired\": \"");

            
            #nullable restore
            Write(Resources.ErrorMessages.VariableNameIsRequired);

            
            #line default
            #line hidden
            
            #nullable disable

// Closes VariableNameRequired and opens RandomizationPatterns. This is the only entry whose value
// is an array of objects rather than a string. For that reason the literal after the loop begins
// with ] instead of a closing quote.
WriteLiteral("\",\r\n            \"RandomizationPatterns\": [\r\n");

            
            #nullable restore
            #line 392 "C:\Agent_dir_acuity_worker_2\_work\5\s\Survey\Evsano.Web.Admin.Surveys\Areas\Survey\Views\Questionnaire\_QuestionnaireResources.cshtml"
                 // Visits every member of RandomizationPattern in the order Enum.GetValues returns
                 // them, which is ascending by underlying value rather than declaration order. If
                 // the enum had no members, the output would be just [ followed by ], giving an
                 // empty array.
                 foreach (RandomizationPattern x in Enum.GetValues(typeof(RandomizationPattern)))
                {

#line default
#line hidden
#nullable disable

// Indentation only. It puts each pattern on its own line in the page source.
WriteLiteral("                ");

// Value is written without surrounding quotes, so the script reads whatever ToValueString returns
// as a bare JavaScript literal. That result still passes through HTML encoding.
WriteLiteral(" { \"Value\": ");

            
            #nullable restore
            #line 394 "C:\Agent_dir_acuity_worker_2\_work\5\s\Survey\Evsano.Web.Admin.Surveys\Areas\Survey\Views\Questionnaire\_QuestionnaireResources.cshtml"
                         // ToValueString must be an extension method, since enum types cannot
                         // declare instance methods. Its result fills the Value field directly.
                         Write(x.ToValueString());

#line default
#line hidden
#nullable disable

WriteLiteral(", \"Label\": \"");

            
            #nullable restore
            #line 394 "C:\Agent_dir_acuity_worker_2\_work\5\s\Survey\Evsano.Web.Admin.Surveys\Areas\Survey\Views\Questionnaire\_QuestionnaireResources.cshtml"
                                                        // Looks up the label by the member's name,
                                                        // x.ToString(), in the ResourceManager of
                                                        // Resources.Types, which uses the current UI
                                                        // culture. For example, a member named Random needs
                                                        // a Types resource named Random. If no such entry
                                                        // exists, GetString returns null and the label gets
                                                        // no text. The output is raw, so the resource must
                                                        // be valid inside a double-quoted JavaScript string.
                                                        Write(Html.Raw(Resources.Types.ResourceManager.GetString(x.ToString())));

#line default
#line hidden
#nullable disable

// Every element, including the last, ends with a comma. JavaScript accepts a trailing comma before
// ] and adds no element for it. Two members therefore yield [ {…}, {…}, ], an array of length two.
WriteLiteral("\" }, ");

// Adds a line break between elements. It affects only the page source, not the parsed array.
WriteLiteral("\r\n");

            
            #nullable restore
            #line 395 "C:\Agent_dir_acuity_worker_2\_work\5\s\Survey\Evsano.Web.Admin.Surveys\Areas\Survey\Views\Questionnaire\_QuestionnaireResources.cshtml"
                }

#line default
#line hidden
#nullable disable

// Closes the array and starts the next entry. This literal begins with ] because the array has no
// quoted value to end.
WriteLiteral("],\r\n            \"CopySelectedQuestion\": \"");

            
            #nullable restore
            // CopySelectedQuestion (singular) is a separate title from CopySelectedQuestions
            // (plural) written earlier, and the client picks one of them by key.
            Write(Resources.Titles.CopySelectedQuestion);

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"Message_AddMultipleAnswerInstructionManually\": \"");

            
            #nullable restore
            // All the Message_AddMultipleAnswer entries from here on go through Html.Raw. Each
            // instruction text may hold markup, and each must be valid inside a double-quoted
            // JavaScript string.
            Write(Html.Raw(Resources.InlineTexts.AddMultipleAnswerInstructionManually));

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"Message_AddMultipleAnswerInstructionAutomatically\": \"");

            
            #nullable restore
            Write(Html.Raw(Resources.InlineTexts.AddMultipleAnswerInstructionAutomatically));

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"Message_AddMultipleAnswerInstructionNamesManually\": \"");

            
            #nullable restore
            Write(Html.Raw(Resources.InlineTexts.AddMultipleAnswerInstructionNamesManually));

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"Message_AddMultipleAnswerInstructionNamesAutomatically\": \"");

            
            #nullable restore
            Write(Html.Raw(Resources.InlineTexts.AddMultipleAnswerInstructionNamesAutomatically));

            
            #line default
            #line hidden
            
            #nullable disable

// These keys have a space before the colon and none after it. The parser ignores both variations.
WriteLiteral("\",\r\n            \"Message_AddMultipleAnswerSelectInstruction\" :\"");

            
            #nullable restore
            Write(Html.Raw(Resources.InlineTexts.AddMultipleAnswerSelectInstruction));

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"Message_AddMultipleAnswerSelectInstructionNames\" :\"");

            
            #nullable restore
            Write(Html.Raw(Resources.InlineTexts.AddMultipleAnswerSelectInstructionNames));

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"Message_AddMultipleAnswerManuallyAssignCodes\" : \"");

            
            #nullable restore
            Write(Html.Raw(Resources.Labels.AddMultipleAnswerManuallyAssignCodes));

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"Message_AddMultipleAnswerAutomaticallyAssignCodes\" : \"");

            
            #nullable restore
            Write(Html.Raw(Resources.Labels.AddMultipleAnswerAutomaticallyAssignCodes));

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"Message_AddMultipleAnswerManuallyAssignNames\" : \"");

            
            #nullable restore
            Write(Html.Raw(Resources.Labels.AddMultipleAnswerManuallyAssignNames));

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"Message_AddMultipleAnswerAutomaticallyAssignNames\" : \"");

            
            #nullable restore
            Write(Html.Raw(Resources.Labels.AddMultipleAnswerAutomaticallyAssignNames));

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"CopyToBlock\" : \"");

            
            #nullable restore
            // The copy and move labels are raw as well. Plain words render the same either way, so
            // the raw path only matters if markup or special characters are added to these
            // resources.
            Write(Html.Raw(Resources.Labels.CopyToBlock));

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"MoveToBlock\" : \"");

            
            #nullable restore
            Write(Html.Raw(Resources.Labels.MoveToBlock));

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"Move\": \"");

            
            #nullable restore
            Write(Html.Raw(Resources.Labels.Move));

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"PlaceCopy\": \"");

            
            #nullable restore
            Write(Html.Raw(Resources.Labels.PlaceCopy));

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"SelectBlock\": \"");

            
            #nullable restore
            Write(Html.Raw(Resources.Labels.SelectBlock));

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"SelectQuestion\": \"");

            
            #nullable restore
            Write(Html.Raw(Resources.Labels.SelectQuestion));

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"ParseTextVariableInto\": \"");

            
            #nullable restore
            Write(Html.Raw(Resources.Labels.ParseTextVariableInto));

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"NoFileChosen\":\"");

            
            #nullable restore
            // NoFileChosen is the last entry of the resources object. The literal after it closes
            // the string and the object with no comma, so any entry added after this one must also
            // add a comma to that literal, or the object will not parse.
            Write(Html.Raw(Resources.Labels.NoFileChosen));

            
            #line default
            #line hidden
            
            #nullable disable

// Closes the main map and starts confirmRenameMultiVariablesResources, a separate object with
// Title, Message and CheckBoxText. It is assigned as its own property of questionnaireEditor, not
// nested under resources, and it replaces any earlier value of that property.
WriteLiteral("\"\r\n        };\r\n\r\n        questionnaireEditor.confirmRenameMultiVariablesResources" +
" = {\r\n            \"Title\": \"");

            
            #nullable restore
            // All three values in this object are written raw, so none of their resources may
            // contain bare double quotes or line breaks.
            Write(Html.Raw(Resources.Titles.QuestionRename));

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"Message\": \"");

            
            #nullable restore
            Write(Html.Raw(Resources.BlockTexts.QuestionRenameContainsMultiVariables));

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\",\r\n            \"CheckBoxText\": \"");

            
            #nullable restore
            Write(Html.Raw(Resources.InlineTexts.ConfirmRenameUnderlyingVariables));

            
            #line default
            #line hidden
            
            #nullable disable

// Ends the rename object and starts confirmOpenEndSettingsResources. That object carries only a
// Title, and it too replaces any earlier value of its property.
WriteLiteral("\"\r\n        };\r\n\r\n        questionnaireEditor.confirmOpenEndSettingsResources =" +
" {\r\n            \"Title\": \"");

            
            #nullable restore
            Write(Html.Raw(Resources.Titles.OpenEndSettings));

            
            #line default
            #line hidden
            
            #nullable disable

// Closes the last string, the object, the if block and the script element, in that order. It must
// stay the final write, because anything written after it would land outside the script.
WriteLiteral("\"\r\n        };\r\n    }\r\n</script>");

        }
    }
}
#pragma warning restore 1591
