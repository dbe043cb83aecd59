/*
 * Builds an HTML report of the current respondent's recorded answers by walking the questionnaire
 * sequence in order and rendering each answered question with its title, text and answer values.
 * GetHtml drives a do-while loop over the respondent's question sequence. Questions are rendered
 * into a separate buffer writer, which is flushed into the main writer at every block boundary and
 * when the sequence ends, optionally wrapped in a block div. Loop blocks are either replayed once
 * per iteration by rewinding the sequence, or, when options.GroupLoopsByQuestion is set, each
 * question repeats itself for every iteration; the iteration number travels down as matrix and
 * replaces [$ROW] tokens. Question rendering dispatches on type to single-variable, grid or
 * multi-variable layouts, and all of them end in RenderQuestionVariable for the value itself,
 * while GetHtmlFile wraps the fragment in a full UTF-8 HTML document.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web.UI;
using Evsano.API.Entities;
using Evsano.API.Themes;
using Evsano.Data;
using Evsano.Framework;
using Evsano.Model.SAT.Enums;
using Evsano.Resources;
using Newtonsoft.Json;
using Torrira.SurveyEngine.BLL;
using Torrira.SurveyEngine.BLL.Context;
using Torrira.SurveyEngine.BLL.Reports;
using System.Web.Security.AntiXss;

namespace Torrira.SurveyEngine.Web.Rendering
{
    /// <summary>
    /// Keeps only the [$ROW] regex and a recall evaluator as instance state; project, theme,
    /// session and answer data are read from RespondentContext.Current on every call, so an
    /// instance needs an active respondent context whenever it renders.
    /// </summary>
    public class AnswersReportRenderer : IAnswersReportRenderer
    {
        /// <summary>
        /// Resolves recall expressions in titles, texts and image URLs after ApplyRecalls has put
        /// the loop iteration number in place of [$ROW].
        /// </summary>
        private RecallEvaluator recallEvaluator;
        /// <summary>
        /// Matches the literal token [$ROW] in any letter case, across line boundaries;
        /// ApplyRecalls replaces every match with the current loop iteration number.
        /// </summary>
        private Regex matrixRegex;

        public AnswersReportRenderer()
        {
            // The square brackets and the dollar sign are escaped, so the pattern matches the
            // exact text [$ROW] and nothing broader.
            this.matrixRegex = new Regex(@"(\[\$ROW\])", RegexOptions.IgnoreCase | RegexOptions.Multiline);
            this.recallEvaluator = new RecallEvaluator();
        }

        /// <summary>
        /// Returns the report body as an HTML fragment without html, head or body tags. When
        /// questionNames is non-null, only sequence questions whose names appear in it are
        /// rendered. Block, page-break and loop handling still follow the full sequence.
        /// </summary>
        public string GetHtml(Evsano.API.SurveyEngine.AnswersReportOptions options, IEnumerable<string> questionNames = null)
        {
            string[] excludedVariableNames;
            // Loads every stored answer for the session's respondent up front; when this comes
            // back null, the question loop is skipped and only the page frame, header and footer
            // are written.
            var answers = RespondentContext.Current.Project.Respondents.DataManager.GetAnswers(RespondentContext.Current.Session.RespondentId, false);
            using (var outputWriter = new System.IO.StringWriter())
            {
                var htmlWriter = new HtmlTextWriter(outputWriter);
                // Question markup is written here rather than to htmlWriter, so a whole block can
                // be wrapped in one questionBlock div when RenderBlockContent flushes it.
                var innerWriter = new HtmlTextWriter(new System.IO.StringWriter());

                // Write S1 Theme styling (internal project theme or theme file)
                this.WriteThemeCSS(htmlWriter, options);
                // HtmlTextWriter queues added attributes for the next RenderBeginTag, so the
                // width, float and class values added here land on the outermost div opened just
                // after. WriteThemeCSS runs first because its link and style tags would otherwise
                // consume these queued attributes.
                this.WriteHtmlFileMainDivStyle(htmlWriter);

                // Render main div element
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
                // The class attribute queued here belongs to the inner page background div, which
                // is nested inside the styled outer div.
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "pageBackground printPageBackground standard");
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);

                // Outer page header
                this.RenderPageHeader(htmlWriter, options);

                // Page content container
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "pageContentContainer");
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);

                // For UseS2 projects outside Live mode, a preview-mode message stands in for the
                // answers and no questions are rendered.
                if (RespondentContext.Current.Project.UseS2 && RespondentContext.Current.ProjectMode != Evsano.API.Enums.ProjectMode.Live)
                {
                    htmlWriter.Write(Resources.ErrorMessages.ViewResponsesPreviewMode);
                }
                else if (RespondentContext.Current.RespondentDataProvider != null && answers != null)
                {
                    // Variables listed here are ignored when deciding whether a question has an
                    // answer worth showing; a null setting becomes an empty list so the Contains
                    // check further down still works.
                    excludedVariableNames = RespondentContext.Current.Project.Settings.ViewResponsesExcludedVariableNames ?? new string[] { };
                    var provider = RespondentContext.Current.Project.GetQuestionnaireDataProvider();
                    // The sequence object is disposed once the walk ends; it is built from the
                    // project and the current session, so it reflects this respondent's path
                    // through the questionnaire.
                    using (var questionSequence = new BLL.SessionManagement.RespondentQuestionSequence(RespondentContext.Current.Project, RespondentContext.Current.Session, null))
                    {
                        // Walk state: currentBlockID and maxBlockSize describe the loop block
                        // being rendered, currentMatrix is the 1-based loop iteration passed to
                        // answer lookups, and hasContent records whether anything was written
                        // since the last break so that page breaks never stack. Questions met
                        // before any block use matrix 0.
                        var currentID = 0;
                        var currentBlockID = 0;
                        var maxBlockSize = 0;
                        var currentMatrix = 0;
                        var hasContent = false;

                        // Starts the walk from the beginning of the sequence.
                        questionSequence.Reset();
                        // Each pass handles one sequence item, which is a block marker, a question
                        // or a page break, and the loop stops as soon as the current item is the
                        // sequence end. Whatever is left in the buffer is flushed once more after
                        // the loop.
                        do
                        {
                            // Remembered so that the advance step can tell whether the current
                            // item changed to a different question during this pass.
                            currentID = questionSequence.Current == null ? 0 : questionSequence.Current.Id;
                            // A block marker closes the previous block: its buffered questions are
                            // flushed with the old matrix before the loop state changes.
                            if (questionSequence.Current is BLL.QuestionnaireManagement.SequenceBlock)
                            {
                                // Render any block content
                                this.RenderBlockContent(htmlWriter, innerWriter, options, maxBlockSize, currentMatrix);
                                hasContent = false;

                                // Check to see if we are re-entering a new matrix block
                                var block = questionSequence.Current as BLL.QuestionnaireManagement.SequenceBlock;
                                // A marker with the same id as the block in progress leaves the
                                // loop state untouched.
                                if (block.Id != currentBlockID)
                                {
                                    // When loops are replayed (not grouped) and iterations remain,
                                    // the walk jumps back to the previous block instead of moving
                                    // on. Example: block 5 has MaxLoopSize 3. Each time the next
                                    // block's marker is reached, currentMatrix goes 1→2 and then
                                    // 2→3, and the walk rewinds to block 5 each time. At 3 the
                                    // test fails, so the new block starts at iteration 1.
                                    if ((!options.GroupLoopsByQuestion) && (currentMatrix < maxBlockSize))
                                    {
                                        // add next loop matrix to questionnaire
                                        currentMatrix++;
                                        // Rewinds to the block whose questions were just rendered,
                                        // so the same questions are emitted again with the
                                        // incremented iteration number.
                                        questionSequence.MoveToBlock(currentBlockID);
                                    }
                                    else
                                    {
                                        // Adding block to questionnaire first time round
                                        currentMatrix = 1;
                                        // From here on, this block is the one in progress; with
                                        // grouping on, currentMatrix stays 1 for all of its
                                        // questions, and RenderQuestion loops over every iteration
                                        // itself.
                                        currentBlockID = block.Id;
                                        // Upper bound of iterations for the block; with a value of
                                        // 0 or 1 the replay test above is never true, so the block
                                        // is rendered once.
                                        maxBlockSize = block.MaxLoopSize;
                                    }
                                }

                                // Advances after every block marker, whether the walk continued
                                // forward or was just rewound.
                                questionSequence.MoveNext();
                            }
                            else
                            {
                                // render question
                                if (questionSequence.Current is BLL.QuestionnaireManagement.SequenceQuestion)
                                {
                                    // The sequence entry carries only the id and name; the full
                                    // question definition comes from the questionnaire data
                                    // provider.
                                    var sequenceQuestion = questionSequence.Current as BLL.QuestionnaireManagement.SequenceQuestion;

                                    // Check to see if we need to filter by question
                                    if ((questionNames != null) && !questionNames.Contains(sequenceQuestion.Name))
                                    {
                                        // Skip question
                                    }
                                    else
                                    {
                                        // Get IQuestion from current question
                                        var question = provider.GetQuestion(sequenceQuestion.Id);

                                        // Inactive or unknown questions are skipped. A question is
                                        // rendered when at least one counted variable has a
                                        // non-empty answer at currentMatrix, or when its type is
                                        // "Description". Counted variables are those not named in
                                        // the exclusion list and neither Data nor Computed. A Data
                                        // variable on a NetPromoter question with an open end also
                                        // counts, even if its name is excluded. Secured temporary
                                        // variables never count. With grouped loops, this check
                                        // uses iteration 1 only.
                                        if ((question != null) && (question.Active))
                                        {
                                            // Only render question if it has an answer, or is a description or data variable with open end in net promoter question
                                            if (question.Variables.Where(v => !(excludedVariableNames.Contains(v.Name, StringComparer.InvariantCultureIgnoreCase) || v.VariableTypeEnum == Evsano.API.Enums.VariableType.Data || v.VariableTypeEnum == Evsano.API.Enums.VariableType.Computed) || (v.VariableTypeEnum == Evsano.API.Enums.VariableType.Data && v.Question?.Type?.Name == QuestionTypes.NetPromoter.ToString() && v.HasOpenEnd)).Where(x => !x.IsSecuredTemporaryVariable).Select(v => answers.GetAnswer(v.Name, currentMatrix)).Any(a => a != null && !a.IsEmpty) || question.Type.Name == "Description")
                                            {
                                                // Renders into the block buffer, not the page
                                                // writer; the content appears only when the buffer
                                                // is flushed at the next block marker or at the end.
                                                this.RenderQuestion(innerWriter, options, answers, question, maxBlockSize, currentMatrix);
                                                hasContent = true;
                                                // An automatic break after the question resets
                                                // hasContent, so a page-break item that follows
                                                // right away does not add a second rule.
                                                if (question.Block.AutoPageBreakAfterQuestion && options.DisplayPageBreaks)
                                                {
                                                    this.RenderPageBreak(innerWriter);
                                                    hasContent = false;
                                                }
                                            }
                                        }
                                    }
                                }
                                // render question break
                                else if ((questionSequence.Current is BLL.QuestionnaireManagement.SequencePageBreak) && (options.DisplayPageBreaks) && hasContent)
                                {
                                    // An explicit page break is drawn only when something was
                                    // rendered since the last break, so no break appears at the
                                    // start of a block or after another break.
                                    this.RenderPageBreak(innerWriter);
                                    hasContent = false;
                                }
                                // scroll to next question
                                if (((questionSequence.Current is BLL.QuestionnaireManagement.SequenceQuestion) == false) || (currentID == questionSequence.Current.Id))
                                {
                                    // Runs for every non-question item, and for a question whose
                                    // id still matches the one captured at the start of the pass.
                                    // If the current item became a different question during the
                                    // pass, the walk does not advance, so that question is handled
                                    // on the next pass rather than skipped.
                                    questionSequence.MoveNext();
                                }
                            }
                        }
                        while (!(questionSequence.Current is BLL.QuestionnaireManagement.SequenceEnd));

                        // Render last block content
                        this.RenderBlockContent(htmlWriter, innerWriter, options, maxBlockSize, currentMatrix);
                    }
                }

                // Close page content container
                htmlWriter.RenderEndTag();

                // Clear div
                RenderHtmlTagWithContent(htmlWriter, HtmlTextWriterTag.Div, "clear");

                // Render page footer
                this.RenderPageFooter(htmlWriter, options);
                // Closes the page background div and then the outermost styled div; the content
                // container was closed earlier, just after the loop.
                htmlWriter.RenderEndTag();
                htmlWriter.RenderEndTag();

                // Return string
                return outputWriter.ToString();
            }
        }

        /// <summary>
        /// Produces a standalone HTML file as UTF-8 bytes: a head with a charset meta tag and the
        /// inline responses.css print styles, then the GetHtml fragment as the body.
        /// </summary>
        public byte[] GetHtmlFile(Evsano.API.SurveyEngine.AnswersReportOptions options, IEnumerable<string> questionNames = null)
        {
            using (System.IO.StringWriter baseOutputWriter = new System.IO.StringWriter())
            {
                var baseHtmlWriter = new HtmlTextWriter(baseOutputWriter);
                baseHtmlWriter.RenderBeginTag(HtmlTextWriterTag.Html);
                baseHtmlWriter.RenderBeginTag(HtmlTextWriterTag.Head);
                // Written as raw text because HtmlTextWriter has no tag value for meta; the
                // charset matches the UTF-8 encoding used for the returned bytes.
                baseHtmlWriter.WriteLine("<meta charset=\"UTF-8\">");

                // The style tag gets an empty class because RenderHtmlTagWithContent always adds
                // one; the CSS file is read from disk on every call.
                RenderHtmlTagWithContent(baseHtmlWriter, HtmlTextWriterTag.Style, string.Empty, this.GetPrintCssContents());

                baseHtmlWriter.RenderEndTag();
                baseHtmlWriter.RenderBeginTag(HtmlTextWriterTag.Body);

                baseHtmlWriter.Write(this.GetHtml(options, questionNames));

                baseHtmlWriter.RenderEndTag();
                baseHtmlWriter.RenderEndTag();

                // The whole document is built in memory as a string before it is encoded, so the
                // byte array is only returned once the document is complete.
                return Encoding.UTF8.GetBytes(baseOutputWriter.ToString());
            }
        }

        /// <summary>
        /// Only queues attributes, for the next tag opened on htmlWriter, and only for non-UseS2
        /// projects that have a current theme. Width and float come from the theme's PageSetup
        /// properties. Example: width "800" becomes width:800px. Float "none" centres the div with
        /// margin 0px auto, and any other float value is passed through unchanged.
        /// </summary>
        private void WriteHtmlFileMainDivStyle(HtmlTextWriter htmlWriter)
        {
            if ((RespondentContext.Current.Project.ThemeManager.UseS2 == false) && (RespondentContext.Current.Project.ThemeManager.CurrentTheme != null))
            {
                // For legacy themes populate width from xml
                var themeManager = new ThemeManager(RespondentContext.Current.Project.ThemeManager.CurrentTheme, false);
                var properties = themeManager.GetThemeProperties(Evsano.API.Enums.ThemeElementType.PageSetup);

                // Width
                int width;
                // A width that is missing or not an integer adds no width style at all.
                if ((properties.GetPropertyValue("width") != null) && (int.TryParse(properties.GetPropertyValue("width"), out width)))
                {
                    htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.Width, width.ToString() + "px");
                }

                // Float
                var floatValue = properties.GetPropertyValue("float");
                if (floatValue == "none")
                {
                    htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.Margin, "0px auto");
                }
                else
                {
                    htmlWriter.AddStyleAttribute("float", floatValue);
                }

                // Both class calls go to the same pending attribute list; the center and tooltip
                // flags only add classes and never remove any.
                if (RespondentContext.Current.Project.ThemeManager.CurrentTheme.CenterQuestions)
                {
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "centerQuestions");
                }

                if (RespondentContext.Current.Project.ThemeManager.CurrentTheme.TooltipsVisible == false)
                {
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "hideTooltips");
                }
            }
        }

        /// <summary>
        /// Non-UseS2 projects get the theme renderer's output plus an optional style tag holding
        /// the theme's custom CSS. UseS2 projects instead get two font links and three CSS rules
        /// built from theme settings. Those setting values are concatenated directly into the CSS
        /// text.
        /// </summary>
        private void WriteThemeCSS(HtmlTextWriter htmlWriter, Evsano.API.SurveyEngine.AnswersReportOptions options)
        {
            // Render theme CSS
            var scope = RespondentContext.Current.Project.ThemeManager;
            if (scope.UseS2 == false)
            {
                var theme = scope.CurrentTheme;
                if (theme != null)
                {
                    htmlWriter.Write(WebPageThemeRenderer.Instance.Render(theme, options.Language, RespondentContext.Current.Project.Settings.Language, false));
                }

                if (theme != null && string.IsNullOrWhiteSpace(theme.CustomCSS) == false)
                {
                    RenderHtmlTagWithContent(htmlWriter, HtmlTextWriterTag.Style, string.Empty, theme.CustomCSS);
                }
            }
            else
            {
                // Each setting is fetched by name from the theme manager. The variants feed
                // GetFontWeight and GetFontStyle, and the sizes are written with a px suffix.
                var themeTextFont = scope.GetThemeSetting("TextFont");
                var themeTextFontSize = scope.GetThemeSetting("TextFontSize");
                var themeTextFontVariant = scope.GetThemeSetting("TextFontVariant");
                var themeTextAlign = scope.GetThemeSetting("TextTextAlign");
                var themeTitleFont = scope.GetThemeSetting("TitleFont");
                var themeTitleFontSize = scope.GetThemeSetting("TitleFontSize");
                var themeTitleFontVariant = scope.GetThemeSetting("TitleFontVariant");
                var themeTitleTextAlign = scope.GetThemeSetting("TitleTextAlign");

                // Text font
                this.RenderGoogleFont(htmlWriter, themeTextFont);

                // Title font
                this.RenderGoogleFont(htmlWriter, themeTitleFont);

                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Style);

                // Example: TextFontSize "14" and TextFontVariant "700italic" give font-size: 14px;
                // font-weight: 700; font-style: italic for the body.
                htmlWriter.Write("body { font-size: " + themeTextFontSize + "px; font-family: '" + themeTextFont + "'; font-weight: " + this.GetFontWeight(themeTextFontVariant) + "; font-style: " + this.GetFontStyle(themeTextFontVariant) + "; }");
                htmlWriter.Write(".questionTitleContainer { text-align: " + themeTitleTextAlign + "; font-size: " + themeTitleFontSize + "px; font-family: '" + themeTitleFont + "'; font-weight: " + this.GetFontWeight(themeTitleFontVariant) + "; font-style: " + this.GetFontStyle(themeTitleFontVariant) + "; }");
                htmlWriter.Write(".questionTextContainer { text-align: " + themeTextAlign + "; }");

                htmlWriter.RenderEndTag();
            }
        }

        /// <summary>
        /// Turns a font variant string into a CSS weight by removing "italic" and "regular".
        /// Examples: "700italic" gives "700", "300" stays "300", and "regular" or "italic" leave
        /// nothing, so "400" is returned. A null or blank variant also gives "400".
        /// </summary>
        private string GetFontWeight(string variant)
        {
            if (string.IsNullOrWhiteSpace(variant) == false)
            {
                var weight = variant.Replace("italic", string.Empty).Replace("regular", string.Empty);
                if (string.IsNullOrWhiteSpace(weight) == false)
                {
                    return weight;
                }
            }

            return "400";
        }

        /// <summary>
        /// Gives "italic" when the variant contains that word anywhere, else "normal". Example:
        /// "500italic" gives italic, and "500" gives normal.
        /// </summary>
        private string GetFontStyle(string variant)
        {
            if (variant.Contains("italic"))
            {
                return "italic";
            }
            else
            {
                return "normal";
            }
        }

        /// <summary>
        /// Emits a stylesheet link to the Google Fonts CSS service for one family, requesting all
        /// 18 weight and italic variants. Example: family F becomes
        /// family=F:100,100i,200,…,900,900i&amp;display=swap. The family name goes into the URL
        /// without encoding.
        /// </summary>
        private void RenderGoogleFont(HtmlTextWriter htmlWriter, string family)
        {
            var variants = new string[] { "100", "100i", "200", "200i", "300", "300i", "400", "400i", "500", "500i", "600", "600i", "700", "700i", "800", "800i", "900", "900i" };
            var url = family + ":" + string.Join(",", variants);
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Rel, "stylesheet");
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Href, "https://fonts.googleapis.com/css?family=" + url + "&display=swap");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Link);
            htmlWriter.RenderEndTag();
        }

        /// <summary>
        /// Reads Styles/responses.css under the application base directory. File.ReadAllText throws
        /// if the file is missing, which makes GetHtmlFile fail.
        /// </summary>
        private string GetPrintCssContents()
        {
            return System.IO.File.ReadAllText(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Styles", "responses.css"));
        }

        /// <summary>
        /// Shared helper for a single element with a class and content. The content is written with
        /// Write(object), unencoded, so callers that pass answer values or open ends run them
        /// through AntiXssEncoder.HtmlEncode first. An empty class name still produces a class
        /// attribute.
        /// </summary>
        private void RenderHtmlTagWithContent(HtmlTextWriter writer, HtmlTextWriterTag tag, string classNames, object content = null)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Class, classNames);
            writer.RenderBeginTag(tag);
            writer.Write(content);
            writer.RenderEndTag();
        }

        /// <summary>
        /// The header appears only when the theme exists, marks the header as visible, and returns
        /// non-blank text for the report language; project language is passed alongside, presumably
        /// as the fallback choice inside the theme manager.
        /// </summary>
        private void RenderPageHeader(HtmlTextWriter writer, Evsano.API.SurveyEngine.AnswersReportOptions options)
        {
            if ((RespondentContext.Current.Project.ThemeManager.CurrentTheme != null) && RespondentContext.Current.Project.ThemeManager.CurrentTheme.PageHeaderVisible)
            {
                var text = RespondentContext.Current.Project.ThemeManager.GetThemeText(Evsano.API.Enums.ThemeDefaultTextItem.PageHeader, options.Language, RespondentContext.Current.Project.Settings.Language);
                if (string.IsNullOrWhiteSpace(text) == false)
                {
                    RenderHtmlTagWithContent(writer, HtmlTextWriterTag.Div, "pageHeader", text);
                }
            }
        }

        /// <summary>
        /// Same visibility rules as the header; the footer text sits in a span inside a div that
        /// also carries the "clear" class.
        /// </summary>
        private void RenderPageFooter(HtmlTextWriter writer, Evsano.API.SurveyEngine.AnswersReportOptions options)
        {
            if ((RespondentContext.Current.Project.ThemeManager.CurrentTheme != null) && RespondentContext.Current.Project.ThemeManager.CurrentTheme.PageFooterVisible)
            {
                var text = RespondentContext.Current.Project.ThemeManager.GetThemeText(Evsano.API.Enums.ThemeDefaultTextItem.PageFooter, options.Language, RespondentContext.Current.Project.Settings.Language);
                if (string.IsNullOrWhiteSpace(text) == false)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, "pageFooter clear");
                    writer.RenderBeginTag(HtmlTextWriterTag.Div);
                    // Page footer label
                    RenderHtmlTagWithContent(writer, HtmlTextWriterTag.Span, "pageFooterLabel", text);
                    writer.RenderEndTag();
                }
            }
        }

        /// <summary>
        /// Flushes the buffered questions of one block into the page writer, and does nothing when
        /// the buffer is blank. With DisplayBlocks, the buffer goes inside a questionBlock div;
        /// otherwise it is copied straight through the underlying writer. The buffer is then
        /// replaced with a fresh StringWriter, so the next block starts empty. The maxMatrix and
        /// matrix arguments are not read here.
        /// </summary>
        private void RenderBlockContent(HtmlTextWriter writer, HtmlTextWriter blockWriter, Evsano.API.SurveyEngine.AnswersReportOptions options, int maxMatrix, int matrix)
        {
            if (string.IsNullOrWhiteSpace(blockWriter.InnerWriter.ToString()) == false)
            {
                if (options.DisplayBlocks)
                {
                    // The StringWriter object is passed as content, and Write(object) outputs its
                    // accumulated text.
                    RenderHtmlTagWithContent(writer, HtmlTextWriterTag.Div, "questionBlock", blockWriter.InnerWriter);
                }
                else
                {
                    // Writing to InnerWriter bypasses HtmlTextWriter's indentation and tag
                    // tracking; the buffered markup is already complete HTML.
                    writer.InnerWriter.Write(blockWriter.InnerWriter);
                }

                blockWriter.InnerWriter = new System.IO.StringWriter();
            }
        }

        /// <summary>
        /// Writes one question as nested divs with the id "Q_" plus the question name: an optional
        /// title, the text, and then the answer content. The title appears only for UseS2 projects
        /// and only when it is non-blank after recall substitution.
        /// </summary>
        private void RenderQuestion(HtmlTextWriter writer, Evsano.API.SurveyEngine.AnswersReportOptions options, Evsano.API.AnswerCollection answers, IQuestion question, int maxMatrix, int matrix)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "questionBackground");
            writer.AddAttribute(HtmlTextWriterAttribute.Id, "Q_" + question.Name);
            writer.RenderBeginTag(HtmlTextWriterTag.Div);

            // Question container
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "questionContainer");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);

            if (RespondentContext.Current.Project.UseS2 && (string.IsNullOrWhiteSpace(this.ApplyRecalls(question.GetTitle(options.Language), matrix)) == false))
            {
                // Question title container
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "questionTitleContainer");
                writer.RenderBeginTag(HtmlTextWriterTag.Div);

                // Question title
                RenderHtmlTagWithContent(writer, HtmlTextWriterTag.Span, "questionTitle", this.ApplyRecalls(question.GetTitle(options.Language), matrix));
                writer.RenderEndTag();
            }

            // Question text container
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "questionTextContainer");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);

            // Question text
            RenderHtmlTagWithContent(writer, HtmlTextWriterTag.Span, "questionText", this.ApplyRecalls(question.GetText(options.Language), matrix));
            writer.RenderEndTag();

            // A question with no variables (for example a description) gets only its title and
            // text.
            if (question.Variables.Count() > 0)
            {
                // If grouping loops by question, we need to repeat the question for each matrix
                if (options.GroupLoopsByQuestion && (maxMatrix > 1))
                {
                    // Grouped mode repeats the content once per loop iteration under a "# n"
                    // label. Example: maxMatrix 3 produces "# 1", "# 2" and "# 3", each followed
                    // by that iteration's answers. The matrix passed in is ignored on this path.
                    for (var innerMatrix = 1; innerMatrix <= maxMatrix; innerMatrix++)
                    {
                        // Matrix number
                        RenderHtmlTagWithContent(writer, HtmlTextWriterTag.Div, "matrixNumber", string.Format("# {0}", innerMatrix));

                        this.RenderQuestionContent(writer, options, answers, question, innerMatrix);
                    }
                }
                else
                {
                    this.RenderQuestionContent(writer, options, answers, question, matrix);
                }
            }

            // Close question container
            writer.RenderEndTag();

            // CLose background div
            writer.RenderEndTag();
        }

        /// <summary>
        /// Wraps the answer content in a questionContent div and picks the layout from the question
        /// type: the single-variable flag first, then the "GridTypes" group name, and the
        /// multi-variable table otherwise. After that, NetPromoter questions with open-end
        /// variables get an additional rendering of their score variable.
        /// </summary>
        private void RenderQuestionContent(HtmlTextWriter writer, Evsano.API.SurveyEngine.AnswersReportOptions options, Evsano.API.AnswerCollection answers, IQuestion question, int matrix)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "questionContent");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);

            // Single variable questions
            if (question.Type.IsSingleVariable)
            {
                // Render question variable
                this.RenderSingleVariableQuestionContent(writer, options, answers, question, matrix);
            }
            // Grids
            else if (question.Type.QuestionTypeGroup.Name == "GridTypes")
            {
                this.RenderGridQuestionContent(writer, options, answers, question, matrix);
            }
            // Multi-variable questions
            else
            {
                // Render question variable
                this.RenderMultiVariableQuestionContent(writer, options, answers, question, matrix);
            }

            // Render any open ends
            if (question.Variables.Any(x => x.HasOpenEnd))
            {
                if (question.Type.Name.ToString() == QuestionTypes.NetPromoter.ToString())
                {
                    // Takes the last open-end variable that has any answer at this iteration; a
                    // NetPromoter question with no such answer adds nothing here.
                    var scoreVariable = question.Variables.LastOrDefault(v => v.HasOpenEnd && answers.GetAnswer(v.Name, matrix) != null);
                    if (scoreVariable != null)
                    {
                        var answer = answers.GetAnswer(scoreVariable.Name, matrix);

                        // The first non-empty variable setting wins, in the order
                        // FeedbackVariable, PromotersVariable, PassivesVariable,
                        // DetractorsVariable. It decides which translated follow-up question text
                        // and variable name are stored on options. These values stay on the shared
                        // options object, so RenderQuestionVariable sees them on every later call
                        // in the same report, and none of them is cleared here.
                        if (!String.IsNullOrEmpty(question.Settings.FirstOrDefault(x => x.QuestionSettingDefinition.Name == "FeedbackVariable")?.Value))
                        {
                            options.NpsFeedbackQuestion = question.GetQuestionTranslatableSetting(Evsano.API.Enums.MultiMode.NpsFeedbackQuestionTypes.DefaultFeedbackQuestion.ToString(), options.Language)?.Text ?? "";
                            options.NpsFeedbackVariable = question.Settings.FirstOrDefault(x => x.QuestionSettingDefinition.Name == "FeedbackVariable")?.Value;
                        }
                        else if (!String.IsNullOrEmpty(question.Settings.FirstOrDefault(x => x.QuestionSettingDefinition.Name == "PromotersVariable")?.Value))
                        {
                            options.NpsFeedbackQuestion = question.GetQuestionTranslatableSetting(Evsano.API.Enums.MultiMode.NpsFeedbackQuestionTypes.PromotersFeedbackQuestion.ToString(), options.Language)?.Text ?? "";
                            options.NpsFeedbackVariable = question.Settings.FirstOrDefault(x => x.QuestionSettingDefinition.Name == "PromotersVariable")?.Value;
                        }
                        else if (!String.IsNullOrEmpty(question.Settings.FirstOrDefault(x => x.QuestionSettingDefinition.Name == "PassivesVariable")?.Value))
                        {
                            options.NpsFeedbackQuestion = question.GetQuestionTranslatableSetting(Evsano.API.Enums.MultiMode.NpsFeedbackQuestionTypes.PassivesFeedbackQuestion.ToString(), options.Language)?.Text ?? "";
                            options.NpsFeedbackVariable = question.Settings.FirstOrDefault(x => x.QuestionSettingDefinition.Name == "PassivesVariable")?.Value;
                        }
                        else if (!String.IsNullOrEmpty(question.Settings.FirstOrDefault(x => x.QuestionSettingDefinition.Name == "DetractorsVariable")?.Value))
                        {
                            options.NpsFeedbackQuestion = question.GetQuestionTranslatableSetting(Evsano.API.Enums.MultiMode.NpsFeedbackQuestionTypes.DetractorsFeedbackQuestion.ToString(), options.Language)?.Text ?? "";
                            options.NpsFeedbackVariable = question.Settings.FirstOrDefault(x => x.QuestionSettingDefinition.Name == "DetractorsVariable")?.Value;
                        }

                        // With NpsFeedbackQuestion set and a non-response variable,
                        // RenderQuestionVariable outputs the feedback variable name, the question
                        // text and the answer as three divs.
                        this.RenderQuestionVariable(writer, options, scoreVariable, answer, matrix);
                    }
                }
            }

            // Close question content div
            writer.RenderEndTag();
        }

        /// <summary>
        /// Uses only the first variable of the question and renders nothing when that variable has
        /// no answer object at this iteration.
        /// </summary>
        private void RenderSingleVariableQuestionContent(HtmlTextWriter writer, Evsano.API.SurveyEngine.AnswersReportOptions options, Evsano.API.AnswerCollection answers, IQuestion question, int matrix)
        {
            var variable = question.Variables.FirstOrDefault();
            if (variable != null)
            {
                var answer = answers.GetAnswer(variable.Name, matrix);
                if (answer != null)
                {
                    this.RenderQuestionVariable(writer, options, variable, answer, matrix);
                }
            }
        }

        /// <summary>
        /// A variable row is shown when any of its variables has a non-empty answer at this
        /// iteration; a title row is always shown; any other row type is never shown.
        /// </summary>
        private bool CanRenderRow(Evsano.API.AnswerCollection answers, MelviVio.Web.Controls.GridWrapper wrapper, MelviVio.Web.Controls.Grids.Row row, int matrix)
        {
            var render = false;
            if (row.RowType == MelviVio.Web.Controls.Grids.RowType.Variable)
            {
                render = wrapper.GetRowVariables(row as MelviVio.Web.Controls.Grids.VariableRow).Select(v => answers.GetAnswer(v.Name, matrix)).Any(a => a != null && !a.IsEmpty);
            }
            else
            {
                render = row.RowType == MelviVio.Web.Controls.Grids.RowType.Title;
            }

            return render;
        }

        /// <summary>
        /// Adds one colgroup holding a single col. The optional width is queued before the col tag
        /// opens, so it styles the col as a percentage. Null means no width, which is used for the
        /// right-label column.
        /// </summary>
        private void AddColGroup(HtmlTextWriter writer, int? width)
        {
            writer.RenderBeginTag(HtmlTextWriterTag.Colgroup);

            if (width.HasValue)
            {
                writer.AddStyleAttribute("width", $"{width.Value}%");
            }

            writer.RenderBeginTag(HtmlTextWriterTag.Col);
            writer.RenderEndTag();

            writer.RenderEndTag();
        }

        /// <summary>
        /// Renders a grid question as a table with one left-label column, one column per grid
        /// column and, optionally, a right-label column. The layout comes from a grid wrapper built
        /// over the current project, session, page, question and theme. Only rows that pass
        /// CanRenderRow are written. Open ends of rows and of selected choices become extra
        /// full-width rows.
        /// </summary>
        private void RenderGridQuestionContent(HtmlTextWriter writer, Evsano.API.SurveyEngine.AnswersReportOptions options, Evsano.API.AnswerCollection answers, IQuestion question, int matrix)
        {
            var wrapper = new MelviVio.Web.Controls.GridWrapper(new BLL.RenderingDataProvider(RespondentContext.Current.Project, RespondentContext.Current.Session, RespondentContext.Current.Project.LogicProvider, RespondentContext.Current.CurrentPage, question, RespondentContext.Current.Project.ThemeManager.CurrentTheme, null, options.Language));

            writer.AddAttribute(HtmlTextWriterAttribute.Class, "grid");
            writer.RenderBeginTag(HtmlTextWriterTag.Table);

            // A right-label column is added only if some row has a right label that is neither
            // blank nor just "<br>".
            bool useRightHeaders = wrapper.Rows.Any(r => string.IsNullOrWhiteSpace(r.RightLabel) == false && r.RightLabel != "<br>");

            // Define col length
            int spanLength = wrapper.Columns.Count() + 1;
            // Integer division spreads the width evenly over the label and data columns. Example:
            // 4 columns give spanLength 5 and 20% each; 6 columns give spanLength 7 and 14% each,
            // leaving the remainder unassigned.
            int lengthRatio = 100 / spanLength;

            for (int i = 0; i < spanLength; i++)
            {
                this.AddColGroup(writer, lengthRatio);
            }

            if (useRightHeaders)
            {
                this.AddColGroup(writer, null);
            }

            // Width of open-end rows: every column including the left label, plus one more when
            // right labels exist. Example: 4 columns with right labels give colspan 6.
            int colspan = spanLength + (useRightHeaders ? 1 : 0);

            foreach (var row in wrapper.Rows)
            {
                // Row conditions
                if (this.CanRenderRow(answers, wrapper, row, matrix))
                {
                    string rowCss = "gridRowHeader gridItem";
                    if (row.RowType == MelviVio.Web.Controls.Grids.RowType.Title)
                    {
                        rowCss += " gridColumnHeader";
                    }

                    // Row
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, "gridRow");
                    writer.RenderBeginTag(HtmlTextWriterTag.Tr);

                    // Left label
                    RenderHtmlTagWithContent(writer, HtmlTextWriterTag.Th, $"{rowCss} leftLabel", row.LeftLabel);

                    // write cells
                    foreach (var column in wrapper.Columns)
                    {
                        if (row.RowType == MelviVio.Web.Controls.Grids.RowType.Variable)
                        {
                            writer.AddStyleAttribute("text-align", "center");
                            writer.AddAttribute(HtmlTextWriterAttribute.Class, "gridItem");

                            // Cell
                            writer.RenderBeginTag(HtmlTextWriterTag.Td);

                            // Give variable the correct matrix
                            var variable = wrapper.GetVariable(row as MelviVio.Web.Controls.Grids.VariableRow, column);
                            // The row and column pair resolves to one variable, and its answer is
                            // looked up at the current loop iteration; an empty cell is still
                            // emitted when there is no answer.
                            var answer = answers.GetAnswer(variable.Name, matrix);

                            if (answer != null)
                            {
                                this.RenderQuestionVariable(writer, options, variable, answer, matrix);
                            }
                            writer.RenderEndTag();

                            //Render grid open ends
                            if ((column is MelviVio.Web.Controls.Grids.ChoiceVariableColumn) && (answer != null))
                            {
                                // Keeps the column's choices whose code equals the value of one of
                                // the answer's mentions. The comparison uses the invariant culture
                                // and is case-sensitive.
                                var choices = (column as MelviVio.Web.Controls.Grids.ChoiceVariableColumn).Choices.Where(choice => answer.Mentions.Any(mention => mention.Value.Value.Equals(choice.Code, StringComparison.InvariantCulture)));
                                foreach (var columnChoice in choices)
                                {
                                    // Only choices with an open end configured (type other than
                                    // None) get an extra row; the variable is matched by name,
                                    // ignoring case.
                                    if ((columnChoice.OpenEnd != null) && (columnChoice.OpenEnd.TypeEnum != Evsano.API.Enums.GridOpenEndType.None))
                                    {
                                        // Get variable
                                        var openEndVariable = question.Variables.FirstOrDefault(v => v.Name.Equals(columnChoice.OpenEnd.VariableName, StringComparison.CurrentCultureIgnoreCase));

                                        // Render
                                        this.RenderGridColumnOpenEnd(writer, options, answers, openEndVariable, colspan, matrix);
                                    }
                                }
                            }
                        }
                        else if (row.RowType == MelviVio.Web.Controls.Grids.RowType.Title)
                        {
                            var titleRow = (MelviVio.Web.Controls.Grids.TitleRow)row;

                            // The label is picked by the column's position; ElementAtOrDefault
                            // gives null when a title row has fewer labels than there are columns.
                            var cellValue = titleRow.Labels.ElementAtOrDefault(column.Position);

                            if (titleRow.MergeCells)
                            {
                                // With merged cells, only the column at position 0 emits a header,
                                // spanning spanLength - 1 data columns. Example: 4 columns give
                                // spanLength 5 and colspan 4. The other positions emit nothing.
                                if (column.Position == 0)
                                {
                                    writer.AddAttribute("colspan", (spanLength - 1).ToString());
                                    RenderHtmlTagWithContent(writer, HtmlTextWriterTag.Th, "gridColumnHeader gridItem", cellValue);
                                }
                            }
                            else
                            {
                                RenderHtmlTagWithContent(writer, HtmlTextWriterTag.Th, "gridColumnHeader gridItem", cellValue);
                            }
                        }
                    }

                    // Right label
                    if (useRightHeaders)
                    {
                        RenderHtmlTagWithContent(writer, HtmlTextWriterTag.Th, $"{rowCss} rightLabel", row.RightLabel);
                    }

                    writer.RenderEndTag();

                    // A row open end is rendered after the row is closed, as its own table row,
                    // and only when its variable can be found among the question's variables.
                    if ((row.OpenEnd != null) && (row.OpenEnd.TypeEnum != Evsano.API.Enums.GridOpenEndType.None))
                    {
                        // Get variable
                        var openEndVariable = question.Variables.FirstOrDefault(v => v.Name.Equals(row.OpenEnd.VariableName, StringComparison.CurrentCultureIgnoreCase));
                        // Render
                        if (openEndVariable != null)
                        {
                            this.RenderGridRowOpenEnd(writer, options, answers, openEndVariable, colspan, matrix);
                        }
                    }
                }
            }

            writer.RenderEndTag();
        }

        /// <summary>
        /// Emits one table row whose single cell spans colspan columns and holds the open-end
        /// answer; nothing is written when there is no answer at this iteration.
        /// </summary>
        private void RenderGridRowOpenEnd(HtmlTextWriter writer, Evsano.API.SurveyEngine.AnswersReportOptions options, Evsano.API.AnswerCollection answers, IVariable variable, int colspan, int matrix)
        {
            var answer = answers.GetAnswer(variable.Name, matrix);

            if (answer != null)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "gridRow");
                writer.RenderBeginTag(HtmlTextWriterTag.Tr);

                writer.AddAttribute(HtmlTextWriterAttribute.Class, "gridItem");
                writer.AddAttribute(HtmlTextWriterAttribute.Colspan, colspan.ToString());

                writer.RenderBeginTag(HtmlTextWriterTag.Td);
                this.RenderQuestionVariable(writer, options, variable, answer, matrix);
                writer.RenderEndTag();

                writer.RenderEndTag();
            }
        }

        /// <summary>
        /// Emits a row of colspan - 1 empty cells followed by one centred cell with the open-end
        /// answer. Example: colspan 6 gives five empty cells and the value in the sixth. Nothing is
        /// written when there is no answer.
        /// </summary>
        private void RenderGridColumnOpenEnd(HtmlTextWriter writer, Evsano.API.SurveyEngine.AnswersReportOptions options, Evsano.API.AnswerCollection answers, IVariable variable, int colspan, int matrix)
        {
            var answer = answers.GetAnswer(variable.Name, matrix);

            if (answer != null)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "gridRow");
                writer.RenderBeginTag(HtmlTextWriterTag.Tr);

                // Make empty cells up to new line (only works if there is one choice column in the whole grid)
                for (var index = 0; index < (colspan - 1); index++)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, "gridItem");
                    writer.RenderBeginTag(HtmlTextWriterTag.Td);
                    writer.RenderEndTag();
                }

                writer.AddStyleAttribute("text-align", "center");
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "gridItem");

                writer.RenderBeginTag(HtmlTextWriterTag.Td);
                this.RenderQuestionVariable(writer, options, variable, answer, matrix);
                writer.RenderEndTag();

                writer.RenderEndTag();
            }
        }

        /// <summary>
        /// Lays out one table row per variable that has an answer at this iteration. Each row holds
        /// an image cell, which may be empty, a label cell and a value cell. Variables without an
        /// answer object produce no row.
        /// </summary>
        private void RenderMultiVariableQuestionContent(HtmlTextWriter writer, Evsano.API.SurveyEngine.AnswersReportOptions options, Evsano.API.AnswerCollection answers, IQuestion question, int matrix)
        {
            writer.RenderBeginTag(HtmlTextWriterTag.Table);

            foreach (var variable in question.Variables)
            {
                var answer = answers.GetAnswer(variable.Name, matrix);
                if (answer != null)
                {
                    var questionType = question.Type.Name;

                    var renderText = string.Empty;

                    // For a CustomQuestion variable that has a choice list, the label comes from
                    // the question's "Content" setting; otherwise it comes from the variable's own
                    // "Text" setting. Either lookup falls back across project languages.
                    if (questionType == "CustomQuestion" && variable.ChoiceList != null)
                    {
                        renderText = this.GetTranslatableSetting(variable.Question, options.Language, "Content");
                    }
                    else
                    {
                        renderText = this.GetTranslatableSetting(variable, options.Language, "Text");
                    }


                    if (string.IsNullOrWhiteSpace(renderText))
                    {
                        // Used when neither setting yields text; the additional label comes from
                        // the analysis data context for the report language.
                        renderText = DataContext.Current.Analyze.GetVariableAdditionalLabel(variable, options.Language);
                    }

                    var variableImage = this.GetTranslatableSetting(variable, options.Language, "ImageUrl");

                    writer.RenderBeginTag(HtmlTextWriterTag.Tr);

                    // Variable image
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, "variableImage");
                    writer.RenderBeginTag(HtmlTextWriterTag.Td);
                    if (string.IsNullOrWhiteSpace(variableImage) == false)
                    {
                        // The image URL gets [$ROW] and recall substitution like the text, so
                        // looped questions can point to a different image per iteration.
                        writer.AddAttribute(HtmlTextWriterAttribute.Src, this.ApplyRecalls(variableImage, matrix));
                        writer.RenderBeginTag(HtmlTextWriterTag.Img);
                        writer.RenderEndTag();
                    }
                    writer.RenderEndTag();

                    // Variable text
                    RenderHtmlTagWithContent(writer, HtmlTextWriterTag.Td, "variableText", this.ApplyRecalls(renderText, matrix));

                    // Variable value
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, "variableValue");
                    writer.RenderBeginTag(HtmlTextWriterTag.Td);
                    this.RenderQuestionVariable(writer, options, variable, answer, matrix);
                    writer.RenderEndTag();

                    writer.RenderEndTag();
                }
            }

            writer.RenderEndTag();
        }

        /// <summary>
        /// Renders one answer value. Response variables, except those of "OpenEndAnswer" questions,
        /// list their choices. All other variables show the first mention's value: as a no-answer
        /// marker, an image, file content, NPS feedback details or plain encoded text, checked in
        /// that order.
        /// </summary>
        private void RenderQuestionVariable(HtmlTextWriter writer, Evsano.API.SurveyEngine.AnswersReportOptions options, IVariable variable, Evsano.API.Answer answer, int matrix)
        {
            var questionType = variable.Question.Type.Name;
            if ((variable.VariableTypeEnum == Evsano.API.Enums.VariableType.Response) && (questionType != "OpenEndAnswer"))
            {
                this.RenderChoiceList(writer, options, variable, answer, matrix);
            }
            else
            {
                var value = this.GetFirstMentionValue(questionType, answer);
                var isNoAnswerQuestion = variable.Question.GetSetting<string>("NoAnswerValue");
                // The NoAnswerValue setting marks a special value. When the answer equals it
                // (ignoring case), the value is shown in brackets if values are displayed, then
                // the translated NoAnswerLabel if labels are displayed, and the method returns
                // without the normal value rendering.
                if (string.IsNullOrWhiteSpace(isNoAnswerQuestion) == false && value.Equals(isNoAnswerQuestion, StringComparison.CurrentCultureIgnoreCase))
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, "answerValue");
                    writer.RenderBeginTag(HtmlTextWriterTag.Div);
                    
                    // Value
                    if (options.DisplayChoiceValues)
                    {
                        RenderHtmlTagWithContent(writer, HtmlTextWriterTag.Span, "choiceValue", $"[{AntiXssEncoder.HtmlEncode(value, false)}]");
                    }

                    var translatableLabel = this.GetTranslatableSetting(variable.Question, options.Language, "NoAnswerLabel");

                    // Label
                    if (!string.IsNullOrWhiteSpace(translatableLabel) && options.DisplayChoiceLabels)
                    {
                        RenderHtmlTagWithContent(writer, HtmlTextWriterTag.Span, "choiceLabel", translatableLabel);
                    }
                    writer.RenderEndTag();
                    return;
                }

                if (variable.DataTypeEnum == Evsano.API.Enums.VariableDataType.Base64)
                {
                    // Base64 variables store image data that becomes the img src as-is.
                    this.RenderBase64Image(writer, value);
                }
                else if (variable.DataTypeEnum == Evsano.API.Enums.VariableDataType.File)
                {
                    // File variables are handed to RenderFileInfo, which shows the file as an
                    // image when it can be converted and as encoded text otherwise.
                    this.RenderFileInfo(writer, variable, matrix, value);
                }
                else if (!String.IsNullOrEmpty(options.NpsFeedbackQuestion))
                {
                    // Render question against variable directly
                    RenderHtmlTagWithContent(writer, HtmlTextWriterTag.Div, "npsFeedbackVariable", AntiXssEncoder.HtmlEncode(options.NpsFeedbackVariable, false));
                    RenderHtmlTagWithContent(writer, HtmlTextWriterTag.Div, "npsFeedbackQuestion", AntiXssEncoder.HtmlEncode(options.NpsFeedbackQuestion, false));
                    RenderHtmlTagWithContent(writer, HtmlTextWriterTag.Div, "npsFeedbackAnswer", AntiXssEncoder.HtmlEncode(value, false));
                }
                else
                {
                    RenderHtmlTagWithContent(writer, HtmlTextWriterTag.Div, "answerValue", AntiXssEncoder.HtmlEncode(value, false));
                }
            }
        }

        /// <summary>
        /// Picks the text to show from the answer's first mention. "OpenEndAnswer" questions, and
        /// "NetPromoter" questions whose mention has open-end text, use that open end. "FileUpload"
        /// questions deserialize the value as file-upload JSON and use its file name. Everything
        /// else uses the raw value. Any exception, such as malformed JSON, results in an empty
        /// string.
        /// </summary>
        private string GetFirstMentionValue(string questionType, Evsano.API.Answer answer)
        {
            var text = string.Empty;
            try
            {
                var mention = answer.GetFirstMention();
                if (mention != null)
                {
                    if (questionType == "OpenEndAnswer" || (questionType == "NetPromoter" && !String.IsNullOrEmpty(mention.OpenEnd)))
                    {
                        text = mention.OpenEnd;
                    }
                    else if (questionType == "FileUpload")
                    {
                        var file = JsonConvert.DeserializeObject<Evsano.API.SurveyEngine.FileUploadInfo>(mention.Value);
                        if (file != null)
                        {
                            text = file.FileName;
                        }
                    }
                    else
                    {
                        text = mention.Value;
                    }
                }
            }
            catch (Exception)
            {
                return text;
            }

            return text;
        }

        private void RenderPageBreak(HtmlTextWriter writer)
        {
            writer.RenderBeginTag(HtmlTextWriterTag.Hr);
            writer.RenderEndTag();
        }

        /// <summary>
        /// The value goes straight into the img src attribute inside an answerValue div, so it must
        /// already be a usable image source such as a data URI.
        /// </summary>
        private void RenderBase64Image(HtmlTextWriter writer, string value)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "answerValue");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            writer.AddAttribute(HtmlTextWriterAttribute.Src, value);
            writer.RenderBeginTag(HtmlTextWriterTag.Img);
            writer.RenderEndTag();
            writer.RenderEndTag();
        }

        private void RenderFileInfo(HtmlTextWriter writer, IVariable variable, int matrix, string value)
        {
            string base64String;
            // The helper receives the variable, the iteration and the stored value; on failure the
            // raw value is shown as encoded text instead of an image.
            var isSuccess = QuestionHelpers.FileTypeQuestionHelper.TryConvertMentionToBase64String(variable, matrix, value, out base64String);

            if (isSuccess)
            {
                this.RenderBase64Image(writer, base64String);
            }
            else
            {
                RenderHtmlTagWithContent(writer, HtmlTextWriterTag.Div, "answerValue", AntiXssEncoder.HtmlEncode(value, false));
            }
        }

        /// <summary>
        /// Lists every mention of a response answer in order. Each mention is shown with its choice
        /// value, image and label as the options allow, and its open end below. The number counts
        /// every mention, shown or not. Example: with three mentions where the second has nothing
        /// displayable, the rendered entries read "1." and "3.".
        /// </summary>
        private void RenderChoiceList(HtmlTextWriter writer, Evsano.API.SurveyEngine.AnswersReportOptions options, IVariable variable, Evsano.API.Answer answer, int matrix)
        {
            // Do mentions
            var number = 1;

            foreach (Evsano.API.Mention mention in answer.GetMentions())
            {
                IChoice choice = null;
                string value = null;
                string text = null;
                string imageUrl = null;

                if (variable.ChoiceList != null)
                {
                    // The mention's value is resolved against the variable's choice list; without
                    // a list, or without a match, only the raw value is available.
                    choice = variable.ChoiceList.GetByValue(mention.Value);
                }
                if (choice != null)
                {
                    value = choice.Value;
                    text = choice.GetText(options.Language);
                    imageUrl = this.GetTranslatableSetting(choice, options.Language, "ImageUrl");
                }
                else
                {
                    // The choice could be null in case of open end grids.
                    value = mention.Value;
                }

                var displayChoiceValue = (options.DisplayChoiceValues && !string.IsNullOrWhiteSpace(value));
                var displayImage = (options.DisplayChoiceImages && !string.IsNullOrWhiteSpace(imageUrl));
                var displayChoiceLabel = (options.DisplayChoiceLabels && !string.IsNullOrWhiteSpace(text));

                // A mention with none of value, image or label to display produces no choiceText
                // div, although its open end may still be shown.
                if (displayChoiceValue || displayImage || displayChoiceLabel)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, "choiceText");
                    writer.RenderBeginTag(HtmlTextWriterTag.Div);

                    // Mention number
                    if ((variable.Question.Type.Name == "DragDropRanking") || options.DisplayMentionNumbers)
                    {
                        RenderHtmlTagWithContent(writer, HtmlTextWriterTag.Span, "mentionNumber", $"{number}. ");
                    }

                    // Value
                    if (displayChoiceValue)
                    {
                        RenderHtmlTagWithContent(writer, HtmlTextWriterTag.Span, "choiceValue", $"[{AntiXssEncoder.HtmlEncode(value, false)}]");
                    }

                    // Image
                    if (displayImage)
                    {
                        writer.AddAttribute(HtmlTextWriterAttribute.Class, "choiceImage");
                        writer.AddAttribute(HtmlTextWriterAttribute.Src, this.ApplyRecalls(imageUrl, matrix));
                        writer.RenderBeginTag(HtmlTextWriterTag.Img);
                        writer.RenderEndTag();
                    }

                    // Label
                    if (displayChoiceLabel)
                    {
                        RenderHtmlTagWithContent(writer, HtmlTextWriterTag.Span, "choiceLabel", this.ApplyRecalls(text, matrix));
                    }

                    writer.RenderEndTag();
                }

                // Open ends
                if (options.DisplayOpenEnds && !string.IsNullOrWhiteSpace(mention.OpenEnd))
                {
                    // Open-end text is written independently of the choice display flags,
                    // HTML-encoded, in its own div.
                    RenderHtmlTagWithContent(writer, HtmlTextWriterTag.Div, "openEnd", AntiXssEncoder.HtmlEncode(mention.OpenEnd, false));
                }

                number++;
            }
        }

        /// <summary>
        /// Looks up a translatable question setting in the requested language first. Otherwise it
        /// takes the first project language, in list order, that has the setting, and returns an
        /// empty string when none does.
        /// </summary>
        private string GetTranslatableSetting(IQuestion question, string language, string name)
        {
            var result = string.Empty;
            var setting = question.GetQuestionTranslatableSetting(name, language);
            if (setting != null)
            {
                return setting.Text;
            }
            else
            {
                // No setting found for specified language, search through all languages for an answer
                foreach (var currLang in RespondentContext.Current.Project.Languages)
                {
                    setting = question.GetQuestionTranslatableSetting(name, currLang);
                    if (setting != null)
                    {
                        result = setting.Text;
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Same lookup order as the question overload, applied to a variable setting: requested
        /// language, then the first project language that has it, then an empty string.
        /// </summary>
        private string GetTranslatableSetting(IVariable variable, string language, string name)
        {
            var result = string.Empty;
            var setting = variable.GetVariableTranslatableSetting(name, language);
            if (setting != null)
            {
                return setting.Text;
            }
            else
            {
                // No setting found for specified language, search through all languages for an answer
                foreach (var currLang in RespondentContext.Current.Project.Languages)
                {
                    setting = variable.GetVariableTranslatableSetting(name, currLang);
                    if (setting != null)
                    {
                        result = setting.Text;
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Same lookup order for a choice setting; here the requested-language result is stored in
        /// result instead of being returned early, with the same outcome.
        /// </summary>
        private string GetTranslatableSetting(IChoice choice, string language, string name)
        {
            var result = string.Empty;
            var setting = choice.GetChoiceTranslatableSetting(name, language);
            if (setting != null)
            {
                result = setting.Text;
            }
            else
            {
                // No setting found for specified language, search through all languages for an answer
                foreach (var currLang in RespondentContext.Current.Project.Languages)
                {
                    setting = choice.GetChoiceTranslatableSetting(name, currLang);
                    if (setting != null)
                    {
                        result = setting.Text;
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Substitutes the loop iteration for every [$ROW] token, then lets the recall evaluator
        /// resolve recalls in session mode. Example: "Rating for item [$ROW]" with matrix 2 becomes
        /// "Rating for item 2" before the recall step. Null or blank text returns an empty string
        /// without calling the evaluator.
        /// </summary>
        private string ApplyRecalls(string text, int matrix)
        {
            if (string.IsNullOrWhiteSpace(text) == false)
            {
                return this.recallEvaluator.TransformRecalls(this.matrixRegex.Replace(text, matrix.ToString()), Evsano.API.Enums.RecallMode.Session, null, false);
            }
            else
            {
                return string.Empty;
            }
        }
    }
}
