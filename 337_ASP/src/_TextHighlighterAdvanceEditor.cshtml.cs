/*
 * Renders the editor panel for a text-highlighter question from a TextHighlighterAdvanceModel,
 * writing all markup to the page output in one pass. Fixed HTML goes out through WriteLiteral,
 * while model values and Resources.Labels texts go out through Write, which HTML-encodes strings.
 * The panel has a labelled editable field for the short text, a custom error message and three
 * response pop-up texts, plus a text input for stop words. Below that input is one element per
 * current stop word, each with a remove control. The stop words are read from the model once,
 * before any markup is written, and the loop that renders them uses that saved copy and its
 * length.
 */
using System;
using System.Web;
using System.Web.Helpers;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Html;
using System.Web.Routing;
using System.Web.Security;
using System.Web.UI;
namespace ASP
{
    /// <summary>
    /// Strongly typed view page. The MVC framework assigns Model before calling Execute, so every
    /// Model access below depends on that assignment.
    /// </summary>
    public class _Page_Areas_Survey_Views_Questionnaire_AdvanceEditors__TextHighlighterAdvanceEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.TextHighlighterAdvanceModel>
    {
        public _Page_Areas_Survey_Views_Questionnaire_AdvanceEditors__TextHighlighterAdvanceEditor_cshtml()
        {
        }
        /// <summary>
        /// Casts the running application object to global_asax. The cast throws
        /// InvalidCastException if the application object is another type.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Called by the view engine to produce the whole panel. Output order follows statement
        /// order exactly, so moving a Write call moves its text in the page.
        /// </summary>
        public override void Execute()
        {
                // Model.Stopwords must not be null. If it is, reading words.Length throws before
                // any markup is written.
                string[] words = Model.Stopwords;
                var len = words.Length;

WriteLiteral("\r\n\r\n");

WriteLiteral("<div");

WriteLiteral(" id=\"QuestionDivision\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

            
            #line 6 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_TextHighlighterAdvanceEditor.cshtml"
            Write(Resources.Labels.ShortText);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n        <div");

// The short-text field carries v-setting. The later editable fields carry v-translatableSetting
// instead.
WriteLiteral(" data-name=\"shortText\"");

WriteLiteral(" class=\"editable v-setting v-qeRichEditText\"");

WriteLiteral(">");

            
            #line 7 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_TextHighlighterAdvanceEditor.cshtml"
                                                               // Written encoded, so any tags stored in ShortText
                                                               // show as literal text rather than formatting.
                                                               Write(Model.ShortText);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n    </div>\r\n\r\n    <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

            
            #line 10 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_TextHighlighterAdvanceEditor.cshtml"
           Write(Resources.Labels.CustomErrorMessage);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n        <div");

WriteLiteral(" id=\"CustomErrorMessage\"");

WriteLiteral(" data-name=\"customErrorMessage\"");

WriteLiteral(" class=\"editable v-translatableSetting v-qeRichEditText\"");

WriteLiteral(">");

            
            #line 11 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_TextHighlighterAdvanceEditor.cshtml"
                                                                                                                           // Same encoding applies, and this div's id and
                                                                                                                           // data-name both identify the custom error message
                                                                                                                           // field.
                                                                                                                           Write(Model.CustomErrorMessage);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n    </div>\r\n\r\n    ");

WriteLiteral("\r\n\r\n    <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

            
            #line 17 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_TextHighlighterAdvanceEditor.cshtml"
          Write(Resources.Labels.ExcludeStopWords);

            
            #line default
            #line hidden
// This input has no name attribute, so a plain form post would not include its value.
WriteLiteral("</div>\r\n        <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" class=\"v-stopwords\"");

WriteLiteral(" />\r\n    </div>\r\n\r\n    <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">&nbsp</div>\r\n        <div");

WriteLiteral(" id=\"wordsSection\"");

WriteLiteral(" class=\"stop-words-section\"");

WriteLiteral(">\r\n");

            
            #line 22 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_TextHighlighterAdvanceEditor.cshtml"
            
            #line default
            #line hidden
            
            #line 22 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_TextHighlighterAdvanceEditor.cshtml"
              

                // With an empty array nothing is written here, and the wordsSection div stays
                // empty apart from whitespace.
                if (len > 0)
                {
                    // The index i is used both as the element id suffix and as the argument to the
                    // remove call. For example, the third word gets id word2 and onclick
                    // questionnaireEditor.removeStopWords(2);return false;. Because the index is
                    // positional, the id and the remove argument only match a word while the
                    // rendered order is unchanged.
                    for (int i = 0; i < len; i++)
                    {

            
            #line default
            #line hidden
WriteLiteral("                    <div");

// Builds the id attribute from parts. The literal "word" is flagged true and written as-is; i is
// flagged false and written as an encoded value.
WriteAttribute("id", Tuple.Create(" id=\"", 1514), Tuple.Create("\"", 1531)
, Tuple.Create(Tuple.Create("", 1519), Tuple.Create("word", 1519), true)
            
            #line 31 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_TextHighlighterAdvanceEditor.cshtml"
, Tuple.Create(Tuple.Create("", 1523), Tuple.Create<System.Object, System.Int32>(i
            
            #line default
            #line hidden
, 1523), false)
);

// This attribute uses single quotes, unlike most attributes in the panel; both forms are valid
// HTML.
WriteLiteral(" class=\'element-section stop-word\'");

WriteLiteral(">");

            
            #line 31 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_TextHighlighterAdvanceEditor.cshtml"
                                                                                  // The stop word text is encoded, so characters such
                                                                                  // as < or & show literally inside the element.
                                                                                  Write(words[i]);

            
            #line default
            #line hidden
WriteLiteral("<span");

WriteLiteral(" class=\"remove-word\"");

// The onclick handler passes the index to questionnaireEditor.removeStopWords. The trailing return
// false cancels the click's default action.
WriteAttribute("onclick", Tuple.Create(" onclick=\"", 1611), Tuple.Create("\"", 1680)
, Tuple.Create(Tuple.Create("", 1621), Tuple.Create("questionnaireEditor.removeStopWords(", 1621), true)
            
            #line 31 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_TextHighlighterAdvanceEditor.cshtml"
                                                                                                                   , Tuple.Create(Tuple.Create("", 1657), Tuple.Create<System.Object, System.Int32>(i
            
            #line default
            #line hidden
, 1657), false)
, Tuple.Create(Tuple.Create("", 1665), Tuple.Create(");return", 1665), true)
, Tuple.Create(Tuple.Create(" ", 1673), Tuple.Create("false;", 1674), true));

WriteLiteral("><i");

WriteLiteral(" class=\'fa fa-times\'");

// Closes the remove span and the word div, so each word element holds the word text followed by a
// times icon.
WriteLiteral("></i></span></div>\r\n");

            
            #line 32 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_TextHighlighterAdvanceEditor.cshtml"
                    }
                }

            
            #line default
            #line hidden
// Closes wordsSection and its container after the loop, whether or not any words were written.
WriteLiteral("        </div>\r\n    </div>\r\n\r\n    <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

            
            #line 40 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_TextHighlighterAdvanceEditor.cshtml"
           // The three response pop-up fields (title, text, delete) repeat the same pattern: a
           // resource label, then an editable translatable div whose id, data-name and encoded
           // content come from the matching model property.
           Write(Resources.Labels.ResponsePopUpTitle);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n        <div");

WriteLiteral(" id=\"ResponsePopUpTitle\"");

WriteLiteral(" data-name=\"responsePopUpTitle\"");

WriteLiteral(" class=\"editable v-translatableSetting v-qeRichEditText\"");

WriteLiteral(">");

            
            #line 41 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_TextHighlighterAdvanceEditor.cshtml"
                                                                                                                             Write(Model.ResponsePopUpTitle);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n    </div>\r\n\r\n    <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

            
            #line 44 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_TextHighlighterAdvanceEditor.cshtml"
           Write(Resources.Labels.ResponsePopUpText);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n        <div");

WriteLiteral(" id=\"ResponsePopUpText\"");

WriteLiteral(" data-name=\"responsePopUpText\"");

WriteLiteral(" class=\"editable v-translatableSetting v-qeRichEditText\"");

WriteLiteral(">");

            
            #line 45 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_TextHighlighterAdvanceEditor.cshtml"
                                                                                                                           Write(Model.ResponsePopUpText);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n    </div>\r\n\r\n    <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

            
            #line 48 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_TextHighlighterAdvanceEditor.cshtml"
           Write(Resources.Labels.ResponsePopUpDelete);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n        <div");

WriteLiteral(" id=\"ResponsePopUpDelete\"");

WriteLiteral(" data-name=\"responsePopUpDelete\"");

WriteLiteral(" class=\"editable v-translatableSetting v-qeRichEditText\"");

WriteLiteral(">");

            
            #line 49 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_TextHighlighterAdvanceEditor.cshtml"
                                                                                                                                Write(Model.ResponsePopUpDelete);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n    </div>\r\n\r\n    ");

// Closes the QuestionDivision div opened at the start, which wraps every section of the panel.
WriteLiteral("\r\n\r\n</div>");

        }
    }
}
#pragma warning restore 1591
