/*
 * Renders a mobile grid question as an HTML string and supplies its per-cell controls, CSS, error
 * lists and script list. Render drives the markup. RenderHeader opens two divs that stay open
 * while the content, clear div and errors are written, and RenderFooter closes both, so these two
 * overrides must change together. Each grid cell is handled by a fresh control, chosen from its
 * column type in GetRenderingControl; RenderQuestionCss uses these controls to gather cell styles.
 * GetGroupedHeaders splits title rows into runs, and RenderMobileHeaders uses those runs to repeat
 * the nearest column headings above a row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evsano.API;
using Evsano.API.Entities;
using System.IO;
using MelviVio.Web.Controls.Grids;
using MelviVio.Web.Controls.Logic;
using System.Web.UI;

namespace MelviVio.Web.Controls.Mobile
{
    /// <summary>
    /// The question body comes from RenderContent, which Render calls inside the questionContent
    /// div, between the header and the errors.
    /// </summary>
    internal abstract class BaseGridControl : BaseGrid
    {
        /// <summary>
        /// Prefix for the script paths returned by GetJavascriptPrerequisites; the trailing slash
        /// lets a file name be appended directly, giving for example
        /// "controls/mobile/Accordion.js".
        /// </summary>
        public override string ScriptsBaseDirectory
        {
            get
            {
                return "controls/mobile/";
            }
        }
        /// <summary>
        /// The order matters: client logic comes first, then the header opens its two divs, then
        /// content and the clear div sit in a questionContent div closed here. Errors follow inside
        /// the header's container, and the footer then closes the header's divs.
        /// </summary>
        public override string Render()
        {
            StringWriter stringWriter = new StringWriter();
            HtmlTextWriter writer = new HtmlTextWriter(stringWriter);
            this.RenderClientLogic(writer);
            this.RenderHeader(writer);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "questionContent");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            this.RenderContent(writer);
            this.RenderClearDiv(writer);
            writer.RenderEndTag();
            this.RenderErrors(writer);
            this.RenderFooter(writer);
            return stringWriter.ToString();
        }
        public override string RenderQuestionCss()
        {
            // The capacity is only a size hint taken from all rows and columns, title rows
            // included; the loops below visit variable row and column pairs only.
            List<string> list = new List<string>(this.Rows.Count() * this.Columns.Count());
            foreach (VariableRow variableRow in this.Rows.OfType<VariableRow>())
            {
                foreach (VariableColumn variableColumn in this.Columns.OfType<VariableColumn>())
                {
                    RenderingColumnTypeDataProvider provider = new RenderingColumnTypeDataProvider(this.Provider, variableRow, variableColumn);
                    BaseControl renderingControl = this.GetRenderingControl(provider);
                    // Only controls that report SupportQuestionCss contribute CSS.
                    if (renderingControl.SupportQuestionCss)
                    {
                        list.Add(renderingControl.RenderQuestionCss());
                    }
                }
            }
            // Null and empty strings are dropped and duplicates removed, so cells whose controls
            // emit identical CSS appear once; with no contributing cells the result is an empty
            // string.
            return string.Join("\n", list.Except(new[] { null, string.Empty }).Distinct());
        }
        protected override void RenderHeader(HtmlTextWriter htmlWriter)
        {
            // Opens the outer questionBackground div, which is closed by the second RenderEndTag
            // in RenderFooter.
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Id, this.GetQuestionHeaderDivId());
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "questionBackground");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
            string questionName = this.Provider.GetQuestionName();
            // The H3 is written only when the name is flagged for rendering and is not blank.
            if (this.Provider.IsQuestionNameRendered && !string.IsNullOrWhiteSpace(questionName))
            {
                this.RenderText(htmlWriter, HtmlTextWriterTag.H3, questionName, new string[] { "questionName", "questionNameContainer" });
            }
            // These attributes are queued after the H3 has been written, so they attach to the
            // container div opened below rather than to the heading; the first RenderEndTag in
            // RenderFooter closes that container.
            htmlWriter.AddAttribute("data-questiontype", this.GetQuestionTypeAttribute());
            this.RenderMinMaxAnswersAttributes(htmlWriter);
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, BaseControl.ConcatCssClasses(new[] { "questionContainer", "mobile" }));
            bool setting = this.Provider.GetSetting<bool>("DisableAutoCollapse");
            // bool.ToString gives "True" or "False" for the data attribute.
            htmlWriter.AddAttribute("data-disable-auto-collapse", setting.ToString());
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
            string text = this.Provider.GetText();
            if (this.Provider.IsQuestionLabelRendered)
            {
                this.RenderText(htmlWriter, text, new string[] { "questionText", "questionTextContainer" });
            }
        }
        /// <summary>
        /// Repeats the column headings from the nearest run of title rows above the given row.
        /// Title rows with merged cells are ignored. The heading is read at column.Position, and
        /// ElementAtOrDefault yields null when that title row has fewer labels. A heading equal to
        /// the column's own label is skipped unless includeMainHeader is true.
        /// </summary>
        public void RenderMobileHeaders(HtmlTextWriter htmlWriter, Row row, Column column, bool includeMainHeader = false)
        {
            // GetGroupedHeaders returns runs from last to first, so the first run lying wholly
            // above the row is the nearest one. Example: with [[T4],[T0,T1]], a row at 5 gets [T4]
            // and a row at 2 gets [T0,T1]; a row above every title row gets null and nothing is
            // rendered.
            List<Row> list = this.GetGroupedHeaders().FirstOrDefault((List<Row> group) => group.All((Row header) => header.Position < row.Position));
            if (list != null)
            {
                foreach (Row row2 in list)
                {
                    TitleRow titleRow = row2 as TitleRow;
                    if (titleRow != null && !titleRow.MergeCells)
                    {
                        string item = titleRow.Labels.ElementAtOrDefault(column.Position);
                        if (item != column.Label || includeMainHeader)
                        {
                            this.RenderText(htmlWriter, item, new string[] { "gridColumnHeader" });
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Groups title rows into runs with no variable row between them, then reverses the list.
        /// Example: T0, T1, V2, V3, T4, V5 gives [T0,T1] and [T4], returned as [[T4],[T0,T1]]. With
        /// no title rows the result holds one empty list; All is true on it, so RenderMobileHeaders
        /// matches it and renders nothing.
        /// </summary>
        private List<List<Row>> GetGroupedHeaders()
        {
            var orderedHeaders = this.Rows.OfType<TitleRow>().OrderBy((TitleRow h) => h.Position);
            var orderedRows = this.Rows.OfType<VariableRow>().OrderBy((VariableRow h) => h.Position);
            List<List<Row>> list = new List<List<Row>>();
            List<Row> list2 = new List<Row>();
            int previousHeaderPosition = -1;
            using (var enumerator2 = orderedHeaders.GetEnumerator())
            {
                while (enumerator2.MoveNext())
                {
                    var header = enumerator2.Current;
                    // A variable row between the previous heading and this one starts a new run;
                    // the first heading is compared from position -1.
                    if (orderedRows.Any((VariableRow r) => r.Position > previousHeaderPosition && r.Position < header.Position))
                    {
                        // This skips the empty starting run when variable rows come before the
                        // first heading.
                        if (list2.Any())
                        {
                            list.Add(list2);
                        }
                        list2 = new List<Row>
						{
							header
						};
                    }
                    else
                    {
                        list2.Add(header);
                    }
                    previousHeaderPosition = header.Position;
                }
            }
            // The last run is added after the loop, because inside the loop a run is only added
            // when a later run starts.
            list.Add(list2);
            list.Reverse();
            return list;
        }
        protected override void RenderFooter(HtmlTextWriter htmlWriter)
        {
            htmlWriter.RenderEndTag();
            htmlWriter.RenderEndTag();
        }
        /// <summary>
        /// Finds the variable named by the open-end settings, ignoring case, and returns its
        /// control name, or null when no variable matches; SingleOrDefault throws if two names
        /// match.
        /// </summary>
        protected string GetOpenEndControlName(OpenEndSettings openEnd)
        {
            string result = null;
            IVariable variable = this.Provider.GetVariables(false, false).SingleOrDefault((IVariable v) => v.Name.Equals(openEnd.VariableName, StringComparison.InvariantCultureIgnoreCase));
            if (variable != null)
            {
                result = this.GetOpenEndControlName(variable, null);
            }
            return result;
        }
        protected override void RenderChoiceColumnOpenEnd(HtmlTextWriter htmlWriter, OpenEndSettings openEnd, string label, Column column = null, IChoice choice = null, ColumnChoice columnChoice = null, bool showErrors = true)
        {
            if (openEnd != null)
            {
                IVariable variable = this.Provider.GetVariables(false, false).SingleOrDefault((IVariable v) => v.Name.Equals(openEnd.VariableName, StringComparison.InvariantCultureIgnoreCase));
                if (variable != null)
                {
                    // With no answer to render, a new empty answer is used, so firstMention is
                    // null and the textarea starts empty.
                    Answer answerForRender = this.GetAnswerForRender(variable) ?? new Answer(variable.Id, variable.Name, this.Provider.CurrentMatrix, false);
                    Mention firstMention = answerForRender.GetFirstMention();
                    string openEndControlName = this.GetOpenEndControlName(variable, null);
                    string text = (firstMention == null) ? null : firstMention.OpenEnd;
                    if (openEnd.MaxLength != null)
                    {
                        htmlWriter.AddAttribute(HtmlTextWriterAttribute.Maxlength, openEnd.MaxLength.ToString());
                    }
                    // Name and id share the control name, which the skip-logic definition below
                    // also targets.
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Name, openEndControlName);
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Id, openEndControlName);
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, BaseControl.ConcatCssClasses(new[] { "openEnd", "textArea" }));
                    htmlWriter.RenderBeginTag(HtmlTextWriterTag.Textarea);
                    if (text != null)
                    {
                        // Existing open-end text is HTML-encoded inside the textarea.
                        htmlWriter.WriteEncodedText(text);
                    }
                    htmlWriter.RenderEndTag();
                    this.RenderErrors(htmlWriter, variable, "");
                    if (openEnd.DisplayIf != null)
                    {
                        // Client skip logic is registered only when DisplayIf is set; the negated
                        // DisplayIfDisableInstead flag is passed as the last argument.
                        this.AddClientSkipLogicDefinition(new ClientSkipLogicDefinition(openEndControlName, new[] { openEndControlName }, openEnd.DisplayIf, !openEnd.DisplayIfDisableInstead));
                    }
                }
            }
        }
        public override void RenderErrors(HtmlTextWriter htmlWriter)
        {
            IEnumerable<string> questionErrorMessages = this.Provider.GetQuestionErrorMessages();
            string setting = this.Provider.GetTranslatableSetting<string>("CustomErrorMessage");
            // Required variables are listed only when AnswerRequired is ANY. A variable counts
            // when its row requires an answer and its column, if one is found, does too. Any other
            // mode passes an empty array, leaving only the question messages and the custom
            // message.
            IVariable[] requiredVariables = (this.Provider.AnswerRequired == Evsano.API.Enums.AnswerRequired.ANY) ? (from variable in this.Provider.GetVariables(false, false).Where((IVariable variable) => {
                VariableRow variableRow = this.Grid.FindRowOfVariable(variable);
                VariableColumn variableColumn = this.Grid.FindColumnOfVariable(variable);
                return variableRow.AnswerRequired && (variableColumn == null || variableColumn.AnswerRequired);
            })
            select variable).ToArray() : new IVariable[0];
            this.RenderErrors(htmlWriter, requiredVariables, questionErrorMessages, setting);
        }
        /// <summary>
        /// Header and footer share the gridRowHeader class and write the row's left and right
        /// labels respectively.
        /// </summary>
        protected void RenderQuestionRowHeader(HtmlTextWriter writer, Row row)
        {
            this.RenderText(writer, row.LeftLabel, new string[] { "gridRowHeader" });
        }
        protected void RenderQuestionRowFooter(HtmlTextWriter writer, Row row)
        {
            this.RenderText(writer, row.RightLabel, new string[] { "gridRowHeader" });
        }
        /// <summary>
        /// Builds a new control on every call from the column type and passes it the provider and
        /// HttpContextProvider; a column type not listed below throws UnknownQuestionTypeException
        /// carrying the type name.
        /// </summary>
        protected override BaseControl GetRenderingControl(RenderingColumnTypeDataProvider provider)
        {
            BaseSimpleControl baseSimpleControl = null;
            if (provider.CurrentColumn != null)
            {
                switch (provider.CurrentColumn.ColumnType)
                {
                    case ColumnType.Text:
                        baseSimpleControl = new TextAnswer();
                        break;
                    case ColumnType.NumericAnswer:
                        baseSimpleControl = new NumericAnswer();
                        break;
                    case ColumnType.RadioButton:
                        baseSimpleControl = new RadioButton();
                        break;
                    case ColumnType.CheckBox:
                        baseSimpleControl = new CheckBox();
                        break;
                    case ColumnType.ImageSelector:
                        baseSimpleControl = new ImageSelector();
                        break;
                    case ColumnType.DropDownList:
                        baseSimpleControl = new DropDown();
                        break;
                    case ColumnType.Slider:
                        baseSimpleControl = new Slider();
                        break;
                    case ColumnType.StarRating:
                        baseSimpleControl = new StarRating();
                        break;
                    default:
                        throw new Evsano.API.Exceptions.Renderers.UnknownQuestionTypeException(provider.CurrentColumn.ColumnType.ToString());
                }
            }
            baseSimpleControl.Initialize(provider);
            baseSimpleControl.HttpContextProvider = HttpContextProvider;
            return baseSimpleControl;
        }
        /// <summary>
        /// Queues the class attribute for the tag the caller opens next. For each non-null cached
        /// hide-if, cssClass is extended with the logic class and a "variableif" + index class.
        /// When columnIndex is given, only that entry counts, so 2 adds at most "variableif2".
        /// Non-variable rows, and rows without cached hide-ifs, get cssClass unchanged.
        /// </summary>
        public virtual void RenderVariableHideIf(HtmlTextWriter htmlWriter, Row row, string cssClass, int? columnIndex = null)
        {
            if (row is VariableRow && ((VariableRow)row).CachedVariableHideIfs != null)
            {
                VariableRow row2 = (VariableRow)row;
                for (int i = 0; i != row2.CachedVariableHideIfs.Length; i++)
                {
                    if (row2.CachedVariableHideIfs[i] != null)
                    {
                        if (columnIndex != null)
                        {
                            int num = i;
                            int? num2 = columnIndex;
                            // This is true only when columnIndex has a value equal to i; every
                            // other index is skipped.
                            if (!(num == num2.GetValueOrDefault() & num2 != null))
                            {
                                continue;
                            }
                        }
                        cssClass = BaseControl.ConcatCssClasses(new[] { cssClass, ClientLogicRenderer.RenderVariableIfLogic(htmlWriter, this.Provider, row2.CachedVariableHideIfs[i], new int?(i)), "variableif" + i });
                    }
                }
            }
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, cssClass);
        }
        /// <summary>
        /// Grids give no simulated answer.
        /// </summary>
        public override Answer GetSimulatedAnswer(IVariable variable, IEnumerable<Evsano.API.SurveySimulator.ChoiceProbability> choiceProbabilities)
        {
            return null;
        }
        /// <summary>
        /// Grids list only the accordion script from the mobile directory.
        /// </summary>
        public override IEnumerable<string> GetJavascriptPrerequisites()
        {
            yield return String.Format("{0}Accordion.js", ScriptsBaseDirectory);
            yield break;
        }
    }
}
