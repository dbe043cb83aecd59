/*
 * Turns one questionnaire question into HTML table markup in two layouts: ToHtml builds a
 * two-column question table with a nested six-column choice table, and ToHtmlWord builds a
 * four-column variant with dot-padded labels. Both read a description DataRow, the option lists,
 * the choice and response rows and their frequency rows, all assigned through properties before
 * rendering. Frequencies, percentages, N, mean and standard deviation come from those rows and
 * ResponseCount. RenderHtml instead walks the answer table from the other constructor and prints
 * one numbered block per question or matrix row. Mean and deviation are stored in fields first,
 * then read by their row writers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using static Torrira.Data.Reporting.Manager;
using System.Data.SqlTypes;
using Torrira.Reporting.GenericReportRequest.xml;


namespace Torrira.Reporting.HTML
{
    /// <summary>
    /// Holds the settings and row data for a single question. An instance is built either from a
    /// description row, for ToHtml and ToHtmlWord, or from an answer table, for RenderHtml. The
    /// fields that the other path needs stay unset.
    /// </summary>
    [Serializable]
	public class HtmlQuestion
	{
        /// <summary>
        /// Non-breaking space written into cells that would otherwise be empty, so each column
        /// keeps its place in the row.
        /// </summary>
        private const string HTML_SPACE = "&nbsp;";
        
		/// <summary>
		/// Answer rows for RenderHtml. Each row needs alias, matrixNo, rpsMatrix, longLabelText and
		/// responseText, plus responseModifiedDate when hasResponseDate is true.
		/// </summary>
		private DataTable individualQuestionnaireDT;
		/// <summary>
		/// When false, the date cell of each rendered answer block is written empty instead of
		/// reading responseModifiedDate.
		/// </summary>
		private bool hasResponseDate;
		/// <summary>
		/// The question's description row, which supplies label, number, mask, bounds and every
		/// other question attribute. This field and the row arrays below are excluded from
		/// serialization, so after deserialization they are null and must be assigned again before
		/// any rendering that reads them.
		/// </summary>
		[NonSerialized]
		private DataRow description;
		/// <summary>
		/// Defined choices. Each row is drawn unless its code consists only of '$' characters.
		/// </summary>
		[NonSerialized]
		private DataRow[] questionChoices;
		/// <summary>
		/// Frequency rows, matched to choices by comparing their Code column as text.
		/// </summary>
		[NonSerialized]
		private DataRow[] questionChoicesFrequencies;
		/// <summary>
		/// Response rows, shown after the choices only when codesOnly is false.
		/// </summary>
		[NonSerialized]
		private DataRow[] questionResponses;
		/// <summary>
		/// Frequency rows matched to responses by Code, in the same way as the choice frequencies.
		/// </summary>
		[NonSerialized]
		private DataRow[] questionResponsesFrequencies;
		/// <summary>
		/// Keys read from this list are number, label, inactive, structure, modifDate, message,
		/// longLabel, shortLabel, skipTo, mask, blocks and textPos. The header and detail writers
		/// call Contains on it with no null check, so it must be set before ToHtml or ToHtmlWord.
		/// </summary>
		private List<string> selectedQuestionOptions;
		/// <summary>
		/// Keys read are choiceLabel, choiceCode, choiceAttribute, choiceSkipTo and choiceRotation.
		/// SetEliminateHtml and its Word twin read it unconditionally, so it must be non-null
		/// whenever a description is rendered.
		/// </summary>
		private List<string> selectedChoiceOptions;
		/// <summary>
		/// Keys read are TotalQuestionResponses, Mean, StdDeviation, Frequencies and Percentages.
		/// Most checks tolerate null, but the responses section of both choice tables reads it
		/// directly once codesOnly is false.
		/// </summary>
		private List<string> selectedStatistics;
        /// <summary>
        /// Controls brace markup in both text processors. PreviewLabel leaves braces as typed, and
        /// ConvertHTML turns them into real tags. Any other value turns them into tags and then
        /// strips them.
        /// </summary>
        private HTMLOption htmlOption;
        /// <summary>
        /// When the description label is INT, the alias is shown as $R and choice frequencies come
        /// from each choice row's own frequency column.
        /// </summary>
        private bool replaceINT;
        private bool showMatrixLines;
        /// <summary>
        /// Text shown after the report-executed caption in RenderHtml's header.
        /// </summary>
        private string generatedDate = "";
        /// <summary>
        /// Denominator for every percentage and the value shown in the N rows. Zero makes every
        /// percentage 0.
        /// </summary>
        private int responseCount;
        /// <summary>
        /// Value printed in the textPos row. Unlike most printed values, it does not come from the
        /// description.
        /// </summary>
        private int textPosition;
        /// <summary>
        /// True by default, which hides the responses section in both choice tables until a caller
        /// clears it.
        /// </summary>
        private bool codesOnly = true;
        /// <summary>
        /// Matrix key appended to the alias when isMatrixLine is set. In the numbered header,
        /// GetMatrixRowFormat splits it into four-digit groups.
        /// </summary>
        private long matrixNo = 0;
        private bool isMatrixLine;
        private bool respondentBase;
        /// <summary>
        /// CreateStatistics or CreateMeanDerivationWord fills this just before the row writer that
        /// prints it. Null means the mask does not enable numeric statistics. StandardDeviation
        /// reuses a value already stored here rather than recomputing it.
        /// </summary>
        private double? mean;
        private double? stdDeviation;


        /// <summary>
        /// Prepares an instance for RenderHtml only. description stays null, so the
        /// description-based members need the other constructor.
        /// </summary>
        public HtmlQuestion( DataTable _IndividualQuest , string _generatedDate , bool _hasResponseDate)
        {
            individualQuestionnaireDT = _IndividualQuest;
            generatedDate = _generatedDate;
            hasResponseDate = _hasResponseDate;
        }
		
		/// <summary>
		/// Prepares an instance for ToHtml or ToHtmlWord. The option lists, row arrays and counts
		/// still have to be assigned through the properties.
		/// </summary>
		public HtmlQuestion(DataRow _desc)
		{
            this.description = _desc;
		}

        public List<string> QuestionDisplayOptions
        {
            get { return selectedQuestionOptions; }
            set { selectedQuestionOptions = value; }
        }

        public List<string> ChoiceDisplayOptions
        {
            get { return selectedChoiceOptions; }
            set { selectedChoiceOptions = value; }
        }

        public List<string> StatisticDisplayOptions
        {
            get { return selectedStatistics; }
            set { selectedStatistics = value; }
        }

		/// <summary>
		/// Defined choice rows for the choice table. Mean and StandardDeviation iterate them with
		/// no null check once the mask enables statistics.
		/// </summary>
		public DataRow[] Choices
		{
			get{ return questionChoices; }
			set{ questionChoices = value; }
		}

		public DataRow[] ChoicesFrequencies
		{
			get{ return questionChoicesFrequencies; }
			set{ questionChoicesFrequencies = value; }
		}

		/// <summary>
		/// Response rows. Mean and StandardDeviation also iterate these directly, so an empty array
		/// rather than null is needed when those statistics run.
		/// </summary>
		public DataRow[] Responses
		{
			get{ return questionResponses; }
			set{ questionResponses = value; }
		}

		public DataRow[] ResponsesFrequencies
		{
			get{ return questionResponsesFrequencies; }
			set{ questionResponsesFrequencies = value; }
		}

		public HTMLOption HtmlOption
		{
			get{ return htmlOption; }
			set{ htmlOption = value; }
		}

		/// <summary>
		/// Default true. While true, response rows never appear in either choice table.
		/// </summary>
		public bool CodesOnly
		{
			get{ return codesOnly; }
			set{ codesOnly = value; }
		}

        public bool ReplaceINT
        {
            get { return replaceINT; }
            set { replaceINT = value; }
        }

        public bool ShowMatrixLines
        {
            get { return showMatrixLines; }
            set { showMatrixLines = value; }
        }

        public int ResponseCount
        {
            get { return responseCount; }
            set { responseCount = value; }
        }

        public int TextPosition
        {
            get { return textPosition; }
            set { textPosition = value; }
        }

        public long MatrixNo
        {
            get { return matrixNo; }
            set { matrixNo = value; }
        }

        /// <summary>
        /// Roster nesting depth. Zero or less shows no roster line, 1 shows a plain roster line,
        /// and higher values include their level number.
        /// </summary>
        public int Level { get; set; }

        /// <summary>
        /// When true, the alias gets an underscore and the matrix key, unless the INT replacement
        /// applies first.
        /// </summary>
        public bool IsMatrixLine { get { return isMatrixLine; } set { isMatrixLine = value; } }

        public bool RespondentBase { get { return respondentBase; } set { respondentBase = value; } }

        #region Private
        
        private string QuestionLabel
		{
			get { return (description["label"].ToString()); }
		}

		/// <summary>
		/// True only when the inactive display option is chosen and the description's inactive
		/// column prints as true in any letter case. Without the option, even an inactive question
		/// gets no (I) mark.
		/// </summary>
		private bool Inactive
		{
            get
            {
                bool inactive = false;
                if ((selectedQuestionOptions.Contains("inactive")) && (description["inactive"].ToString().ToLower() == "true"))
                {
                    inactive = true;
                }
                return inactive;
            }
		}

		/// <summary>
		/// Angle brackets already in the text are escaped to entities first, so only
		/// brace-delimited markup can become tags in TraiterTextePourCodeHTML. For example a&lt;b
		/// becomes a&amp;lt;b and survives the tag-stripping regex.
		/// </summary>
		private string Message
		{
            get
            {
                string message = description["message"].ToString();
                message = message.Replace("<", "&lt;");
                message = message.Replace(">", "&gt;");
                return TraiterTextePourCodeHTML(message);
            }
		}

		/// <summary>
		/// Same escaping and brace handling as Message, applied to the longLabel column.
		/// </summary>
		private string LongLabel
		{
            get
            {
                string longlabel = description["longLabel"].ToString();
                longlabel = longlabel.Replace("<", "&lt;");
                longlabel = longlabel.Replace(">", "&gt;");
                return TraiterTextePourCodeHTML(longlabel);
            }
        }

        /// <summary>
        /// Same escaping and brace handling as Message, applied to the shortLabel column.
        /// </summary>
        private string ShortLabel
        {
            get
            {
                string shortlabel = description["shortLabel"].ToString();
                shortlabel = shortlabel.Replace("<", "&lt;");
                shortlabel = shortlabel.Replace(">", "&gt;");
                return TraiterTextePourCodeHTML(shortlabel);
            }
        }

		/// <summary>
		/// Gives Multiple when maxAnswers parses above 1, so "3" gives Multiple and "1" gives
		/// Single. An empty maxAnswers also gives the translated Single. A non-numeric, non-empty
		/// value makes int.Parse throw FormatException. Only the Single text passes through
		/// Translate.
		/// </summary>
		private string VariableType
		{
			get
            {
                string vType = string.Empty;

                if ((!MaxAnswers.Equals("")) && (int.Parse(MaxAnswers) > 1))
                    vType = "Multiple";
                else
                    vType = SessionInformationProvider.Translate("Single");

                return vType;
                
             }
		}

		/// <summary>
		/// Compares with the exact text True, which is how a boolean column prints. Any other
		/// value, including an empty cell, gives no Open mark.
		/// </summary>
		private string Open
		{
            get
            {
                if (description["OpenVariable"].ToString() == "True")
                    return "Open";
                else
                    return string.Empty;
            }
		}

		private string Length
		{
			get{ return description["Length"].ToString(); }
		}

		private string MinAnswers
		{
			get{ return description["minAnswers"].ToString(); }
		}

		private string MaxAnswers
		{
			get{ return description["maxAnswers"].ToString(); }
		}

		/// <summary>
		/// Maps choicesOrderPresentation codes 1, 2 and 3 to inversion, permutation and rotation
		/// lines. Any other value yields an empty string, which suppresses the order row.
		/// </summary>
		private string OrderPresentation
		{
			get
			{
				string order = string.Empty;
				if (description["choicesOrderPresentation"].ToString() == "1")
					order = "==> Inversion";
				else if (description["choicesOrderPresentation"].ToString() == "2")
					order = "==> Permutation";
				else if (description["choicesOrderPresentation"].ToString() == "3")
					order = "==> Rotation";
				return order;
			}
		}

		/// <summary>
		/// Every value except the text 0 gives a serie line. A database null prints as an empty
		/// string, so it also shows the line.
		/// </summary>
		private string Serie
		{
			get 
			{
				string serie = string.Empty;
				if (description["serie"].ToString() != "0")
					serie = "==> Serie";

				return serie;
			}
		}

		/// <summary>
		/// For example Level 2 gives ==&gt; Level 2 Roster. Zero or negative levels give an empty
		/// string, so SetBlocksHtml draws no roster row.
		/// </summary>
		private string Roster
		{
			get
			{
				if (Level == 1)
					return "==> Roster";
				else if (Level > 1)
					return String.Format("==> Level {0} Roster", Level);
				else
					return string.Empty;
			}
		}

		/// <summary>
		/// An empty label yields a non-breaking space. Any other label goes through brace handling
		/// under the current htmlOption.
		/// </summary>
		private string ChoiceLabel(DataRow _choice)
		{
            if (_choice["label"].ToString() != string.Empty)
                return TraiterTextePourCodeHTML(_choice["label"].ToString());
            else
                return HTML_SPACE;
            
		}

		/// <summary>
		/// A code made only of '$' characters, such as $ or $$, returns null, and every caller
		/// reads that as "skip this row". An empty code gives a non-breaking space. The loop
		/// returns at the first character that is not '$', so $1 is kept and HTML-encoded.
		/// </summary>
		private string ChoiceCode( DataRow _choice)
		{
            string ch = _choice["code"].ToString();

            if (ch == string.Empty) return HTML_SPACE;

            for (int i = 0; i < ch.Length; i++)
                if (ch[i] != '$') return WebUtility.HtmlEncode(ch);

            return null;
        }

		/// <summary>
		/// Prefixes a non-empty skipTo target with an arrow. An empty target gives a non-breaking
		/// space.
		/// </summary>
		private string ChoiceSkipTo(DataRow _choice)
		{
            if (_choice["skipTo"].ToString() != string.Empty)
                return "==> " + _choice["skipTo"].ToString();
            else
                return HTML_SPACE;
		}

        /// <summary>
        /// Returns integer text that the choice tables parse back with int.Parse for their running
        /// total. Outside the INT case, the value is the sum computed by CalculateChoiceFrequency.
        /// </summary>
        private string ChoiceFrequency(DataRow _choice)
        {
            int Frequency = 0;
            
            // Special Case - When certain criteria are met, we make an exception and use the value of the frequency which is currently in the _choice DataRow.
            if (description["label"].ToString() == "INT" && replaceINT)
            {
                Frequency = Convert.ToInt32(_choice["frequency"]);
            }
            else
            {
                Frequency = CalculateChoiceFrequency(_choice);
            }
            return Frequency.ToString();
        }

		/// <summary>
		/// Divides the same frequency that ChoiceFrequency uses by responseCount and formats it
		/// with P in the current culture. For example, 5 of 20 gives 0.25, shown as 25.00% or
		/// similar. A responseCount of 0 skips the division and shows 0.00%.
		/// </summary>
		private string ChoicePercentage(DataRow _choice)
		{
            double freq = 0;
            
            // Special Case - When certain criteria are met, we make an exception and use the value of the frequency which is currently in the _choice DataRow.
            if (description["label"].ToString() == "INT" && replaceINT)
            {
                freq = Convert.ToDouble( _choice["frequency"]);
            }
            else
            {
                freq = Convert.ToDouble(CalculateChoiceFrequency(_choice));
            }
        
			double result = 0.0;
			if(responseCount != 0)
				result = freq / responseCount;
			
			return result.ToString("P");
		}

        /// <summary>
        /// Sum of the matching response frequency rows, as integer text. Unlike choices, responses
        /// have no INT special case.
        /// </summary>
        private string ResponseFrequency(DataRow _response)
        {
            return (CalculateResponseFrequency(_response).ToString());            
        }

        /// <summary>
        /// Same division and formatting as ChoicePercentage, but over response frequencies. A
        /// responseCount of 0 gives 0.
        /// </summary>
        private string ResponsePercentage(DataRow _response)
        {
            double freq = Convert.ToDouble(CalculateResponseFrequency(_response));
          
            double result = 0.0;
            if (responseCount != 0)
                result = freq / responseCount;

            return result.ToString("P");
        }

        /// <summary>
        /// Writes the number cell straight from the description, without encoding.
        /// </summary>
        private void SetQuestionNumberHtml(StringBuilder _questionHeader)
        {
            _questionHeader.AppendLine("    <td class=\"number\">" + description["number"].ToString() + "</td>");
        }

        private static string GetMatrixRowFormat(long _rpsMatrix)
        {
            // Converts a matrix key into a readable dash-separated format for display.
            // Ex 10003 is returned as 1-3.
            string returnedValue = "";
            // Each pass takes the lowest four digits as one group and puts it in front, adding a
            // dash when text already exists. So 10003 yields 3, then 1, giving 1-3. The loop stops
            // at the first group equal to zero, which also covers an exhausted key. A key of 0 or
            // a negative key returns an empty string.
            while (true)
            {
                long matrix = (_rpsMatrix % 10000);
                if (matrix <= 0)
                {
                    break;
                }

                _rpsMatrix = _rpsMatrix / 10000;
                returnedValue = string.Format("{0}{1}", matrix, returnedValue.Length > 0 ? "-" : "") + returnedValue;
            }
            return returnedValue;
        }

        /// <summary>
        /// Alias cell used when only the label option is chosen. INT with replaceINT shows $R. A
        /// matrix line shows the raw matrixNo after an underscore, so Q5 with 10003 gives Q5_10003.
        /// Inactive questions get (I).
        /// </summary>
        private void SetQuestionAliasHtml(StringBuilder _questionHeader)
        {        
            string label = description["label"].ToString();

            if (label == "INT" && replaceINT)
            {
                label = "$R";
            }
            else if (isMatrixLine)
            {
                label = label + "_" + matrixNo.ToString();
            }

            if (Inactive)
                label += " (I)";

            _questionHeader.AppendLine("    <td class=\"aliasNumber\">" + label + "</td>");
        }

        /// <summary>
        /// Writes the number cell first, then the alias cell. Here a matrix line uses
        /// GetMatrixRowFormat, so Q5 with matrixNo 10003 becomes Q5_1-3.
        /// </summary>
        private void SetQuestionAliasNumberHtml(StringBuilder _questionHeader)
        {
            // First call ourselvs to add the Question Number Cell
            SetQuestionNumberHtml(_questionHeader);

            // Now add the Question Alias Cell
            string label = description["label"].ToString();

            if (label == "INT" && replaceINT)
            {
                label = "$R";
            }
            else if (isMatrixLine)
            {
                label = label + "_" + GetMatrixRowFormat(matrixNo);
            }

            if (Inactive)
                label += " (I)";
            

            _questionHeader.AppendLine("    <td class=\"aliasNumber\">" + label + "</td>");
        }

        /// <summary>
        /// Writes the type line, for example Multiple , Open when the variable is open, then the
        /// min, max and length line. Both rows appear whenever the structure option is chosen, even
        /// if those columns are empty.
        /// </summary>
        private void SetStructureHtml(StringBuilder _questionDetail)
        {

            if (this.selectedQuestionOptions.Contains("structure"))
            {
                string _strctr = VariableType;

                if (!Open.Equals(""))
                {
                    if (_strctr.Equals(string.Empty))
                        _strctr = Open;
                    else
                        _strctr = _strctr + " , " + Open;
                }

                _questionDetail.AppendLine("<tr class=\"structure\">");
                _questionDetail.AppendLine("    <td align=\"right\" colspan=\"2\">" + _strctr+ "</td>");
                _questionDetail.AppendLine("</tr>");

                _questionDetail.AppendLine("<tr class=\"structure2\">");
                _questionDetail.AppendLine("    <td align=\"right\" colspan=\"2\"><p>Min = " + MinAnswers + "   Max = " + MaxAnswers + "    L = " + this.Length + "</p></td>");
                _questionDetail.AppendLine("</tr>");
            }
        }

        /// <summary>
        /// Emits a date row only when the option is chosen and the description's modifDate is
        /// non-empty. The date is printed as stored.
        /// </summary>
        private void SetLastModificationDateHtml(StringBuilder _questionDetail)
        {
            if (this.selectedQuestionOptions.Contains("modifDate"))
            {
                string _mDate = description["modifDate"].ToString();

                if (_mDate != String.Empty)
                {
                    _questionDetail.AppendLine("<tr class=\"modifDate\">");
                    _questionDetail.AppendLine("    <td align=\"right\" colspan=\"2\">" + _mDate + "</td>");
                    _questionDetail.AppendLine("</tr>");
                }
            }
        }

        /// <summary>
        /// The empty test runs on the processed text. A message such as {b}{/b} is stripped to
        /// nothing outside ConvertHTML and PreviewLabel, so no row is drawn.
        /// </summary>
        private void SetMessageHtml(StringBuilder _questionDetail)
        {
            if ((this.selectedQuestionOptions.Contains("message")) && (this.Message != String.Empty))
			{
                _questionDetail.AppendLine("<tr class=\"messageRow\">");
                _questionDetail.AppendLine("    <td colspan=\"2\"><div class=\"message\">" + this.Message + "</div></td>");
                _questionDetail.AppendLine("</tr>");
			}
        }

        /// <summary>
        /// As with the message, a label that becomes empty after tag stripping draws no row.
        /// </summary>
        private void SetLongLabelHtml(StringBuilder _questionDetail)
        {
            if ((this.selectedQuestionOptions.Contains("longLabel")) && (this.LongLabel != String.Empty))
            {
                _questionDetail.AppendLine("<tr class=\"longLabel\">");
                _questionDetail.AppendLine("    <td align=\"left\" colspan=\"2\">" + this.LongLabel + "</td>");
                _questionDetail.AppendLine("</tr>");
            }
        }

        private void SetShortLabelHtml(StringBuilder _questionDetail)
        {
            if ((this.selectedQuestionOptions.Contains("shortLabel")) && (this.ShortLabel != String.Empty))
            {
                _questionDetail.AppendLine("<tr class=\"shortLabel\">");
                _questionDetail.AppendLine("    <td align=\"left\" colspan=\"2\">" + this.ShortLabel + "</td>");
                _questionDetail.AppendLine("</tr>");
            }
        }

        /// <summary>
        /// Draws one skip-logic cell when any of skipTo, elseTo or condition is set. The parts are
        /// written with Append, not AppendLine, so they share one line inside the div, separated by
        /// &lt;/br&gt;. The else part is prefixed with the translated Else.
        /// </summary>
        private void SetSkipToHtml(StringBuilder _questionDetail)
		{
            if (this.selectedQuestionOptions.Contains("skipTo"))
            {
                if (description["skipTo"].ToString() != string.Empty ||
                    description["elseTo"].ToString() != string.Empty ||
                    description["condition"].ToString() != string.Empty)
                {
                    _questionDetail.AppendLine("<tr>");
                    _questionDetail.AppendLine("    <td class=\"skipToRow\" colspan=\"2\">");
                    _questionDetail.AppendLine("        <div class=\"skipTo\">");
                    
                    if (description["skipTo"].ToString() != string.Empty)
                    {
                        _questionDetail.Append("==> " + description["skipTo"].ToString());
                    }

                    if (description["elseTo"].ToString() != string.Empty)
                    {
                        _questionDetail.Append("</br>" + SessionInformationProvider.Translate("Else") + " ==> " + description["elseTo"].ToString());
                    }

                    if (description["condition"].ToString() != string.Empty)
                    {
                        _questionDetail.Append("</br>" + description["condition"].ToString());
                    }
                   
                    _questionDetail.AppendLine("        </div>");
                    _questionDetail.AppendLine("    </td>");
                    _questionDetail.AppendLine("</tr>");
                }
            }
		}

		/// <summary>
		/// Writes the mask column inside a code element without encoding. The row appears whenever
		/// the option is chosen, even for an empty mask.
		/// </summary>
		private void SetMaskHtml(StringBuilder _questionDetail)
		{
            if (this.selectedQuestionOptions.Contains("mask"))
            {
                _questionDetail.AppendLine("<tr>");
                _questionDetail.AppendLine("    <td align=\"left\" colspan=\"2\"><code>" + description["mask"].ToString() + "</code></td>");
                _questionDetail.AppendLine("</tr>");
            }
		}

		/// <summary>
		/// Groups the order, serie and roster rows under the blocks option. The order row also
		/// needs the choiceRotation choice option; serie and roster need only blocks.
		/// </summary>
		private void SetBlocksHtml(StringBuilder _questionDetail)
		{
            if (this.selectedQuestionOptions.Contains("blocks"))
            {
                if ((this.OrderPresentation != String.Empty) && (this.selectedChoiceOptions.Contains("choiceRotation")))
                {
                    _questionDetail.AppendLine("<tr class=\"order\">");
                    _questionDetail.AppendLine("    <td align=\"left\" colspan=\"2\"> " + OrderPresentation + "</td>");
                    _questionDetail.AppendLine("</tr>");
                }

                if (Serie != String.Empty)
                {
                    _questionDetail.AppendLine("<tr class=\"serie\">");
                    _questionDetail.AppendLine("    <td align=\"left\" colspan=\"2\"> " + Serie + "</td>");
                    _questionDetail.AppendLine("</tr>");
                }


                if (this.Roster != string.Empty)
                {
                    _questionDetail.AppendLine("<tr class=\"roster\">");
                    _questionDetail.AppendLine("    <td align=\"left\" colspan=\"2\"> " + this.Roster + "</td>");
                    _questionDetail.AppendLine("</tr>");
                }
            }
		}

		/// <summary>
		/// Draws the eliminate and according-to rows only when choiceRotation is chosen and
		/// eliminateChoicesUpTo is not the text 0. An empty cell is not "0", so it also draws them.
		/// These cells carry a width instead of a colspan.
		/// </summary>
		private void SetEliminateHtml(StringBuilder _questionDetail)
		{
            if (this.selectedChoiceOptions.Contains("choiceRotation"))
            {
                string _eliminate = string.Empty;
                string _ac = string.Empty;

                if (description["eliminateChoicesUpTo"].ToString() != "0")
                {
                    _questionDetail.AppendLine("<tr class=\"eliminate\">");

                    _eliminate = SessionInformationProvider.Translate("Eliminate") + " -> " + description["eliminateChoicesUpTo"].ToString();

                    _questionDetail.AppendLine("    <td align=\"left\" style=\"width:33%;\">" + _eliminate + "</td>");
                    _questionDetail.AppendLine("</tr>");
                    
                    _questionDetail.AppendLine("<tr class=\"accordingTo\">");
                    _ac = SessionInformationProvider.Translate("AccordingTo") + " -> " + description["eliminateChoicesAccordingTo"].ToString();
                    _questionDetail.AppendLine("    <td align=\"left\" style=\"width:33%;\">" + _ac + "</td>");
                    _questionDetail.AppendLine("</tr>");

                }                
            }
		}

        /// <summary>
        /// Prints the textPosition property under the textPos option.
        /// </summary>
        private void SetTextPosition(StringBuilder _questionDetail)
        {
            if (this.selectedQuestionOptions.Contains("textPos"))
            {
                _questionDetail.AppendLine("<tr class=\"textPos\">");
                _questionDetail.AppendLine("    <td align=\"left\" colspan=\"2\">Position: " + textPosition.ToString() + "</td>");
                _questionDetail.AppendLine("</tr>");
            }
        }

        /// <summary>
        /// Reads the mean field, so the caller must store Mean() there first. The N format gives
        /// two decimals in most cultures. A null mean draws nothing.
        /// </summary>
        private void SetQuestionMeanHtml(StringBuilder _questionStats)
        {
            if (this.mean != null)
            {
                _questionStats.AppendLine("<tr class=\"mean\">");
                _questionStats.AppendLine("    <td align=\"left\" style=\"width:33%;\">" + SessionInformationProvider.Translate("Mean") + ": " + mean.Value.ToString("N") + "</td>");
                _questionStats.AppendLine("</tr>");
            }
        }

        /// <summary>
        /// Reads the stdDeviation field, which the caller fills from StandardDeviation()
        /// immediately before. A null value draws nothing.
        /// </summary>
        private void SetQuestionStdDeviationHtml(StringBuilder _questionStats)
        {
            if (this.stdDeviation != null)
            {
                _questionStats.AppendLine("<tr class=\"stdDeviation\">");
                _questionStats.AppendLine("    <td align=\"left\" style=\"width:33%;\">" + SessionInformationProvider.Translate("StandardDeviation") + ": " + stdDeviation.Value.ToString("N") + "</td>");
                _questionStats.AppendLine("</tr>");
            }
        }

        /// <summary>
        /// Prints responseCount as N. CreateStatistics tests the same key before calling, so this
        /// inner test matters only for other callers.
        /// </summary>
        private void SetQuestionRespondentCountHtml(StringBuilder _questionStats)
        {
            // CALCULATED STATISTICS
            if (this.selectedStatistics != null && this.selectedStatistics.Contains("TotalQuestionResponses"))
            {
                _questionStats.AppendLine("<tr class=\"questionTotal\">");
                _questionStats.AppendLine("    <td align=\"left\" style=\"width:33%;\">N: " + this.responseCount.ToString() + "</td>");
                _questionStats.AppendLine("</tr>");
            }
        }

        /// <summary>
        /// Treats { and } as tag delimiters. Empty input and PreviewLabel return the text
        /// unchanged. ConvertHTML turns braces into angle brackets, so a {b}x{/b} becomes a
        /// &lt;b&gt;x&lt;/b&gt;. Any other option does the same and then removes every &lt;...&gt;
        /// span, leaving a x. Entity-escaped brackets from the callers contain no &lt; and
        /// therefore survive.
        /// </summary>
        private string TraiterTextePourCodeHTML(string label)
        {
            const string CHEV_F = "{";
            const string CHEV_L = "}";
            const string CHEV_F_RESULT = "<";
            const string CHEV_L_RESULT = ">";

            int longeur = label.Length;
            string resultat = label;

            if (longeur == 0)
            {
                return resultat;
            }

            if (htmlOption == HTMLOption.PreviewLabel)
            {
                return resultat;
            }

            resultat = resultat.Replace(CHEV_F, CHEV_F_RESULT);
            resultat = resultat.Replace(CHEV_L, CHEV_L_RESULT);

            if (htmlOption == HTMLOption.ConvertHTML)
            {
                return resultat;
            }

            // The non-greedy pattern allows no < inside a match, so each tag is removed on its own
            // and the text between tags is kept.
            resultat = Regex.Replace(resultat, "<[^<]+?>", string.Empty);
            return resultat;
        }

        /// <summary>
        /// Writes a report header, then one block per question, numbered by cpt in output order.
        /// Rows are walked in table order. A row starts a new block only when its alias differs
        /// from the previous row's and it is either outside a matrix or in a different matrix from
        /// the previous row. Rows of one question must therefore be adjacent.
        /// </summary>
        public string RenderHtml()
        {
            StringBuilder htmlresult = new StringBuilder();
            // The first header row holds fixed project and title text; the second shows
            // generatedDate after the translated caption.
            htmlresult.AppendLine("<table class=\"reportHeader\">");
            htmlresult.AppendLine("    <tr>");
            htmlresult.AppendLine("        <td align=\"left\" style=\"width:50%;\">" + SessionInformationProvider.Translate("Project") + ": WTC </td>");
            htmlresult.AppendLine("        <td align=\"right\" style=\"width:50%;\">Questionnaire Web</td>");
            htmlresult.AppendLine("    </tr>");
            htmlresult.AppendLine("    <tr>");
            htmlresult.AppendLine("        <td colspan=\"2\" align=\"left\">" + SessionInformationProvider.Translate("ReportExecutedOn")+ ": " + this.generatedDate + "</td>");
            htmlresult.AppendLine("    </tr>");
            htmlresult.AppendLine("</table>");
            htmlresult.AppendLine("<br/>");

            string aliasCurrent = "";
            string matrixCurrent = "0";
            int cpt = 1;

            //We must parse the resul of the query to find the matrix
            foreach (DataRow dr in individualQuestionnaireDT.Rows)
            {
                // Trace with alias/matrixNo rows A/0, A/0, B/7, B/7. The first A row prints A's
                // block, and the second is skipped because the alias repeats. The first B row
                // prints every matrix-7 row, and the second is skipped because matrix 7 repeats.
                if ((dr["matrixNo"].ToString() == "0") || (matrixCurrent != dr["matrixNo"].ToString()))
                {
                    if (aliasCurrent != dr["alias"].ToString())
                    {
                        if (dr["matrixNo"].ToString() != "0")
                        {
                            // The filter and sort stay on the table's DefaultView after this
                            // method returns. The outer loop walks Rows directly, so they do not
                            // affect it. Each row of the matrix gets its own numbered block, in
                            // rpsMatrix order.
                            individualQuestionnaireDT.DefaultView.RowFilter = "matrixNo=" + dr["matrixNo"].ToString();
                            individualQuestionnaireDT.DefaultView.Sort = "rpsMatrix";
                            foreach (DataRowView drv in individualQuestionnaireDT.DefaultView)
                            {
                                PrintMatrixQuestions(htmlresult, drv, cpt++);
                            }
                        }
                        else
                        {
                            // PrintQuestions gathers every row that shares this alias into one
                            // block.
                            PrintQuestions(htmlresult, dr, cpt++);
                        }
                    }
                }
                // The tracking values are updated for every row, printed or not, so each
                // comparison is against the immediately preceding row.
                aliasCurrent = dr["Alias"].ToString();
                matrixCurrent = dr["matrixNo"].ToString();
                
            }

            return htmlresult.ToString();
        }


        /// <summary>
        /// Draws one block for a single matrix row: the running number, the response date (empty
        /// when hasResponseDate is false), the long label when present, and the row's own response
        /// text. longLabelText is inserted as stored, while responseText is HTML-encoded.
        /// </summary>
        private void PrintMatrixQuestions(StringBuilder _htmlQuestionnaire, DataRowView _questionRow, int _cpt)
        {
            string mDate = "";

            if(hasResponseDate)
                mDate = _questionRow["responseModifiedDate"].ToString();

         

            _htmlQuestionnaire.AppendLine("<table class=\"questionTable\">");
            _htmlQuestionnaire.Append("<tr class=\"tableHeader\">");

            _htmlQuestionnaire.Append("    <td class=\"number\">" + _cpt.ToString() + "</td>");
            _htmlQuestionnaire.Append("</tr>");

            _htmlQuestionnaire.AppendLine("<tr class=\"modifDate\">");
            _htmlQuestionnaire.AppendLine("    <td align=\"right\" colspan=\"2\">" + mDate + "</td>");
            _htmlQuestionnaire.AppendLine("</tr>");
            
            
            if (_questionRow["longLabelText"].ToString() != String.Empty)
            {
                _htmlQuestionnaire.AppendLine("<tr class=\"longLabel\">");
                _htmlQuestionnaire.AppendLine("    <td align=\"left\" colspan=\"2\">" + _questionRow["longLabelText"].ToString()+ "</td>");
                _htmlQuestionnaire.AppendLine("</tr>");
            }
            
            //Print choice table
            _htmlQuestionnaire.AppendLine("<tr>");
            _htmlQuestionnaire.AppendLine("    <td colspan=\"2\" align=\"center\">");
            _htmlQuestionnaire.AppendLine("        <table class=\"choiceTable\">");
            
            if (_questionRow["responseText"].ToString()!= string.Empty)
            {
                _htmlQuestionnaire.AppendLine("<tr class=\"choiceRow\">");
                _htmlQuestionnaire.AppendLine("    <td class=\"choiceLabelCell\">" + WebUtility.HtmlEncode(_questionRow["responseText"].ToString()) + "</td>");
                _htmlQuestionnaire.AppendLine("</tr>");
            }
            
            _htmlQuestionnaire.AppendLine("</table>");
            _htmlQuestionnaire.AppendLine("</td>");
            _htmlQuestionnaire.AppendLine("</tr>");
            _htmlQuestionnaire.AppendLine("</table>");
            _htmlQuestionnaire.AppendLine("<br/>");
        }

        /// <summary>
        /// Same layout as PrintMatrixQuestions, but the inner table lists the responseText of every
        /// table row with this alias, found with DataTable.Select. Rows with empty text are
        /// skipped.
        /// </summary>
        private void PrintQuestions(StringBuilder _htmlQuestionnaire, DataRow _questionRow, int _cpt)
        {
            string mDate = "";

            if(hasResponseDate)
                mDate = _questionRow["responseModifiedDate"].ToString();

            _htmlQuestionnaire.AppendLine("<table class=\"questionTable\">");
            _htmlQuestionnaire.Append("<tr class=\"tableHeader\">");
            _htmlQuestionnaire.Append("    <td class=\"number\">" + _cpt.ToString() + "</td>");
            _htmlQuestionnaire.Append("</tr>");

            _htmlQuestionnaire.AppendLine("<tr class=\"modifDate\">");
            _htmlQuestionnaire.AppendLine("    <td align=\"right\" colspan=\"2\">" + mDate + "</td>");
            _htmlQuestionnaire.AppendLine("</tr>");

            if (_questionRow["longLabelText"].ToString() != String.Empty)
            {
                _htmlQuestionnaire.AppendLine("<tr class=\"longLabel\">");
                _htmlQuestionnaire.AppendLine("    <td align=\"left\" colspan=\"2\">" + _questionRow["longLabelText"].ToString() + "</td>");
                _htmlQuestionnaire.AppendLine("</tr>");
            }

            //Print choice table
            _htmlQuestionnaire.AppendLine("<tr>");
            _htmlQuestionnaire.AppendLine("    <td colspan=\"2\" align=\"center\">");
            _htmlQuestionnaire.AppendLine("        <table class=\"choiceTable\">");
            
            // Single quotes in the alias are doubled so the value stays inside the filter's quoted
            // literal; alias Q'1 becomes 'Q''1'.
            foreach (DataRow dr in individualQuestionnaireDT.Select("alias = '" + _questionRow["alias"]?.ToString().Replace("'", "''") + "'"))
            {
                if (dr["responseText"].ToString() != string.Empty)
                {
                    _htmlQuestionnaire.AppendLine("<tr class=\"choiceRow\">");
                    _htmlQuestionnaire.AppendLine("    <td class=\"choiceLabelCell\">" + WebUtility.HtmlEncode(dr["responseText"].ToString()) + "</td>");
                    _htmlQuestionnaire.AppendLine("</tr>");
                }
            }
            _htmlQuestionnaire.AppendLine("</table>");
            _htmlQuestionnaire.AppendLine("</td>");
            _htmlQuestionnaire.AppendLine("</tr>");
            _htmlQuestionnaire.AppendLine("</table>");
            _htmlQuestionnaire.AppendLine("<br/>");
        }


        /// <summary>
        /// Sums Frequency over every frequency row whose Code matches the choice's Code as text, so
        /// duplicate codes add up. For example, rows with 2 and 3 for code 1 give 5. Null or empty
        /// arrays give 0.
        /// </summary>
        private int CalculateChoiceFrequency(DataRow _choice)
        {
            int freq = 0;
            if ((this.questionChoicesFrequencies != null) && (this.questionChoicesFrequencies.Length != 0))
            {
                foreach (DataRow row in this.questionChoicesFrequencies)
                {
                    if (row["Code"].ToString() == _choice["Code"].ToString())
                        freq += Convert.ToInt32(row["Frequency"]);
                }
            }
            return freq;
        }

        /// <summary>
        /// Same text matching and summing as CalculateChoiceFrequency, over the response frequency
        /// rows.
        /// </summary>
        private int CalculateResponseFrequency(DataRow _response)
        {
            int freq = 0;
            if ((this.questionResponsesFrequencies != null) && (this.questionResponsesFrequencies.Length != 0))
            {
                foreach (DataRow row in this.questionResponsesFrequencies)
                {
                    if (row["Code"].ToString() == _response["Code"].ToString())
                        freq += Convert.ToInt32(row["Frequency"]);
                }
            }
            return freq;
        }
        #endregion
        #region Public
        /// <summary>
        /// Writes the header row, then the detail rows, then statistics when any statistic is
        /// chosen, then the choice table when any choice option is chosen. The header and detail
        /// writers read both option lists directly.
        /// </summary>
        public string ToHtml()
        {
            StringBuilder htmlResult = new StringBuilder();
            htmlResult.AppendLine("<table class=\"questionTable\">");
            htmlResult.Append(CreateQuestionHeader());
            htmlResult.Append(CreateQuestionDetail());
            if ((this.selectedStatistics != null) && (this.selectedStatistics.Count > 0))
            {
                htmlResult.Append(CreateStatistics());
            }
            if ((this.selectedChoiceOptions != null) && (this.selectedChoiceOptions.Count > 0))
            {
                htmlResult.Append(CreateQuestionChoices());
            }
            htmlResult.AppendLine("</table>");
            htmlResult.AppendLine("<br/>");
            return htmlResult.ToString();
        }

        /// <summary>
        /// Number and label chosen gives number and alias cells, number alone gives the number
        /// cell, and label alone gives the alias cell. With neither, the header row is written
        /// empty.
        /// </summary>
        private string CreateQuestionHeader()
        {
            StringBuilder result = new StringBuilder();

            result.AppendLine("<tr class=\"tableHeader\">");
            if (this.selectedQuestionOptions.Contains("number"))
            {
                if (this.selectedQuestionOptions.Contains("label"))
                {
                    SetQuestionAliasNumberHtml(result);
                }
                else
                {
                    SetQuestionNumberHtml(result);
                }
            }
            else if (this.selectedQuestionOptions.Contains("label"))
            {
                SetQuestionAliasHtml(result);
            }
            result.AppendLine("</tr>");
            return result.ToString();
        }

        /// <summary>
        /// Detail rows in fixed display order. Each writer decides from the options and the
        /// description whether to add anything.
        /// </summary>
        private string CreateQuestionDetail()
        {
            StringBuilder result = new StringBuilder();
            
            SetStructureHtml(result);
            SetLastModificationDateHtml(result);
            SetMessageHtml(result);
            SetLongLabelHtml(result);
            SetShortLabelHtml(result);

            SetSkipToHtml(result);
            SetMaskHtml(result);
            SetBlocksHtml(result);
            SetEliminateHtml(result);
            SetTextPosition(result);
           
            return result.ToString();
        }

        /// <summary>
        /// mean is assigned before SetQuestionMeanHtml because that writer reads the field.
        /// StandardDeviation then finds the stored mean and does not recompute it.
        /// </summary>
        private string CreateStatistics()
        {
            StringBuilder result = new StringBuilder();

            if (this.selectedStatistics.Contains("TotalQuestionResponses"))
                SetQuestionRespondentCountHtml(result);

            if (this.selectedStatistics.Contains("Mean"))
            {
                this.mean = Mean();
                SetQuestionMeanHtml(result);                
            }

            if (this.selectedStatistics.Contains("StdDeviation"))
            {
                this.stdDeviation = StandardDeviation();
                SetQuestionStdDeviationHtml(result);
            }

            return result.ToString();
        }

        /// <summary>
        /// Word counterpart of CreateStatistics without the N row. ToHtmlWord shows N in the
        /// choices section, or through CreateStatisticsWord when there are no choices.
        /// </summary>
        private string CreateMeanDerivationWord()
        {
            StringBuilder result = new StringBuilder();

            if (this.selectedStatistics.Contains("Mean"))
            {
                this.mean = Mean();
                SetQuestionMeanHtml(result);
            }

            if (this.selectedStatistics.Contains("StdDeviation"))
            {
                this.stdDeviation = StandardDeviation();
                SetQuestionStdDeviationHtml(result);                
            }

            return result.ToString();
        }
       
        /// <summary>
        /// Builds a nested six-column table (label, code, attributes, skip-to, frequency,
        /// percentage) when at least one choice or response row exists, and otherwise returns an
        /// empty string. Choices come first. Responses follow only if codesOnly is false and
        /// frequencies or percentages are chosen. Cells for unchosen options hold a non-breaking
        /// space so the columns stay aligned.
        /// </summary>
        private string CreateQuestionChoices()
        {
            if (((this.questionChoices != null) && (this.questionChoices.Length != 0)) || ((this.questionResponses != null) && (this.questionResponses.Length != 0)))
            {
                StringBuilder result = new StringBuilder();
                
                result.AppendLine("<tr>");
                result.AppendLine("    <td colspan=\"2\" align=\"center\">");
                result.AppendLine("        <table class=\"choiceTable\">");
                result.AppendLine("<tr class=\"choiceHeader\">");
                result.AppendLine("    <td colspan=\"6\">" + SessionInformationProvider.Translate("Choices") + "</td>");
                result.AppendLine("</tr>");
                // cpt counts drawn rows across both sections. Row striping therefore continues
                // from choices into responses, and the responses total row appears whenever any
                // row was drawn in either section.
                int cpt = 0;// alternating color

                 // DEFINED CHOICES
                if ((this.questionChoices != null) && (this.questionChoices.Length != 0))
                {
                    int th = 0;// to calculate the sum of frequencies                   
                    
                    foreach (DataRow row in questionChoices)
                    {
                        // A code made only of $ returns null, so the row is skipped without
                        // advancing cpt.
                        if (ChoiceCode(row) != null)
                        {
                            if (cpt % 2 == 1)
                                result.AppendLine("<tr class=\"choiceAlternateRow\">");
                            else
                                result.AppendLine("<tr class=\"choiceRow\">");

                            if (selectedChoiceOptions.Contains("choiceLabel"))
                            {
                                result.AppendLine("    <td class=\"choiceLabelCell\">" + ChoiceLabel(row) + "</td>");
                            }
                            else
                            {
                                result.AppendLine("    <td class=\"choiceLabelCell\">&nbsp;</td>");
                            }

                            if (selectedChoiceOptions.Contains("choiceCode"))
                            {
                                result.AppendLine("    <td class=\"choiceCodeCell\">" + ChoiceCode(row) + "</td>");
                            }
                            else
                            {
                                result.AppendLine("    <td class=\"choiceCodeCell\">&nbsp;</td>");
                            }

                            if (selectedChoiceOptions.Contains("choiceAttribute"))
                            {
                                // Each set attribute flag adds its letter in the fixed order X F N
                                // D O I C S. With attX and attN set, the cell shows XN. With none
                                // set, it shows a non-breaking space.
                                string atts = string.Empty;
                                if (row["attX"].ToString() == "True")
                                    atts += "X";
                                if (row["attF"].ToString() == "True")
                                    atts += "F";
                                if (row["attN"].ToString() == "True")
                                    atts += "N";
                                if (row["attD"].ToString() == "True")
                                    atts += "D";
                                if (row["attO"].ToString() == "True")
                                    atts += "O";
                                if (row["attI"].ToString() == "True")
                                    atts += "I";
                                if (row["attC"].ToString() == "True")
                                    atts += "C";
                                if (row["attS"].ToString() == "True")
                                    atts += "S";

                                if (atts == string.Empty)
                                    atts = HTML_SPACE;

                                result.AppendLine("    <td class=\"choiceAttributeCell\">" + atts + "</td>");
                            }
                            else
                            {
                                result.AppendLine("    <td class=\"choiceAttributeCell\">&nbsp;</td>");
                            }

                            if (selectedChoiceOptions.Contains("choiceSkipTo"))
                            {
                                result.AppendLine("    <td class=\"choiceSkipToCell\">" + ChoiceSkipTo(row) + "</td>");
                            }
                            else
                            {
                                result.AppendLine("    <td class=\"choiceSkipToCell\">&nbsp;</td>");
                            }

                            if ((this.selectedStatistics != null) && (this.selectedStatistics.Contains("Frequencies")))
                            {
                                string freq = ChoiceFrequency(row);                                
                                result.AppendLine("    <td class=\"choiceFrequencyCell\">" + freq + "</td>");
                                // freq was produced by int.ToString in ChoiceFrequency, so parsing
                                // it back yields the same number.
                                th += int.Parse(freq);
                            }
                            else
                            {
                                result.AppendLine("    <td class=\"choiceFrequencyCell\">&nbsp;</td>");
                            }

                            if ((this.selectedStatistics != null) && (this.selectedStatistics.Contains("Percentages")))
                            {
                                result.AppendLine("    <td class=\"choicePercentageCell\">" + ChoicePercentage(row) + "</td>");
                            }
                            else
                            {
                                result.AppendLine("    <td class=\"choicePercentageCell\">&nbsp;</td>");
                            }

                            result.AppendLine("</tr>");
                            cpt++;
                        }
                        
                    }

                    // The total row needs at least one drawn row and the Frequencies key. th holds
                    // the sum of the frequency cells above.
                    if (cpt > 0 &&
                        (this.selectedStatistics != null) && (this.selectedStatistics.Contains("Frequencies")))
                    {
                        result.AppendLine("<tr class=\"choiceTotalRow\">");
                        result.AppendLine("    <td class=\"choiceLabelCell\">Total</td>");
                        result.AppendLine("    <td class=\"choiceCodeCell\">&nbsp;</td>");
                        result.AppendLine("    <td class=\"choiceAttributeCell\">&nbsp;</td>");
                        result.AppendLine("    <td class=\"choiceSkipToCell\">&nbsp;</td>");
                        result.AppendLine("    <td class=\"choiceFrequencyCell\">" + th.ToString() + "</td>");

                        if ((this.selectedStatistics != null) && (this.selectedStatistics.Contains("Percentages")))
                        {
                            // The total percentage is not derived from th and responseCount. It
                            // shows 100% when th is positive and 0% otherwise.
                            double tp = 0;
                            if (th > 0)
                            {
                                tp = 1;
                                result.AppendLine("    <td class=\"choicePercentageCell\">" +tp.ToString("P")  + "</td>");
                            }
                            else {
                                result.AppendLine("    <td class=\"choicePercentageCell\">" + tp.ToString("P") + "</td>");
                            }                            
                        }
                        else
                        {
                            result.AppendLine("    <td class=\"choicePercentageCell\">&nbsp;</td>");
                        }
                        result.AppendLine("</tr>");
                    }
                }

                // DEFINED RESPONSES
                if (!this.codesOnly)
                {
                    // Responses are skipped unless Frequencies or Percentages is chosen. Their
                    // label, attribute and skip-to cells always stay blank, and only the code is
                    // shown.
                    if (this.selectedStatistics.Contains("Frequencies") || this.selectedStatistics.Contains("Percentages"))
                    {
                        if ((this.questionResponses != null) && (this.questionResponses.Length != 0))
                        {
                            int th = 0;// to calculate the sum of frequencies  

                            foreach (DataRow row in questionResponses)
                            {
                                if (ChoiceCode(row) != null)
                                {
                                    if (cpt % 2 == 1)
                                        result.AppendLine("<tr class=\"choiceAlternateRow\">");
                                    else
                                        result.AppendLine("<tr class=\"choiceRow\">");

                                    result.AppendLine("    <td class=\"choiceLabelCell\">&nbsp;</td>");
                                    result.AppendLine("    <td class=\"choiceCodeCell\">" + ChoiceCode(row) + "</td>");
                                    result.AppendLine("    <td class=\"choiceAttributeCell\">&nbsp;</td>");
                                    result.AppendLine("    <td class=\"choiceSkipToCell\">&nbsp;</td>");

                                    if ((this.selectedStatistics != null) && (this.selectedStatistics.Contains("Frequencies")))
                                    {
                                        string freq = ResponseFrequency(row);
                                        result.AppendLine("    <td class=\"choiceFrequencyCell\">" + freq + "</td>");
                                        th += int.Parse(freq);
                                    }
                                    else
                                    {
                                        result.AppendLine("    <td class=\"choiceFrequencyCell\">&nbsp;</td>");
                                    }

                                    if ((this.selectedStatistics != null) && (this.selectedStatistics.Contains("Percentages")))
                                    {
                                        result.AppendLine("    <td class=\"choicePercentageCell\">" + ResponsePercentage(row) + "</td>");
                                    }
                                    else
                                    {
                                        result.AppendLine("    <td class=\"choicePercentageCell\">&nbsp;</td>");
                                    }

                                    result.AppendLine("</tr>");
                                    cpt++;
                                }                                
                            }

                            // cpt already includes choice rows at this point, so this total can
                            // appear when no response row was drawn. Its th counts response
                            // frequencies only.
                            if (cpt > 0 &&
                                (this.selectedStatistics != null) && (this.selectedStatistics.Contains("Frequencies")))
                            {
                                result.AppendLine("<tr class=\"choiceTotalRow\">");
                                result.AppendLine("    <td class=\"choiceLabelCell\">Total</td>");
                                result.AppendLine("    <td class=\"choiceCodeCell\">&nbsp;</td>");
                                result.AppendLine("    <td class=\"choiceAttributeCell\">&nbsp;</td>");
                                result.AppendLine("    <td class=\"choiceSkipToCell\">&nbsp;</td>");
                                result.AppendLine("    <td class=\"choiceFrequencyCell\">" + th.ToString() + "</td>");

                                if ((this.selectedStatistics != null) && (this.selectedStatistics.Contains("Percentages")))
                                {
                                    double tp = 0;
                                    if (th > 0)
                                    {
                                        tp = 1;
                                        result.AppendLine("    <td class=\"choicePercentageCell\">" + tp.ToString("P") + "</td>");
                                    }
                                    else {
                                        result.AppendLine("    <td class=\"choicePercentageCell\">" + tp.ToString("P") + "</td>");
                                    }
                                }
                                else
                                {
                                    result.AppendLine("    <td class=\"choicePercentageCell\">&nbsp;</td>");
                                }
                                result.AppendLine("</tr>");
                            }
                        }
                    }
                }
                result.AppendLine("        </table>");
                result.AppendLine("    </td>");
                result.AppendLine("</tr>");
                return result.ToString();
            }
            else 
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Computes a frequency-weighted mean of numeric codes, but only when the upper-cased mask
        /// contains $E or $R; otherwise it returns null and no mean row is drawn. Non-numeric codes
        /// and values outside lBoundary/uBoundary are ignored. Example: code 1 with frequency 2 and
        /// code 3 with frequency 2 give n 4 and sum 8, so 2. When nothing counts, n is 0 and the
        /// result is 0, not null.
        /// </summary>
        private double? Mean()
        {
            if (description["Mask"]!=null && description["Mask"].ToString()!= string.Empty)
            {
                string mask = description["Mask"].ToString().ToUpper();
                if (mask.Contains("$E") || mask.Contains("$R"))
                {
                    double? lbound = null;
                    double? ubound = null;
                    GetBounds(out lbound, out ubound);

                    int n = 0;
                    double sumN = 0;

                    // Both arrays are iterated without null checks, so they must be assigned
                    // (possibly empty) whenever the mask enables statistics.
                    foreach (DataRow row in this.questionChoices)
                    {
                        MeanRowData(row, ref n, ref sumN, lbound, ubound, true);
                    }
                    foreach (DataRow row in this.questionResponses)
                    {
                        MeanRowData(row, ref n, ref sumN, lbound, ubound, false);
                    }

                    if (n == 0) return 0;

                    return (sumN / n);
                }
            }
            return null;
        }

        /// <summary>
        /// Population standard deviation around the stored or freshly computed mean, with the same
        /// mask, bound and frequency rules as Mean. Continuing the Mean example: (1-2)² × 2 +
        /// (3-2)² × 2 = 4, divided by n 4 gives 1, and its square root is 1. A null mean returns
        /// null.
        /// </summary>
        private double? StandardDeviation()
        {
            if (this.mean == null)
                this.mean = Mean();

            if (this.mean != null && description["Mask"]!=null && description["Mask"].ToString() != string.Empty)
            {
                string mask = description["Mask"].ToString().ToUpper();
                if (mask.Contains("$E") || mask.Contains("$R"))
                {
                    double? lbound = null;
                    double? ubound = null;
                    GetBounds(out lbound, out ubound);

                    int n = 0;
                    double sumN = 0;

                    foreach (DataRow row in this.questionChoices)
                    {
                        StdDeviationRowData(row, ref n, ref sumN, lbound, ubound, true);
                    }
                    foreach (DataRow row in this.questionResponses)
                    {
                        StdDeviationRowData(row, ref n, ref sumN, lbound, ubound, false);
                    }

                    if (n == 0) return 0;

                    return (Math.Sqrt(sumN / n));
                }
            }
            return null;
        }

        /// <summary>
        /// Adds one row's frequency to the count and code × frequency to the sum. Rows with a
        /// non-numeric code or an out-of-range value add nothing. GetResponseAndFrequency always
        /// sets freq to a number, so freq.Value is defined.
        /// </summary>
        private void MeanRowData(DataRow _row, ref int _n, ref double _sumXi, double? _lbound, double? _ubound, bool _isChoice)
        {
            double? response = null;
            int? freq = null;

            GetResponseAndFrequency(_row, _isChoice, out response, out freq);

            if (response != null && ValidateBounds(response, _lbound, _ubound))
            {
                _n += freq.GetValueOrDefault();
                _sumXi += (response.Value * freq.Value);
            }
        }

        /// <summary>
        /// Adds frequency × squared distance from the stored mean. The mean must be non-null, which
        /// StandardDeviation checks before its loops.
        /// </summary>
        private void StdDeviationRowData(DataRow _row, ref int _n, ref double _sumNumerator, double? _lbound, double? _ubound, bool _isChoice)
        {
            double? response = null;
            int? freq = null;

            GetResponseAndFrequency(_row, _isChoice, out response, out freq);

            if (response != null && ValidateBounds(response, _lbound, _ubound))
            {
                _n += freq.GetValueOrDefault();
                _sumNumerator += (Math.Pow(response.Value - this.mean.Value, 2) * freq.Value);
            }
        }

        /// <summary>
        /// A bound becomes null when its column cannot be converted to double. Examples are an
        /// empty string, which throws FormatException, and a database null, which throws
        /// InvalidCastException. A null bound means no limit on that side.
        /// </summary>
        private void GetBounds(out double? _lbound, out double? _ubound)
        {
            try
            {
                _lbound = Convert.ToDouble(description["lBoundary"]);
            }
            catch (Exception)
            {
                _lbound = null;
            }
            try
            {
                _ubound = Convert.ToDouble(description["uBoundary"]);
            }
            catch (Exception)
            {
                _ubound = null;
            }
        }

        /// <summary>
        /// Both bounds are inclusive. With 1 and 5, values 1 and 5 pass while 0 and 6 fail. A null
        /// bound checks nothing on its side, and with both null every value passes.
        /// </summary>
        private bool ValidateBounds(double? _response, double? _lbound, double? _ubound)
        {
            if (_lbound != null)
            {
                if (_ubound != null)
                {
                    if (_response > _ubound || _response < _lbound) return false;
                }
                else if (_response < _lbound)
                {
                    return false;
                }
            }
            else if (_ubound != null)
            {
                if (_response > _ubound)
                {
                    return false;
                }
            }
            return true;
        }

        private void GetResponseAndFrequency(DataRow _row, bool _isChoice, out double? _response, out int? _freq)
        {
            string code = _row["Code"].ToString();
            if (!string.IsNullOrEmpty(code))
            {
                try
                {
                    _response = Convert.ToDouble(code);
                }
                catch (Exception)
                {
                    _response = null;
                }
            }
            else
            {
                _response = null;
            }

            string freq = null;
            if (_isChoice)
            {
                foreach (DataRow row in this.questionChoicesFrequencies)
                {
                    if (row["Code"].ToString() == code)
                        freq = row["Frequency"].ToString();
                }
            }
            else
            {
                foreach (DataRow row in this.questionResponsesFrequencies)
                {
                    if (row["Code"].ToString() == code)
                        freq = row["Frequency"].ToString();
                }
            }

            if (!string.IsNullOrEmpty(freq))
            {
                try
                {
                    _freq = Convert.ToInt32(freq);
                }
                catch (Exception)
                {
                    _freq = 0;
                }
            }
            else
            {
                _freq = 0;
            }
        }

        /// <summary>
        /// Four-column Word variant: label, empty code cell, frequency and percentage. It returns
        /// an empty string when there are no choice or response rows, which lets ToHtmlWord fall
        /// back to CreateStatisticsWord. Every row uses the alternate-row class, and no Total row
        /// is written.
        /// </summary>
        private string CreateQuestionChoicesWord()
        {
            if (((this.questionChoices != null) && (this.questionChoices.Length != 0)) || ((this.questionResponses != null) && (this.questionResponses.Length != 0)))
            {
                StringBuilder result = new StringBuilder();
                // Choice rows are collected here separately so the N row, which depends on how
                // many were drawn, can be placed above them.
                StringBuilder choices = new StringBuilder();
                int cpt = 0;
              

                // DEFINED CHOICES
                if ((this.questionChoices != null) && (this.questionChoices.Length != 0))
                {
                    int th = 0;// to calculate the sum of frequencies                   

                    foreach (DataRow row in questionChoices)
                    {
                        if (ChoiceCode(row) != null)
                        {
                            choices.AppendLine("<tr class=\"choiceAlternateRow\">");


                            if (selectedChoiceOptions.Contains("choiceLabel"))
                            {
                                // The label cell holds the dot-padded label with the code
                                // appended, then a space and the skip-to text. For example, Yes
                                // padded to 60 characters, followed by 1 and ==> Q7.
                                choices.AppendLine("    <td class=\"choiceLabelCell\">" + ChoiceLabelWord(row) + " " + ChoiceSkipTo(row) + "</td>");
                            }
                            else
                            {
                                choices.AppendLine("    <td class=\"choiceLabelCell\">&nbsp;</td>");
                            }
                            
                            choices.AppendLine("    <td class=\"choiceCodeCell\"></td>");
                            
                                                      
                            if ((this.selectedStatistics != null) && (this.selectedStatistics.Contains("Frequencies")))
                            {
                                string freq = ChoiceFrequency(row);
                                choices.AppendLine("    <td class=\"choiceFrequencyCell\">" + freq + "</td>");
                                th += int.Parse(freq);
                            }
                            else
                            {
                                choices.AppendLine("    <td class=\"choiceFrequencyCell\">&nbsp;</td>");
                            }

                            if ((this.selectedStatistics != null) && (this.selectedStatistics.Contains("Percentages")))
                            {
                                choices.AppendLine("    <td class=\"choicePercentageCell\">" + ChoicePercentage(row) + "</td>");
                            }
                            else
                            {
                                choices.AppendLine("    <td class=\"choicePercentageCell\">&nbsp;</td>");
                            }

                            choices.AppendLine("</tr>");
                            cpt++;
                        }
                        
                    }

                    // The N row shows responseCount, not the sum of the frequencies. Its
                    // percentage is 100% whenever th is positive.
                    if (cpt > 0 &&
                        (this.selectedStatistics != null) && (this.selectedStatistics.Contains("TotalQuestionResponses")))
                    {
                        result.AppendLine("<tr class=\"choiceAlternateRow\">");
                        result.AppendLine("    <td class=\"choiceLabelCell\">" + TraiterTextePourCodeHTMLWord("N =") + "</td>");
                        result.AppendLine("    <td class=\"choiceCodeCell\"></td>");
                        result.AppendLine("    <td class=\"choiceFrequencyCell\">" + responseCount.ToString() + "</td>");

                        if ((this.selectedStatistics != null) && (this.selectedStatistics.Contains("Percentages")))
                        {
                            double tp = 0;
                            if (th > 0)
                            {
                                tp = 1;
                                result.AppendLine("    <td class=\"choicePercentageCell\">" + tp.ToString("P") + "</td>");
                            }
                            else {
                                result.AppendLine("    <td class=\"choicePercentageCell\">" + tp.ToString("P") + "</td>");
                            }
                        }
                        else
                        {
                            result.AppendLine("    <td class=\"choicePercentageCell\">&nbsp;</td>");
                        }
                        result.AppendLine("</tr>");
                    }

                    // The choice rows are placed after the N row, or alone when no N row was
                    // written.
                    result.Append(choices);
                }

                // DEFINED RESPONSES
                if (!this.codesOnly)
                {
                    // As in the HTML table, responses need codesOnly false and Frequencies or
                    // Percentages. The code follows a padded blank leader inside the label cell.
                    if (this.selectedStatistics.Contains("Frequencies") || this.selectedStatistics.Contains("Percentages"))
                    {
                        if ((this.questionResponses != null) && (this.questionResponses.Length != 0))
                        {
                            int th = 0;// to calculate the sum of frequencies 
                          
                            foreach (DataRow row in questionResponses)
                            {
                                if (ChoiceCode(row) != null)
                                {

                                    result.AppendLine("<tr class=\"choiceAlternateRow\">");

                                    // A single space is padded to a space followed by 59 dots,
                                    // which forms the leader before the code.
                                    result.AppendLine("    <td class=\"choiceLabelCell\">" + TraiterTextePourCodeHTMLWord(" ") + ChoiceCode(row) + "</td>");
                                    result.AppendLine("    <td class=\"choiceCodeCell\"></td>");

                                    if ((this.selectedStatistics != null) && (this.selectedStatistics.Contains("Frequencies")))
                                    {
                                        string freq = ResponseFrequency(row);
                                        result.AppendLine("    <td class=\"choiceFrequencyCell\">" + freq + "</td>");
                                        th += int.Parse(freq);
                                    }
                                    else
                                    {
                                        result.AppendLine("    <td class=\"choiceFrequencyCell\">&nbsp;</td>");
                                    }

                                    if ((this.selectedStatistics != null) && (this.selectedStatistics.Contains("Percentages")))
                                    {
                                        result.AppendLine("    <td class=\"choicePercentageCell\">" + ResponsePercentage(row) + "</td>");
                                    }
                                    else
                                    {
                                        result.AppendLine("    <td class=\"choicePercentageCell\">&nbsp;</td>");
                                    }

                                    result.AppendLine("</tr>");
                                    cpt++;
                                }                                
                            }

                            
                        }
                    }
                }
                return result.ToString();
            }

            return string.Empty;
        }

        /// <summary>
        /// Same content as SetStructureHtml, with colspan 4 to span the Word choice columns.
        /// </summary>
        private void SetStructureHtmlWord(StringBuilder _questionDetail)
        {

            if (this.selectedQuestionOptions.Contains("structure"))
            {
                string _strctr = VariableType;

                if (!Open.Equals(""))
                {
                    if (_strctr.Equals(string.Empty))
                        _strctr = Open;
                    else
                        _strctr = _strctr + " , " + Open;
                }

                _questionDetail.AppendLine("<tr class=\"structure\">");
                _questionDetail.AppendLine("    <td align=\"right\" colspan=\"4\">" + _strctr + "</td>");
                _questionDetail.AppendLine("</tr>");

                _questionDetail.AppendLine("<tr class=\"structure2\">");
                _questionDetail.AppendLine("    <td align=\"right\" colspan=\"4\"><p>Min = " + MinAnswers + "   Max = " + MaxAnswers + "    L = " + this.Length + "</p></td>");
                _questionDetail.AppendLine("</tr>");
            }
        }
        /// <summary>
        /// Same condition as SetLastModificationDateHtml, with colspan 4.
        /// </summary>
        private void SetLastModificationDateHtmlWord(StringBuilder _questionDetail)
        {
            if (this.selectedQuestionOptions.Contains("modifDate"))
            {
                string _mDate = description["modifDate"].ToString();

                if (_mDate != String.Empty)
                {

                    _questionDetail.AppendLine("<tr class=\"modifDate\">");
                    _questionDetail.AppendLine("    <td align=\"right\" colspan=\"4\">" + _mDate + "</td>");
                    _questionDetail.AppendLine("</tr>");

                }
            }
        }
        /// <summary>
        /// Same processed message and empty test as SetMessageHtml, spanning four columns.
        /// </summary>
        private void SetMessageHtmlWord(StringBuilder _questionDetail)
        {
            if ((this.selectedQuestionOptions.Contains("message")) && (this.Message != String.Empty))
            {
                _questionDetail.AppendLine("<tr class=\"messageRow\">");
                _questionDetail.AppendLine("    <td colspan=\"4\"><div class=\"message\">" + this.Message + "</div></td>");
                _questionDetail.AppendLine("</tr>");
            }
        }
        /// <summary>
        /// Same test as SetLongLabelHtml, but the row takes the longLabelTitle class.
        /// </summary>
        private void SetLongLabelHtmlWord(StringBuilder _questionDetail)
        {
            if ((this.selectedQuestionOptions.Contains("longLabel")) && (this.LongLabel != String.Empty))
            {
                
                _questionDetail.AppendLine("<tr class=\"longLabelTitle\" >");
                _questionDetail.AppendLine("    <td align=\"left\" colspan=\"4\">" + this.LongLabel + "</td>");
                _questionDetail.AppendLine("</tr>");
            }
        }
        /// <summary>
        /// Same test as SetShortLabelHtml. The row here carries no class.
        /// </summary>
        private void SetShortLabelHtmlWord(StringBuilder _questionDetail)
        {
            if ((this.selectedQuestionOptions.Contains("shortLabel")) && (this.ShortLabel != String.Empty))
            {

                _questionDetail.AppendLine("<tr >");
                _questionDetail.AppendLine("    <td align=\"left\" colspan=\"4\">" + this.ShortLabel + "</td>");
                _questionDetail.AppendLine("</tr>");
            }
        }

        /// <summary>
        /// Same skipTo, elseTo and condition layout as SetSkipToHtml, spanning four columns.
        /// </summary>
        private void SetSkipToHtmlWord(StringBuilder _questionDetail)
        {
            if (this.selectedQuestionOptions.Contains("skipTo"))
            {
                if (description["skipTo"].ToString() != string.Empty ||
                    description["elseTo"].ToString() != string.Empty ||
                    description["condition"].ToString() != string.Empty)
                {

                    _questionDetail.AppendLine("<tr>");
                    _questionDetail.AppendLine("    <td class=\"skipToRow\" colspan=\"4\">");
                    _questionDetail.AppendLine("        <div class=\"skipTo\">");
                    if (description["skipTo"].ToString() != string.Empty)
                    {
                        _questionDetail.Append("==> " + description["skipTo"].ToString());
                    }
                    if (description["elseTo"].ToString() != string.Empty)
                    {
                        _questionDetail.Append("</br>" + SessionInformationProvider.Translate("Else") + " ==> " + description["elseTo"].ToString());
                    }
                    if (description["condition"].ToString() != string.Empty)
                    {
                        _questionDetail.Append("</br>" + description["condition"].ToString());
                    }
                   
                    _questionDetail.AppendLine("        </div>");
                    _questionDetail.AppendLine("    </td>");
                    _questionDetail.AppendLine("</tr>");

                }
            }
        }
        /// <summary>
        /// Mask row as in SetMaskHtml, striped with the alternate-row class.
        /// </summary>
        private void SetMaskHtmlWord(StringBuilder _questionDetail)
        {
            if (this.selectedQuestionOptions.Contains("mask"))
            {
                _questionDetail.AppendLine("<tr class=\"choiceAlternateRow\">");
                _questionDetail.AppendLine("    <td align=\"left\" colspan=\"4\"><code>" + description["mask"].ToString() + "</code></td>");
                _questionDetail.AppendLine("</tr>");

            }
        }
        /// <summary>
        /// Same order, serie and roster rules as SetBlocksHtml, with colspan 4.
        /// </summary>
        private void SetBlocksHtmlWord(StringBuilder _questionDetail)
        {
            if (this.selectedQuestionOptions.Contains("blocks"))
            {
                if ((this.OrderPresentation != String.Empty) && (this.selectedChoiceOptions.Contains("choiceRotation")))
                {

                    _questionDetail.AppendLine("<tr class=\"order\">");
                    _questionDetail.AppendLine("    <td align=\"left\" colspan=\"4\"> " + OrderPresentation + "</td>");
                    _questionDetail.AppendLine("</tr>");

                }

                if (Serie != String.Empty)
                {

                    _questionDetail.AppendLine("<tr class=\"serie\">");
                    _questionDetail.AppendLine("    <td align=\"left\" colspan=\"4\"> " + Serie + "</td>");
                    _questionDetail.AppendLine("</tr>");

                }


                if (this.Roster != string.Empty)
                {

                    _questionDetail.AppendLine("<tr class=\"roster\">");
                    _questionDetail.AppendLine("    <td align=\"left\" colspan=\"4\"> " + this.Roster + "</td>");
                    _questionDetail.AppendLine("</tr>");

                }
            }
        }
        /// <summary>
        /// Same eliminate rules as SetEliminateHtml; these cells still use a width rather than a
        /// colspan.
        /// </summary>
        private void SetEliminateHtmlWord(StringBuilder _questionDetail)
        {
            if (this.selectedChoiceOptions.Contains("choiceRotation"))
            {
                string _eliminate = string.Empty;
                string _ac = string.Empty;

                if (description["eliminateChoicesUpTo"].ToString() != "0")
                {
                    
                    _questionDetail.AppendLine("<tr class=\"eliminate\">");
                    _eliminate = SessionInformationProvider.Translate("Eliminate") + " -> " + description["eliminateChoicesUpTo"].ToString();

                    _questionDetail.AppendLine("    <td align=\"left\" style=\"width:33%;\">" + _eliminate + "</td>");
                    _questionDetail.AppendLine("</tr>");

                    _questionDetail.AppendLine("<tr class=\"accordingTo\">");
                    _ac = SessionInformationProvider.Translate("AccordingTo") + " -> " + description["eliminateChoicesAccordingTo"].ToString();
                    _questionDetail.AppendLine("    <td align=\"left\" style=\"width:33%;\">" + _ac + "</td>");
                    _questionDetail.AppendLine("</tr>");


                }
            }
        }
        /// <summary>
        /// Four-column version of SetTextPosition.
        /// </summary>
        private void SetTextPositionWord(StringBuilder _questionDetail)
        {
            if (this.selectedQuestionOptions.Contains("textPos"))
            {
                _questionDetail.AppendLine("<tr class=\"textPos\">");
                _questionDetail.AppendLine("    <td align=\"left\" colspan=\"4\">Position: " + textPosition.ToString() + "</td>");
                _questionDetail.AppendLine("</tr>");
            }
        }
        /// <summary>
        /// Builds the single header cell. The alias gets $R, the raw matrixNo suffix and (I) as in
        /// SetQuestionAliasHtml. Then, with the number option, the number and a parenthesis go in
        /// front, and a colon always follows. For example, number 12 and label Q5 give 12)Q5:.
        /// </summary>
        private void SetQuestionAliasHtmlWord(StringBuilder _questionHeader)
        {
            string label = description["label"].ToString();

            if (label == "INT" && replaceINT)
            {
                label = "$R";
            }
            else if (isMatrixLine)
            {
                label = label + "_" + matrixNo.ToString();
            }

            if (Inactive)
                label += " (I)";

            if (this.selectedQuestionOptions.Contains("number"))
                label = description["number"].ToString() + ")" + label;

            _questionHeader.AppendLine("    <td class=\"longLabel\" colspan=\"4\" >" + label + ":</td>");
        }

        /// <summary>
        /// A non-empty label is dot-padded and immediately followed by the choice code. A code made
        /// only of $ returns null, which concatenates as nothing. An empty label gives a
        /// non-breaking space.
        /// </summary>
        private string ChoiceLabelWord(DataRow _choice)
        {
            if (_choice["label"].ToString() != string.Empty)
                return TraiterTextePourCodeHTMLWord(_choice["label"].ToString()) + ChoiceCode(_choice);
            else
                return HTML_SPACE;

        }

        /// <summary>
        /// Pads the text with dots to at least 60 characters before any markup handling. So an
        /// empty input comes back as 60 dots, and tags removed later shorten the result. After that
        /// it follows TraiterTextePourCodeHTML. Example: {b}Yes{/b}, 10 characters, gets 50 dots,
        /// becomes &lt;b&gt;Yes&lt;/b&gt;... and ends as Yes followed by 50 dots.
        /// </summary>
        private string TraiterTextePourCodeHTMLWord(string label)
        {
            const string CHEV_F = "{";
            const string CHEV_L = "}";
            const string CHEV_F_RESULT = "<";
            const string CHEV_L_RESULT = ">";
            
            int longeur = label.Length;
            string resultat = label;

            while (resultat.Length < 60)
            {
                resultat += ".";
            }

            if (longeur == 0)
            {
                return resultat;
            }

            if (htmlOption == HTMLOption.PreviewLabel)
            {
                return resultat;
            }

            resultat = resultat.Replace(CHEV_F, CHEV_F_RESULT);
            resultat = resultat.Replace(CHEV_L, CHEV_L_RESULT);

            if (htmlOption == HTMLOption.ConvertHTML)
            {
                return resultat;
            }

            int INDEX_F = resultat.IndexOf(CHEV_F_RESULT);
            int INDEX_L = resultat.IndexOf(CHEV_L_RESULT);

            // Each pass deletes from the first < through the first >, then searches again until no
            // < remains.
            while (INDEX_F >= 0)
            {
                resultat = resultat.Remove(INDEX_F, INDEX_L - INDEX_F + 1);
                INDEX_F = resultat.IndexOf(CHEV_F_RESULT);
                INDEX_L = resultat.IndexOf(CHEV_L_RESULT);
            }
            return resultat;
        }
        /// <summary>
        /// Same writer order as CreateQuestionDetail, using the four-column writers.
        /// </summary>
        private string CreateQuestionDetailWord()
        {
            StringBuilder result = new StringBuilder();

            SetStructureHtmlWord(result);
            SetLastModificationDateHtmlWord(result);
            SetMessageHtmlWord(result);
            SetLongLabelHtmlWord(result);
            SetShortLabelHtmlWord(result);

            SetSkipToHtmlWord(result);
            SetMaskHtmlWord(result);
            SetBlocksHtmlWord(result);
            SetEliminateHtmlWord(result);
            SetTextPositionWord(result);

            return result.ToString();
        }

        /// <summary>
        /// Writes the header, the detail rows, the mean and deviation rows, then the Word choice
        /// rows. When there are no choice or response rows at all, the N row from
        /// CreateStatisticsWord takes their place. The header and detail writers read both option
        /// lists directly, so both must be set.
        /// </summary>
        public string ToHtmlWord()
        {
            StringBuilder htmlResult = new StringBuilder();
            htmlResult.AppendLine("<table class=\"questionTable\">");
            htmlResult.Append(CreateQuestionHeaderWord());
            htmlResult.Append(CreateQuestionDetailWord());
            if ((this.selectedStatistics != null) && (this.selectedStatistics.Count > 0))
            {
                htmlResult.Append(CreateMeanDerivationWord());
            }
            if ((this.selectedChoiceOptions != null) && (this.selectedChoiceOptions.Count > 0))
            {
                string choices = CreateQuestionChoicesWord();
                if (string.IsNullOrEmpty(choices))
                    choices = CreateStatisticsWord();
                htmlResult.Append(choices);
            }
            htmlResult.AppendLine("</table>");
            htmlResult.AppendLine("<br/>");

            return htmlResult.ToString();
        }

        /// <summary>
        /// The header row has content only when the label option is chosen. The number option only
        /// prefixes the label.
        /// </summary>
        private string CreateQuestionHeaderWord()
        {
            StringBuilder result = new StringBuilder();

            result.AppendLine("<tr class=\"shortLabel\" >");
            if (this.selectedQuestionOptions.Contains("label"))
            {
                SetQuestionAliasHtmlWord(result);
            }
            result.AppendLine("</tr>");
            return result.ToString();
        }

        /// <summary>
        /// Writes only the N row: the padded label N =, responseCount, and a percentage of 100%
        /// when the count is positive or 0% otherwise. Without TotalQuestionResponses it returns an
        /// empty string, so ToHtmlWord then adds nothing for choices.
        /// </summary>
        private string CreateStatisticsWord()
        {
            StringBuilder result = new StringBuilder();
            int total = responseCount;

            // CALCULATED STATISTICS
            if (this.selectedStatistics != null && this.selectedStatistics.Contains("TotalQuestionResponses"))
            {
                result.AppendLine("<tr class=\"choiceAlternateRow\">");
                result.AppendLine("    <td class=\"choiceLabelCell\">" + TraiterTextePourCodeHTMLWord("N =") + "</td>");
                result.AppendLine("    <td class=\"choiceCodeCell\"></td>");
                result.AppendLine("    <td class=\"choiceFrequencyCell\">" + total.ToString() + "</td>");

                double tp = 0;
                if (total > 0)
                {
                    tp = 1;
                    result.AppendLine("    <td class=\"choicePercentageCell\">" + tp.ToString("P") + "</td>");
                }
                else
                {
                    result.AppendLine("    <td class=\"choicePercentageCell\">" + tp.ToString("P") + "</td>");
                }
                result.AppendLine("</tr>");

                return result.ToString();
            }
            return string.Empty;
        }
        #endregion
    }
}
