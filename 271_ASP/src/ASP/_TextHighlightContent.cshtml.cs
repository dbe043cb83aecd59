/*
 * Renders the text-highlight editor for a question: a toolbar with combine, add, ungroup and
 * remove buttons and two view tabs, followed by the highlightable text itself. The model supplies
 * parallel arrays, one entry per token, for the group flag, highlightable flag, token text and
 * choice code, plus an optional format string. When the format string is present, each Choice_
 * placeholder in it is replaced with the matching token's encoded text and the result is written
 * as raw HTML. Otherwise each non-blank token becomes its own span, whose attributes record its
 * flags and choice code for client-side editing.
 */
#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.Dynamic;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line 1 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_TextHighlightContent.cshtml"
    using Evsano;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_TextHighlightContent.cshtml"
    using TelvoTia;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_TextHighlightContent.cshtml"
    
    #line default
    #line hidden
    
    #line 5 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_TextHighlightContent.cshtml"
    using TelvoTia.Areas.Survey.Models;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_TextHighlightContent.cshtml"
    
    #line default
    #line hidden
    
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    
    #line 7 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_TextHighlightContent.cshtml"
    using Newtonsoft.Json;
    
    #line default
    #line hidden
    using System.Text.RegularExpressions;
    
    /// <summary>
    /// View page typed to TextHighlightContentModel. Every array read below comes from this Model,
    /// so a null model throws before the toolbar is written.
    /// </summary>
    public class _Page_Areas_Survey_Views_Questionnaire_ReservedControls__TextHighlightContent_cshtml : System.Web.Mvc.WebViewPage<TelvoTia.Areas.Survey.Models.TextHighlightContentModel>
    {
        public _Page_Areas_Survey_Views_Questionnaire_ReservedControls__TextHighlightContent_cshtml()
        {
        }
        /// <summary>
        /// Returns the running application object cast to global_asax; the cast throws if the
        /// application is of another type.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
WriteLiteral("\r\n");

            
            #line 10 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_TextHighlightContent.cshtml"
            
                // The arrays are parallel: index i in IsGroup, Highlightable, TokenText and
                // ChoiceCode always describes the same token.
                int[] ids = Model.Ids;
                string[] isGroup = Model.IsGroup;
                string[] highlightable = Model.Highlightable;
                string[] tokenTexts = Model.TokenText;
                // The token count comes from Ids alone. The loop below indexes the other four
                // arrays up to this count, so each of them must be at least as long as Ids, or the
                // loop throws IndexOutOfRangeException. Ids must be non-null even when the format
                // branch is taken, because its Length is read here first.
                int tokenLen = ids.Length;
                // A non-empty format string selects the placeholder branch below; a null or empty
                // one selects the per-token branch.
                string text = Model.HighlightContentFormat;
                String[] choiceCodes = Model.ChoiceCode;

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n<div");

WriteLiteral(" class=\"question-text ui-control-container v-textHighlightContentEditor\"");

WriteLiteral(">\r\n\r\n    <div");

WriteLiteral(" class=\"question-name ui-control-container\"");

WriteLiteral(" style=\"margin-right:0px; margin-bottom:0px;\"");

WriteLiteral(">\r\n\r\n        <button");

WriteLiteral(" type=\"button\"");

// The toolbar buttons carry only classes and localized labels. type="button" keeps a click from
// submitting an enclosing form.
WriteLiteral(" class=\"h-texthighlightCombineButton texthighlight-operation-combine-add\"");

WriteLiteral(">");

            
            #line 28 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_TextHighlightContent.cshtml"
                                                                                                                              Write(Resources.Labels.TextHighlightCombine);

            
            #line default
            #line hidden
WriteLiteral("</button>\r\n        <button");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"h-texthighlightAddButton texthighlight-operation-combine-add\"");

WriteLiteral(">");

            
            #line 29 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_TextHighlightContent.cshtml"
                                                                                                                      Write(Resources.Labels.TextHighlightAddHighlight);

            
            #line default
            #line hidden
WriteLiteral("</button>\r\n        <button");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"h-texthighlightUngroupButton texthighlight-operation-ungroup-remove\"");

WriteLiteral(">");

            
            #line 30 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_TextHighlightContent.cshtml"
                                                                                                                          Write(Resources.Labels.TextHighlightUngroup);

            
            #line default
            #line hidden
WriteLiteral("</button>\r\n        <button");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"h-texthighlightRemoveButton texthighlight-operation-ungroup-remove\"");

WriteLiteral(">");

            
            #line 31 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_TextHighlightContent.cshtml"
                                                                                                                          Write(Resources.Labels.TextHighlightRemoveHighlight);

            
            #line default
            #line hidden
WriteLiteral("</button>\r\n\r\n        <div");

WriteLiteral(" class=\"v-textHighlighter-views\"");

WriteLiteral(">\r\n            <button");

WriteLiteral(" class=\"h-highlighterTabs h-pureTextButton\"");

WriteLiteral(">");

            
            #line 34 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_TextHighlightContent.cshtml"
                                                                   Write(Resources.Labels.TextEditor);

            
            #line default
            #line hidden
WriteLiteral("</button>\r\n            <button");

WriteLiteral(" class=\"h-highlighterTabs h-highlightTextButton\"");

WriteLiteral(">");

            
            #line 35 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_TextHighlightContent.cshtml"
                                                                         Write(Resources.Labels.TextHighlighter);

            
            #line default
            #line hidden
WriteLiteral("</button>\r\n        </div>\r\n    </div>\r\n\r\n    <div");

// Both branches write their output inside this container, which starts with the highlighted class.
WriteLiteral(" class=\"v-textHighlighter-input highlighted\"");

WriteLiteral(">\r\n");

            
            #line 40 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_TextHighlightContent.cshtml"
            
                if (!string.IsNullOrEmpty(text))
                {
                    // Matches Choice_ followed greedily by letters, digits, underscores, hyphens,
                    // dots and whitespace. Because whitespace is allowed, a placeholder followed
                    // by a space and a word runs on into it: in "Choice_A1 is" the match is
                    // "Choice_A1 is", not "Choice_A1". A placeholder resolves only when it is
                    // followed directly by some other character, such as a comma or a tag.
                    string pattern = "Choice_[\\d\\w\\s\\-_.]+";
                    Regex rgx = new Regex(pattern);
                    // Replace calls the evaluator once for each match, left to right, and splices
                    // in whatever string it returns.
                    text = rgx.Replace(text, match =>
                    {
                        // Replace removes every occurrence of Choice_, not only the leading one,
                        // so a match like Choice_X_Choice_Y yields the code X_Y.
                        String choice = match.Value.Replace("Choice_", "");

                        // IndexOf returns the first index whose code equals the extracted text
                        // exactly, or -1, so with duplicate codes the earliest token wins.
                        // ChoiceCode must be non-null here, since IndexOf throws on a null array.
                        int indexof = Array.IndexOf(choiceCodes, choice);

                        // The upper bound covers ChoiceCode being longer than TokenText. A code
                        // that is not found, or is found at an index TokenText does not reach,
                        // leaves the placeholder in place. Example: codes {"A","B"} and texts
                        // {"Yes"} turn Choice_A into Yes and leave Choice_B as Choice_B.
                        if (indexof >= 0 && indexof < tokenTexts.Length)
                        {
                            // Token text is HTML-encoded before it is spliced in, so a character
                            // like < in a token shows as text even though the whole result is
                            // written raw below.
                            return HttpUtility.HtmlEncode(tokenTexts[indexof]);
                        }
                        else
                            return match.Value;
                    });
                    
            
            #line default
            #line hidden
            
            #line 62 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_TextHighlightContent.cshtml"
               // Html.Raw writes the result without encoding, so tags in the format string render
               // as markup; only the spliced token texts are escaped.
               Write(Html.Raw(text));

            
            #line default
            #line hidden
            
            #line 63 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_TextHighlightContent.cshtml"
                  
                }
                else
                {
                    // Per-token branch: one span per token in array order, each on its own line.
                    for (int i = 0; i < tokenLen; i++)
                    {
                        string groupVal = isGroup[i];
                        string val = highlightable[i];
                        string tokenTextString = tokenTexts[i];

                        // Tokens whose text is null, empty or whitespace are skipped, so there can
                        // be fewer spans than Ids.Length.
                        if (!string.IsNullOrWhiteSpace(tokenTextString))
                        {
                            // Flags are compared with the exact string "true", case-sensitively;
                            // anything else, including "True" or null, counts as false. Example:
                            // highlightable "true" with group "false" gives
                            // "v-questionEditableItem token", and highlightable "false" with group
                            // "true" gives "v-questionEditableItem ign merged-button".
                            string itemClass = "v-questionEditableItem"
                                + (val == "true" ? " token" : " ign")
                                + (groupVal == "true" ? " merged-button" : "");

                            // Grouped and ungrouped tokens get the same span, except that grouped
                            // ones also carry data-spaces=" ".
                            if (groupVal == "true")
                            {
                
            
            #line default
            #line hidden
WriteLiteral("                        <span");

// WriteAttribute encodes its value and leaves the attribute out when that value is null, so a null
// flag or code drops the attribute instead of writing it empty; the string "false" is still
// written.
WriteAttribute("class", Tuple.Create(" class=\"", 3253), Tuple.Create("\"", 3269)
            
            #line 78 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_TextHighlightContent.cshtml"
, Tuple.Create(Tuple.Create("", 3261), Tuple.Create<System.Object, System.Int32>(itemClass
            
            #line default
            #line hidden
, 3261), false)
);

WriteLiteral(" data-spaces=\" \"");

WriteAttribute("highlightable", Tuple.Create(" highlightable=\"", 3286), Tuple.Create("\"", 3316)
            
            #line 78 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_TextHighlightContent.cshtml"
                                                                                                          , Tuple.Create(Tuple.Create("", 3302), Tuple.Create<System.Object, System.Int32>(val
            
            #line default
            #line hidden
, 3302), false)
);

WriteAttribute("isgroup", Tuple.Create(" isgroup=\"", 3317), Tuple.Create("\"", 3335)
            
            #line 78 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_TextHighlightContent.cshtml"
                                                                                           , Tuple.Create(Tuple.Create("", 3327), Tuple.Create<System.Object, System.Int32>(groupVal
            
            #line default
            #line hidden
, 3327), false)
);

WriteAttribute("choicecode", Tuple.Create(" choicecode=\"", 3336), Tuple.Create("\"", 3368)
            
            #line 78 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_TextHighlightContent.cshtml"
                                                                                                               , Tuple.Create(Tuple.Create("", 3349), Tuple.Create<System.Object, System.Int32>(choiceCodes[i]
            
            #line default
            #line hidden
, 3349), false)
);

// Each rendered token starts with usermodified set to false and mappedchoicecode equal to its
// choicecode.
WriteLiteral(" usermodified=\"false\"");

WriteAttribute("mappedchoicecode", Tuple.Create(" mappedchoicecode=\"", 3390), Tuple.Create("\"", 3428)
            
            #line 78 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_TextHighlightContent.cshtml"
                                                                                                                                         , Tuple.Create(Tuple.Create("", 3409), Tuple.Create<System.Object, System.Int32>(choiceCodes[i]
            
            #line default
            #line hidden
, 3409), false)
);

WriteLiteral(">");

            
            #line 78 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_TextHighlightContent.cshtml"
                                                                                                                                             // Write HTML-encodes the token text as the span's
                                                                                                                                             // content.
                                                                                                                                             Write(tokenTextString);

WriteLiteral("</span>\r\n");

            
            #line 79 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_TextHighlightContent.cshtml"
                            }
                            else
                            {

                
            
            #line default
            #line hidden
// Ungrouped span: the same attributes in the same order as the grouped one, without data-spaces.
WriteLiteral("                        <span");

WriteAttribute("class", Tuple.Create(" class=\"", 3550), Tuple.Create("\"", 3566)
            
            #line 85 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_TextHighlightContent.cshtml"
, Tuple.Create(Tuple.Create("", 3558), Tuple.Create<System.Object, System.Int32>(itemClass
            
            #line default
            #line hidden
, 3558), false)
);

WriteAttribute("highlightable", Tuple.Create(" highlightable=\"", 3567), Tuple.Create("\"", 3597)
            
            #line 85 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_TextHighlightContent.cshtml"
                                                                                                       , Tuple.Create(Tuple.Create("", 3583), Tuple.Create<System.Object, System.Int32>(val
            
            #line default
            #line hidden
, 3583), false)
);

WriteAttribute("isgroup", Tuple.Create(" isgroup=\"", 3598), Tuple.Create("\"", 3616)
            
            #line 85 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_TextHighlightContent.cshtml"
                                                                                        , Tuple.Create(Tuple.Create("", 3608), Tuple.Create<System.Object, System.Int32>(groupVal
            
            #line default
            #line hidden
, 3608), false)
);

WriteAttribute("choicecode", Tuple.Create(" choicecode=\"", 3617), Tuple.Create("\"", 3649)
            
            #line 85 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_TextHighlightContent.cshtml"
                                                                                                            , Tuple.Create(Tuple.Create("", 3630), Tuple.Create<System.Object, System.Int32>(choiceCodes[i]
            
            #line default
            #line hidden
, 3630), false)
);

WriteLiteral(" usermodified=\"false\"");

WriteAttribute("mappedchoicecode", Tuple.Create(" mappedchoicecode=\"", 3671), Tuple.Create("\"", 3709)
            
            #line 85 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_TextHighlightContent.cshtml"
                                                                                                                                      , Tuple.Create(Tuple.Create("", 3690), Tuple.Create<System.Object, System.Int32>(choiceCodes[i]
            
            #line default
            #line hidden
, 3690), false)
);

WriteLiteral(">");

            
            #line 85 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_TextHighlightContent.cshtml"
                                                                                                                                          Write(tokenTextString);

WriteLiteral("</span>\r\n");

            
            #line 86 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_TextHighlightContent.cshtml"
                            }
                        }
                    }
                }

            
            #line default
            #line hidden
// Closes the input container and the outer editor div after either branch.
WriteLiteral("\r\n    </div>\r\n\r\n</div>\r\n");

        }
    }
}
#pragma warning restore 1591
