/*
 * Turns one questionnaire question, held as DataRows, into report rows, where each row is an
 * ArrayList of GridElement cells and GetQuestion or GetQuestionRTF returns the list of rows.
 * Before calling either one, a caller sets the display-option lists, the choice and response rows,
 * their frequency rows and the response count through the properties. The private builders then
 * read those fields and the description row to decide which rows appear. CreateStatistics computes
 * a weighted mean and standard deviation from numeric codes and caches them in fields that the row
 * builders read. Label text passes through TraiterTextePourCodeHTML, which removes brace and
 * angle-bracket markup unless the HTML option is None.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

using Torrira.Data.Reporting;
using System.Text.RegularExpressions;
using Torrira.Reporting.GenericReportRequest.xml;
using static Torrira.Reporting.ReportRenderer.ReportGrid;

namespace Torrira.Reporting
{
	#region ExcelQuestion

	/// <summary>
	/// Fields marked NonSerialized are skipped when an instance is serialized, so after
	/// deserialization the description row and the choice, response and frequency arrays hold their
	/// defaults. They must be set again before any rows are built.
	/// </summary>
	[Serializable]
	class ExcelQuestion
	{
		#region Variables

		private DataTable individualQuestionnaireDT = null;
		private string generatedDate = "";

		private bool hasResponseDate = false;

		/// <summary>
		/// The question's definition row. Nearly every section builder reads a column from it, such
		/// as label, number, message, skipTo, Mask or the boundaries, so it must be set before
		/// GetQuestion is called.
		/// </summary>
		[NonSerialized]
		private DataRow description = null;

		/// <summary>
		/// Defined choice rows. Each one becomes a grid row unless its code consists only of '$'
		/// characters, and its numeric code also feeds the mean and standard deviation.
		/// </summary>
		[NonSerialized]
		private DataRow[] questionChoices = null;

		/// <summary>
		/// Rows with Code and Frequency columns. They are matched to choices by comparing the Code
		/// strings exactly, so "1" and "01" count as different codes.
		/// </summary>
		[NonSerialized]
		private DataRow[] questionChoicesFrequencies = null;

		/// <summary>
		/// Response rows, each with a Code column. They are listed after the choices only when
		/// codesOnly is false and frequencies or percentages are selected, and they always take
		/// part in the statistics.
		/// </summary>
		[NonSerialized]
		private DataRow[] questionResponses = null;

		/// <summary>
		/// Frequency rows for the responses, matched by Code string in the same way as the choice
		/// frequencies.
		/// </summary>
		[NonSerialized]
		private DataRow[] questionResponsesFrequencies = null;

		/// <summary>
		/// The three option lists hold string keys, such as "number", "label", "structure",
		/// "Frequencies" or "Mean", that switch sections on. Several builders call Contains on the
		/// question and choice lists without a null check, so those two lists must be assigned
		/// before rows are built.
		/// </summary>
		private List<string> selectedQuestionOptions = null;
		private List<string> selectedChoiceOptions = null;
		private List<string> selectedStatistics = null;

        /// <summary>
        /// With None, TraiterTextePourCodeHTML returns the text unchanged. Any other value turns
        /// braces into angle brackets and then strips the resulting tags.
        /// </summary>
        private HTMLOption htmlOption = HTMLOption.None;
		/// <summary>
		/// Starts as true, which keeps response rows out of the choice tables until a caller sets
		/// it to false.
		/// </summary>
		private bool codesOnly = true;

		/// <summary>
		/// Only matters for a question whose label is exactly "INT". The alias then becomes "$R"
		/// and choice frequencies come from each choice row's own "frequency" column.
		/// </summary>
		private bool replaceINT = false;
		private bool showMatrixLines = false;

		/// <summary>
		/// Both stay null until CreateStatistics fills them. A null value means the mask is not
		/// numeric, and the matching statistic row is then left out.
		/// </summary>
		private double? mean = null;
		private double? stdDeviation = null;

		#endregion

		#region Ctor

		/// <summary>Constructor of the excelQuestion</summary>
		/// <param name="_IndividualQuest">The questionnaire definition to use</param>
		/// <param name="_generatedDate">The date of generation of the report</param>
		/// <param name="_hasResponseDate">Defines if the questionnaire has a response date set</param>
		public ExcelQuestion(DataTable _IndividualQuest, string _generatedDate, bool _hasResponseDate)
		{
			individualQuestionnaireDT = _IndividualQuest;
			generatedDate = _generatedDate;
			hasResponseDate = _hasResponseDate;
		}

		/// <summary>Constructor of the excelQuestion</summary>
		/// <param name="_desc">The question description</param>
		public ExcelQuestion(DataRow _desc)
		{
			description = _desc;
		}

		/// <summary>Constructor of the excelQuestion</summary>
		/// <param name="_desc">The question description</param>
		/// <param name="_questionChoices">The choices</param>
		/// <param name="_questionResponses">The responses</param>
		public ExcelQuestion(DataRow _desc, DataRow[] _questionChoices, DataRow[] _questionResponses)
		{
			description = _desc;
			questionChoices = _questionChoices;
			questionResponses = _questionResponses;
		}

		#endregion

		#region properties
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

		public DataRow[] Choices
		{
			set { questionChoices = value; }
			get { return questionChoices; }
		}

		public DataRow[] ChoicesFrequencies
		{
			set { questionChoicesFrequencies = value; }
			get { return questionChoicesFrequencies; }
		}

		public DataRow[] Responses
		{
			set { questionResponses = value; }
			get { return questionResponses; }
		}

		public DataRow[] ResponsesFrequencies
		{
			set { questionResponsesFrequencies = value; }
			get { return questionResponsesFrequencies; }
		}

        public HTMLOption HtmlOption
        {
            set { htmlOption = value; }
            get { return htmlOption; }
        }

		public bool CodesOnly
		{
			set { codesOnly = value; }
			get { return codesOnly; }
		}

		public bool ReplaceINT
		{
			set { replaceINT = value; }
			get { return replaceINT; }
		}

		public bool ShowMatrixLines
		{
			set { showMatrixLines = value; }
			get { return showMatrixLines; }
		}

		/// <summary>
		/// Denominator for every percentage. At zero, percentages come out as 0 instead of dividing
		/// by zero.
		/// </summary>
		int responseCount = 0;
		public int ResponseCount
		{
			set { responseCount = value; }
			get { return responseCount; }
		}

		/// <summary>
		/// Shown as "Position : n" when the "textPos" question option is selected.
		/// </summary>
		int textPosition = 0;
		public int TextPosition
		{
			set { textPosition = value; }
			get { return textPosition; }
		}

		/// <summary>
		/// Encoded matrix coordinates that GetMatrixRowFormat decodes into an "x-y-z" suffix. The
		/// suffix is used only when IsMatrixLine is true.
		/// </summary>
		long matrixNo = 0;
		public long MatrixNo
		{
			set { matrixNo = value; }
			get { return matrixNo; }
		}

		/// <summary>
		/// 0 or below adds no roster line, 1 gives "==&gt; Roster", and 3 gives "==&gt; Level 3
		/// Roster".
		/// </summary>
		public int Level { get; set; }

		bool isMatrixLine = false;
		public bool IsMatrixLine
		{
			set { isMatrixLine = value; }
			get { return isMatrixLine; }
		}

		bool respondentBase = false;
		public bool RespondentBase
		{
			set { respondentBase = value; }
			get { return respondentBase; }
		}
		#endregion

		#region Properties

		/// <summary>The label of the question</summary>
		string QuestionLabel
		{
			get { return description["label"].ToString(); }
		}

		/// <summary>Indicates if the question is inactive or not</summary>
		bool Inactive
		{
			get
			{
				bool inactive = false;
				// True only when the "inactive" option is selected and the column reads "true" in
				// any letter case. Without the option, an inactive question is shown as active.
				if (selectedQuestionOptions.Contains("inactive"))
				{
					if (description["inactive"].ToString().ToLower() == "true")
						inactive = true;
				}
				return inactive;
			}
		}

		/// <summary>The message of the question</summary>
		string Message
		{
			get
			{
				string pattern = description["message"].ToString();

				pattern = pattern.Replace("<", "&lt;");
				pattern = pattern.Replace(">", "&gt;");

				return TraiterTextePourCodeHTML(pattern);
			}
		}

		/// <summary>The long label of the question</summary>
		string LongLabel
		{
			get
			{
				string pattern = description["longLabel"].ToString();

				pattern = pattern.Replace("<", "&lt;");
				pattern = pattern.Replace(">", "&gt;");

				return TraiterTextePourCodeHTML(pattern);
			}
		}

		/// <summary>The short label of the question</summary>
		string ShortLabel
		{
			get
			{
				string pattern = description["shortLabel"].ToString();

				pattern = pattern.Replace("<", "&lt;");
				pattern = pattern.Replace(">", "&gt;");

				return TraiterTextePourCodeHTML(pattern);
			}
		}

		/// <summary>The variable type of the question</summary>
		string VariableType
		{
			get
			{
				string type = string.Empty;
				// An empty maxAnswers gives the translated "Single". A non-empty value that is not
				// an integer makes int.Parse throw, and a value such as "3" gives "Multiple".
				if (MaxAnswers != "" && int.Parse(MaxAnswers) > 1)
					type = "Multiple";
				else type = Manager.SessionInformationProvider.Translate("Single");
					
				return type;
			}
		}

		/// <summary>The open state of the question</summary>
		string Open
		{
			get
			{
				// Compares against the exact text "True", which is what a boolean column value
				// gives through ToString.
				if (description["OpenVariable"].ToString() != "True")
					return string.Empty;
				else
					return "Open";
			}
		}

		/// <summary>The length of the question</summary>
		string Length
		{
			get { return description["Length"].ToString(); }
		}

		/// <summary>The minimum number of answers</summary>
		string MinAnswers
		{
			get { return description["minAnswers"].ToString(); }
		}

		/// <summary>The maximum number of answers</summary>
		string MaxAnswers
		{
			get { return description["maxAnswers"].ToString(); }
		}

		/// <summary>The presentation order</summary>
		string OrderPresentation
		{
			get
			{
				string type = string.Empty;
				// Codes 1, 2 and 3 map to inversion, permutation and rotation. Any other value,
				// including empty, gives an empty string, so GetBlocks adds no presentation line.
				if (description["choicesOrderPresentation"].ToString() == "1")
					type = "==> Inversion";
				else if (description["choicesOrderPresentation"].ToString() == "2")
					type = "==> Permutation";
				else if (description["choicesOrderPresentation"].ToString() == "3")
					type = "==> Rotation";
				return type;
			}
		}

		/// <summary>The serie of the question</summary>
		string Serie
		{
			get
			{
				string serie = string.Empty;

				// Anything other than "0", an empty value included, produces the serie marker.
				if (description["serie"].ToString() != "0")
					serie = "==> Serie";
				return serie;
			}
		}

        /// <summary>The roster name of the question</summary>
        string Roster
        {
            get
            {
                if (this.Level == 1)
                    return "==> Roster";
                else if (this.Level > 1)
                    return string.Format("==> Level {0} Roster", this.Level);
                return string.Empty;
            }
        }
        #endregion

        #region functions for creating sections of questions

        /// <summary>The label of the choice</summary>
        /// <param name="_choice">The choice</param>
        string ChoiceLabel(DataRow _choice)
		{
			// The choice label is not entity-escaped here, so angle brackets already in the label
			// are also removed by tag stripping when HTML handling is on.
			return TraiterTextePourCodeHTML(_choice["label"].ToString());
		}

		/// <summary>The code of the choice</summary>
		/// <param name="_choice">The choice</param>
		string ChoiceCode(DataRow _choice)
		{
			// Returns empty for an empty code, the code itself as soon as any character is not
			// '$', and null when every character is '$'. For example "$1" gives "$1" and "$$"
			// gives null. The row builders use null as the signal to drop the choice row.
			string code = _choice["code"].ToString();

			if (code == string.Empty)
				return string.Empty;

			for (int i = 0; i < code.Length; i++)
			{
				if (code[i] != '$')
					return code;
			}
			return null;
		}

		/// <summary>The skipTo of the choice</summary>
		/// <param name="_choice">The choice</param>
		string ChoiceSkipTo(DataRow _choice)
		{
			// Prefixes the target with an arrow, giving for example "==> Q12", and returns empty
			// when no target is set.
			if (_choice["skipTo"].ToString() != string.Empty)
				return "==> " + _choice["skipTo"].ToString();
			return string.Empty;
		}

		/// <summary>The frequency of the choice</summary>
		/// <param name="_choice">The choice</param>
		string ChoiceFrequency(DataRow _choice)
		{
			// For an "INT" question with replaceINT set, the count comes from the choice row's own
			// "frequency" column. Otherwise it is the sum of all matching frequency rows.
			int f = 0;

			if (description["label"].ToString() == "INT" && replaceINT)
				f = Convert.ToInt32(_choice["frequency"]);
			else
				f = CalculateChoiceFrequency(_choice);

			return f.ToString();
		}
		
		/// <summary>The percentage of the choice</summary>
		/// <param name="_choice">The choice</param>
		string ChoicePercentage(DataRow _choice)
		{            
            // Uses the same frequency source as ChoiceFrequency. For example, a frequency of 3
            // with responseCount 12 gives 25. The result is the unrounded double text, so 1 of 3
            // prints with many decimals.
            double freq = 0;
            if (description["label"].ToString() == "INT" && replaceINT)
                freq = Convert.ToDouble(_choice["frequency"]);
            else
                freq = Convert.ToDouble(CalculateChoiceFrequency(_choice));

			double percent = 0;
			if (responseCount != 0)
				percent = (freq / responseCount ) * 100;

            return percent.ToString();
        }


        /// <summary>The choice presentation frequency</summary>
        /// <param name="_response">The choice</param>
        string ResponseFrequency(DataRow _response)
        {
            // Sums the Frequency of every response frequency row whose Code equals this response's
            // code.
            return CalculateResponseFrequency(_response).ToString();
        }

        /// <summary>The choice presentation percentage</summary>
        /// <param name="_response">The choice</param>
        string ResponsePercentage(DataRow _response)
        {
            // Computed like ChoicePercentage but always from the frequency rows. For example, 5
            // out of 20 responses gives 25.
            double freq = Convert.ToDouble(CalculateResponseFrequency(_response));

            double percent = 0;
			if (this.responseCount != 0)
				percent = (freq / this.responseCount) * 100;

			return percent.ToString();
        }
        /// <summary>
        /// Get matrix row "x-y-z" format from the encoded matrix number
        /// </summary>
        /// <param name="_rpsMatrix">encoded matrix number</param>
        /// <returns>Matrix row in the x-y-z format</returns>
        static string GetMatrixRowFormat(long _rpsMatrix)
        {
            // Peels off groups of four decimal digits from the lowest end and prepends each one,
            // so 100020003 gives 3, then 2, then 1, and the result is "1-2-3". A zero group stops
            // the loop, so 100000003 gives only "3", and a zero or negative number gives an empty
            // string.
            string rowFormat = "";
            while (true)
            {
                long level = _rpsMatrix % 10000;
                if (level <= 0)
                {
                    break;
                }
                else
                {
                    _rpsMatrix = _rpsMatrix / 10000;
                    rowFormat = string.Format("{0}{1}", level, rowFormat.Length > 0 ? "-" : "") + rowFormat;
                }
            }
            return rowFormat;
        }

		/// <summary>Get the question label with options</summary>
		string GetQuestionAlias()
		{
			// Builds the alias in a fixed order: INT replacement or matrix suffix first, then "
			// (I)", then the number prefix. For example label "Q5", matrix 20003, inactive and
			// number 12 give "12)Q5_2-3 (I)". The INT replacement takes precedence over the matrix
			// suffix.
			string alias = description["label"].ToString();

			if (alias == "INT" && replaceINT)
				alias = "$R";
			
			else if (isMatrixLine)
                alias = alias + "_" + GetMatrixRowFormat(matrixNo);
			

			if (Inactive)
				alias += " (I)";

			if (selectedQuestionOptions.Contains("number"))
				alias = description["number"].ToString() + ")" + alias;

			return alias;
		}

		/// <summary>Get the structure lines (type, length)</summary>
		ArrayList GetStructure()
		{
			// When "structure" is selected, returns two full-width right-aligned rows: the type,
			// such as "Multiple , Open", and "Min = a   Max = b   L = c". Otherwise it returns an
			// empty list.
			ArrayList lines = new ArrayList();

			if (selectedQuestionOptions.Contains("structure"))
			{
				string type = VariableType;
				if (Open != "")
				{
					if (type == string.Empty)
						type = Open;
					else
						type = type + " , " + Open;
				}

				ArrayList aLine = new ArrayList();
				lines.Add(aLine);

				GridElement element = CreateGridElement(type, "structure", ExcelQuestion.arrayListDefaultLenght, GridElement.DataType.Text, GridElement.TextAlignment.Right);
				aLine.Add(element);

				aLine = new ArrayList();
				lines.Add(aLine);

				element = CreateGridElement(string.Format("Min = {0}   Max = {1}   L = {2}", MinAnswers, MaxAnswers, Length),
													"structure", ExcelQuestion.arrayListDefaultLenght, GridElement.DataType.Text, GridElement.TextAlignment.Right);
				aLine.Add(element);

			}
			return lines;
		}

		/// <summary>Get the last modification date</summary>
		ArrayList GetLastModificationDate()
		{
			// Right-aligns the single date cell. The casts rely on GetRowInfos returning a row
			// list whose first row holds one GridElement.
			ArrayList lines = GetCompleteLineInfos("modifDate", "modifDate");

			if (lines.Count > 0)
				((GridElement)((ArrayList)lines[0])[0]).Alignment = GridElement.TextAlignment.Right;

			return lines;
		}

		/// <summary>
		/// Only the first cell of the first row is changed. Each "\n" and "\r" becomes a space, so
		/// a "\r\n" pair turns into two spaces and the cell stays on one line.
		/// </summary>
		private ArrayList RemoveCarriageReturnInText(ArrayList _element)
		{
			if (_element.Count > 0)
			{
				object listItem = _element[0];
				if (listItem is ArrayList && ((ArrayList)listItem).Count > 0)
				{
					object item = ((ArrayList)listItem)[0];
					if (item is GridElement)
						((GridElement)item).Text = ((GridElement)item).Text.Replace("\n", " ").Replace("\r", " ");
				}
			}
			return _element;
		}

		ArrayList GetMessage()
		{
			// Passes the raw column text, not the Message property, through
			// TraiterTextePourCodeHTML. Real tags in the text are therefore stripped as well when
			// HTML handling is on.
			return RemoveCarriageReturnInText(GetCompleteLineInfos("message", "message", true));
		}

		ArrayList GetLongLabel()
		{
			return RemoveCarriageReturnInText(GetCompleteLineInfos("longLabel", "longLabel", true));
		}

		ArrayList GetShortLabel()
		{
			// Unlike the message and long label, the short label keeps its line breaks.
			return GetCompleteLineInfos("shortLabel", "shortLabel", true);
		}

		/// <summary>Get the skipTo information</summary>
		ArrayList GetSkipTo()
		{
			// Can add up to three rows, in this order: the skip target, the translated "Else"
			// branch and the condition. Each appears only when its column is non-empty, and none
			// appear without the "skipTo" option.
			ArrayList skipTo = new ArrayList();
			ArrayList aLine = new ArrayList();

			if (selectedQuestionOptions.Contains("skipTo"))
			{
				if (description["skipTo"].ToString() != string.Empty)
				{
					aLine.Add(CreateGridElement("==> " + description["skipTo"].ToString(), "skipTo",
															ExcelQuestion.arrayListDefaultLenght, GridElement.DataType.Text, GridElement.TextAlignment.Left));
					skipTo.Add(aLine);
				}
				if (description["elseTo"].ToString() != string.Empty)
				{
					aLine = new ArrayList();
					aLine.Add(CreateGridElement(Manager.SessionInformationProvider.Translate("Else") + " ==> " + description["elseTo"].ToString(), "skipTo",
															ExcelQuestion.arrayListDefaultLenght, GridElement.DataType.Text, GridElement.TextAlignment.Left));
					skipTo.Add(aLine);
				}
				if (description["condition"].ToString() != string.Empty)
				{
					aLine = new ArrayList();
					aLine.Add(CreateGridElement(description["condition"].ToString(), "skipTo",
															ExcelQuestion.arrayListDefaultLenght, GridElement.DataType.Text, GridElement.TextAlignment.Left));
					skipTo.Add(aLine);
				}
			}
			return skipTo;
		}

		/// <summary>Get the mask information</summary>
		ArrayList GetMask()
		{
			// The mask text is shown as is, without HTML handling.
			return GetCompleteLineInfos("mask", "mask");
		}

		ArrayList GetBlocks()
		{
			// The presentation-order line needs both the "blocks" question option and the
			// "choiceRotation" choice option. The serie and roster lines need only "blocks".
			ArrayList blocks = new ArrayList();
			if (selectedQuestionOptions.Contains("blocks"))
			{
				ArrayList aLine;
				if (OrderPresentation != string.Empty && selectedChoiceOptions.Contains("choiceRotation"))
				{
					aLine = new ArrayList();
					aLine.Add(CreateGridElement(OrderPresentation, "blocks", ExcelQuestion.arrayListDefaultLenght,
																		GridElement.DataType.Text, GridElement.TextAlignment.Left));
					blocks.Add(aLine);
				}
				if (Serie != string.Empty)
				{
					aLine = new ArrayList();
					aLine.Add(CreateGridElement(Serie, "blocks", ExcelQuestion.arrayListDefaultLenght,
																		GridElement.DataType.Text, GridElement.TextAlignment.Left));
					blocks.Add(aLine);
				}
				if (Roster != string.Empty)
				{
					aLine = new ArrayList();
					aLine.Add(CreateGridElement(Roster, "blocks", ExcelQuestion.arrayListDefaultLenght,
																		GridElement.DataType.Text, GridElement.TextAlignment.Left));
					blocks.Add(aLine);
				}
			}

			return blocks;
		}

		ArrayList GetEliminate()
		{
			ArrayList eliminate = new ArrayList();
			// Gated by the "choiceRotation" choice option rather than a question option. An empty
			// column also differs from "0", so it produces the two rows.
			if (description["eliminateChoicesUpTo"].ToString() != "0")
			{
				if (selectedChoiceOptions.Contains("choiceRotation"))
				{
					string line = Manager.SessionInformationProvider.Translate("Eliminate") + " -> " + description["eliminateChoicesUpTo"].ToString();
					eliminate.Add(this.GetRowInfos(line, "eliminate", GridElement.DataType.Text));

					line = Manager.SessionInformationProvider.Translate("AccordingTo") + " -> " + description["eliminateChoicesAccordingTo"].ToString();
					eliminate.Add(this.GetRowInfos(line, "eliminate", GridElement.DataType.Text));
				}
			}
			return eliminate;
		}

		ArrayList GetTextPosition()
		{
			// Unlike most builders, this one tolerates a null option list and returns an empty
			// list in that case.
			ArrayList textPos = new ArrayList();

			if (this.selectedQuestionOptions != null)
			{
				if (this.selectedQuestionOptions.Contains("textPos"))
				{
					string line = string.Format("Position : {0}", this.textPosition.ToString());
					textPos.Add(this.GetRowInfos(line, "textPos", GridElement.DataType.Integer));
				}
			}
			return textPos;
		}

        ArrayList GetQuestionRespondentCount()
        {
            // Adds one row reading "N: " followed by responseCount, when "TotalQuestionResponses"
            // is among the statistics.
            ArrayList totalNumber = new ArrayList();

            if (this.selectedStatistics != null)
            {
                if (this.selectedStatistics.Contains("TotalQuestionResponses"))
                {
                    ArrayList line = GetRowInfos(string.Format("N: {0}", this.responseCount.ToString()), "questionTotal", GridElement.DataType.Text);
                    totalNumber.Add(line);
                }
            }
            return totalNumber;
        }

        ArrayList GetQuestionMean()
        {
            // Reads the field that CreateStatistics fills. The "N" format gives two decimals with
            // group separators in the current culture, for example 1234.5 shown as "1,234.50" in
            // an English culture.
            ArrayList mean = new ArrayList();
            if (this.mean.HasValue)
            {
                ArrayList line = GetRowInfos(Manager.SessionInformationProvider.Translate("Mean") + ": " + this.mean.Value.ToString("N"), "mean", GridElement.DataType.Text);
                mean.Add(line);
            }
            return mean;
        }

        ArrayList GetQuestionStdDeviation()
        {
            ArrayList stddev = new ArrayList();
            // Reads the cached standard deviation, formats it like the mean and adds one row, or
            // returns an empty list when the value is null.
            if (this.stdDeviation.HasValue)
            {
                ArrayList line = GetRowInfos(Manager.SessionInformationProvider.Translate("StandardDeviation") + ": " + this.stdDeviation.Value.ToString("N"), "stdDeviation", GridElement.DataType.Text);
                stddev.Add(line);
            }
            return stddev;
        }


        #endregion

        #region Question namespace specific methods

        /// <summary>
        /// Returns the label unchanged when it is empty or the option is None. Otherwise every
        /// brace becomes an angle bracket, and each shortest "&lt;...&gt;" span with no inner
        /// '&lt;' is deleted. For example "{b}Yes{/b}" becomes "&lt;b&gt;Yes&lt;/b&gt;" and then
        /// "Yes". An unmatched "x{y" stays as "x&lt;y".
        /// </summary>
        private string TraiterTextePourCodeHTML(string label)
        {
            int m = label.Length;
            string leftAccolade = "{";
            string rightAccolade = "}";

            string leftDev = "<";
            string rightDev = ">";

            string txtPourCodeHTML = label;

            //Si le label est inexistant, on retourne la valeur du label.
            if (m == 0)
            {
                return txtPourCodeHTML;
            }

            //Si on ne veut pas user des codes HTML on retourne la valeur du label.

            if (htmlOption == HTMLOption.None)
            {
                return txtPourCodeHTML;
            }


            // On remplace {...} par <...>
            txtPourCodeHTML = txtPourCodeHTML.Replace(leftAccolade, leftDev);
            txtPourCodeHTML = txtPourCodeHTML.Replace(rightAccolade, rightDev);


            //Cette méthode permet d'extraire les codes HTML pour n'avoir que le texte * 
            //elle sert justement quand on ne veut pas de code HTML dans le texte *
            txtPourCodeHTML = Regex.Replace(txtPourCodeHTML, "<[^<]+?>", String.Empty);

            return txtPourCodeHTML;
        }


        /// <summary>Get the question information</summary>
        public ArrayList GetQuestion()
        {
            // Rows are assembled in a fixed order: header, detail, statistics, then the choice
            // table. AddRangeToQuestion skips null and empty lists, which is how a choice table
            // that CreateQuestionChoices rejected as null disappears. The header row is always
            // present, even as a single empty cell.
            ArrayList question = new ArrayList();

            question.Add(CreateQuestionHeader());

            AddRangeToQuestion(CreateQuestionDetail(), question);

            if (selectedStatistics != null && selectedStatistics.Count > 0)
                AddRangeToQuestion(CreateStatistics(), question);

            if (selectedChoiceOptions != null && selectedChoiceOptions.Count > 0)
                AddRangeToQuestion(CreateQuestionChoices(), question);

            return question;
        }

        /// <summary>Get the question information</summary>
        public ArrayList GetQuestionRTF()
        {
            // Same assembly without the statistics block. The choice table still reads
            // selectedStatistics for its frequency and percentage columns.
            ArrayList question = new ArrayList();
            question.Add(CreateQuestionHeaderRTF());

            AddRangeToQuestion(CreateQuestionDetailRTF(), question);
            if (selectedChoiceOptions != null && selectedChoiceOptions.Count > 0)
                AddRangeToQuestion(CreateQuestionChoicesRTF(), question);

            return question;
        }

        private ArrayList CreateQuestionHeader()
        {
            // Starts with one full-width cell. If the number was written into it and the label is
            // also selected, the width is split 5 and 6 (11 / 2 = 5), and the alias goes into a
            // second, right-aligned cell. The alias also carries the "n)" prefix when "number" is
            // selected.
            ArrayList header = new ArrayList();

            GridElement element = CreateGridElement("", "tableHeader", ExcelQuestion.arrayListDefaultLenght, GridElement.DataType.Text, GridElement.TextAlignment.Left);
            header.Add(element);

            if (selectedQuestionOptions.Contains("number"))
                element.Text = description["number"].ToString();

            if (selectedQuestionOptions.Contains("label"))
            {
                if (!string.IsNullOrEmpty(element.Text))
                {
                    int half = ExcelQuestion.arrayListDefaultLenght / 2;
                    element.Width = half;
                    element = CreateGridElement("", "tableHeader", ExcelQuestion.arrayListDefaultLenght - half, GridElement.DataType.Text, GridElement.TextAlignment.Right);
                    header.Add(element);
                }

                element.Alignment = GridElement.TextAlignment.Right;

                element.Text = GetQuestionAlias();
            }
            return header;
        }

        private ArrayList CreateQuestionHeaderRTF()
        {
            // The cell starts empty, so selecting the label leaves one full-width, left-aligned
            // cell that holds the alias. The number has no separate cell in this layout.
            ArrayList header = new ArrayList();

            GridElement element = CreateGridElement("", "tableHeader", ExcelQuestion.arrayListDefaultLenght, GridElement.DataType.Text, GridElement.TextAlignment.Left);
            header.Add(element);

            if (selectedQuestionOptions.Contains("label"))
            {
                if (!string.IsNullOrEmpty(element.Text))
                {
                    int half = ExcelQuestion.arrayListDefaultLenght / 2;
                    element.Width = half;
                    element = CreateGridElement("", "tableHeader", ExcelQuestion.arrayListDefaultLenght - half, GridElement.DataType.Text, GridElement.TextAlignment.Right);
                    header.Add(element);
                }

                element.Alignment = GridElement.TextAlignment.Left;
                element.Text = GetQuestionAlias();
            }
            return header;
        }


        private ArrayList CreateQuestionDetail()
        {
            // Section order is fixed. Each builder returns an empty list when its option is off,
            // so only the selected sections appear, in this sequence.
            ArrayList detail = new ArrayList();

            AddRangeToQuestion(GetStructure(), detail);
            AddRangeToQuestion(GetLastModificationDate(), detail);
            AddRangeToQuestion(GetMessage(), detail);
            AddRangeToQuestion(GetLongLabel(), detail);
            AddRangeToQuestion(GetShortLabel(), detail);
            AddRangeToQuestion(GetSkipTo(), detail);
            AddRangeToQuestion(GetMask(), detail);
            AddRangeToQuestion(GetBlocks(), detail);
            AddRangeToQuestion(GetEliminate(), detail);
            AddRangeToQuestion(GetTextPosition(), detail);
            return detail;
        }


        /// <summary>
        /// Same section sequence as CreateQuestionDetail, used by the RTF layout.
        /// </summary>
        private ArrayList CreateQuestionDetailRTF()
        {
            ArrayList detail = new ArrayList();

            AddRangeToQuestion(GetStructure(), detail);
            AddRangeToQuestion(GetLastModificationDate(), detail);
            AddRangeToQuestion(GetMessage(), detail);
            AddRangeToQuestion(GetLongLabel(), detail);
            AddRangeToQuestion(GetShortLabel(), detail);
            AddRangeToQuestion(GetSkipTo(), detail);
            AddRangeToQuestion(GetMask(), detail);
            AddRangeToQuestion(GetBlocks(), detail);
            AddRangeToQuestion(GetEliminate(), detail);
            AddRangeToQuestion(GetTextPosition(), detail);

            return detail;
        }
        /// <summary>
        /// Mean is computed and stored before GetQuestionMean reads the field, so the order of
        /// these two calls matters. StandardDeviation reuses that stored mean.
        /// </summary>
        private ArrayList CreateStatistics()
        {
            ArrayList statistics = new ArrayList();

            if (selectedStatistics.Contains("TotalQuestionResponses"))
            {
                statistics.AddRange(GetQuestionRespondentCount());
            }
            if (selectedStatistics.Contains("Mean"))
            {
                mean = Mean();
                statistics.AddRange(GetQuestionMean());
            }
            if (selectedStatistics.Contains("StdDeviation"))
            {
                stdDeviation = StandardDeviation();
                statistics.AddRange(GetQuestionStdDeviation());
            }

            return statistics;
        }
        private ArrayList CreateQuestionChoicesRTF()
        {
            ArrayList choices = new ArrayList();

            string choiceStyle = "";
            int choiceCount = 0;
            int choiceSumCount = 0;
            int responseSumCount = 0;


            // Nothing is built unless there is at least one choice or one response. The sums below
            // feed the "N =" total.
            if (((questionChoices != null) && (questionChoices.Length > 0)) || ((questionResponses != null) && (questionResponses.Length > 0)))
            {

                //Fill in the choices
                if ((questionChoices != null) && (questionChoices.Length > 0))
                {
                    // choiceCount counts only the rows actually added, so the alternating style
                    // continues from choices into responses without a break. The frequency sum
                    // includes choices that were dropped for '$'-only codes.
                    foreach (DataRow question in questionChoices)
                    {
                        if (choiceCount % 2 == 0)
                            choiceStyle = "choiceRow";
                        else
                            choiceStyle = "choiceAlternateRow";

                        ArrayList choiceInfos = CreateChoiceInfosRTF(question, choiceStyle);
                        if (choiceInfos != null)
                        {
                            choices.Add(choiceInfos);
                            ++choiceCount;
                        }
                        choiceSumCount = choiceSumCount + int.Parse(this.ChoiceFrequency(question));
                    }
                }

                //Fill in the responses
                if (!codesOnly)
                {
                    // When codesOnly is false, selectedStatistics must not be null here, because
                    // Contains is called on it directly.
                    if (selectedStatistics.Contains("Frequencies") || selectedStatistics.Contains("Percentages"))
                    {
                        if ((questionResponses != null) && (questionResponses.Length > 0))
                        {
                            foreach (DataRow _response in questionResponses)
                            {
                                if (choiceCount % 2 == 0)
                                    choiceStyle = "choiceRow";
                                else
                                    choiceStyle = "choiceAlternateRow";

                                ArrayList response = this.CreateResponseInfos(_response, choiceStyle);
                                if (response.Count > 0)
                                {
                                    choices.Add(response);
                                    ++choiceCount;
                                }
                                responseSumCount = responseSumCount + int.Parse(this.ResponseFrequency(_response));
                            }
                        }
                    }
                }
                // The total row shows the summed frequency. The percentage cell shows "100"
                // whenever that sum is positive, without adding up the row percentages, and "0"
                // otherwise.
                if (choiceCount > 0 && (selectedStatistics != null && selectedStatistics.Contains("Frequencies")))
                {
                    ArrayList totalLine = new ArrayList();
                    string style = "choiceRow";
                    totalLine.Add(CreateGridElement("N =", style, 5, GridElement.DataType.Text, GridElement.TextAlignment.Left));
                    totalLine.Add(CreateGridElement("", style, 1, GridElement.DataType.Text, GridElement.TextAlignment.Left));
                    totalLine.Add(CreateGridElement((choiceSumCount + responseSumCount).ToString(), style, 1, GridElement.DataType.Integer, GridElement.TextAlignment.Left));

                    if (selectedStatistics != null && selectedStatistics.Contains("Percentages"))
                    {
                        if (choiceSumCount + responseSumCount > 0)
                            totalLine.Add(CreateGridElement("100", style, 1, GridElement.DataType.Percent, GridElement.TextAlignment.Left));
                        else
                            totalLine.Add(CreateGridElement("0", style, 1, GridElement.DataType.Percent, GridElement.TextAlignment.Left));
                    }
                    else
                        totalLine.Add(CreateGridElement("", style, 1, GridElement.DataType.Percent, GridElement.TextAlignment.Left));
                    // The RTF layout puts the "N =" total at the top of the table, while the Excel
                    // layout appends its total at the bottom.
                    if (totalLine.Count > 0)
                        choices.Insert(0, totalLine);
                }
            }

            // With no header row here, a table holding one single row, for example one choice and
            // no total, is discarded as null.
            if (choices.Count <= 1) return null;

            return choices;
        }
        /// <summary>
        /// Builds the Excel choice table as a header row, then one row per kept choice, then
        /// response rows and a total row. Each row has seven cells with widths 1, 5, 1, 1, 1, 1, 1,
        /// summing to the 11-column default.
        /// </summary>
        private ArrayList CreateQuestionChoices()
        {
            ArrayList choices = new ArrayList();

            string choiceStyle = "";
            int choiceCount = 0;
            int choiceSumCount = 0;
            int responseSumCount = 0;


            if (((questionChoices != null) && (questionChoices.Length > 0)) || ((questionResponses != null) && (questionResponses.Length > 0)))
            {

                // The header is added first, so the check at the end treats a list holding only
                // this header as empty.
                choices.Add(CreateChoicesHeader());
                //Fill in the choices
                if ((questionChoices != null) && (questionChoices.Length > 0))
                {
                    foreach (DataRow question in questionChoices)
                    {
                        if (choiceCount % 2 == 0)
                            choiceStyle = "choiceRow";
                        else
                            choiceStyle = "choiceAlternateRow";

                        ArrayList choiceInfos = CreateChoiceInfos(question, choiceStyle);
                        if (choiceInfos != null)
                        {
                            choices.Add(choiceInfos);
                            ++choiceCount;
                        }
                        choiceSumCount = choiceSumCount + int.Parse(this.ChoiceFrequency(question));
                    }
                }

                //Fill in the responses
                if (!codesOnly)
                {
                    if (selectedStatistics.Contains("Frequencies") || selectedStatistics.Contains("Percentages"))
                    {
                        if ((questionResponses != null) && (questionResponses.Length > 0))
                        {
                            foreach (DataRow _response in questionResponses)
                            {
                                if (choiceCount % 2 == 0)
                                    choiceStyle = "choiceRow";
                                else
                                    choiceStyle = "choiceAlternateRow";

                                ArrayList response = this.CreateResponseInfos(_response, choiceStyle);
                                if (response.Count > 0)
                                {
                                    choices.Add(response);
                                    ++choiceCount;
                                }
                                responseSumCount = responseSumCount + int.Parse(this.ResponseFrequency(_response));
                            }
                        }
                    }
                }
                // The total row mirrors the seven-cell layout, with "Total" in the label column
                // and the sum in the frequency column. It is appended after all choice and
                // response rows.
                if (choiceCount > 0 && (selectedStatistics != null && selectedStatistics.Contains("Frequencies")))
                {
                    ArrayList totalLine = new ArrayList();
                    string style = "choiceTotalRow";
                    totalLine.Add(CreateGridElement("", style, 1, GridElement.DataType.Text, GridElement.TextAlignment.Left));
                    totalLine.Add(CreateGridElement("Total", style, 5, GridElement.DataType.Text, GridElement.TextAlignment.Left));
                    totalLine.Add(CreateGridElement("", style, 1, GridElement.DataType.Text, GridElement.TextAlignment.Left));
                    totalLine.Add(CreateGridElement("", style, 1, GridElement.DataType.Text, GridElement.TextAlignment.Left));
                    totalLine.Add(CreateGridElement("", style, 1, GridElement.DataType.Text, GridElement.TextAlignment.Left));
                    totalLine.Add(CreateGridElement((choiceSumCount + responseSumCount).ToString(), style, 1, GridElement.DataType.Integer, GridElement.TextAlignment.Left));

                    if (selectedStatistics != null && selectedStatistics.Contains("Percentages"))
                    {
                        if (choiceSumCount + responseSumCount > 0)
                            totalLine.Add(CreateGridElement("100", style, 1, GridElement.DataType.Percent, GridElement.TextAlignment.Left));
                        else
                            totalLine.Add(CreateGridElement("0", style, 1, GridElement.DataType.Percent, GridElement.TextAlignment.Left));
                    }
                    else
                        totalLine.Add(CreateGridElement("", style, 1, GridElement.DataType.Percent, GridElement.TextAlignment.Left));
                    if (totalLine.Count > 0)
                        choices.Add(totalLine);
                }
            }

            // A count of one or less means only the header was added, so null tells GetQuestion to
            // leave the table out.
            if (choices.Count <= 1) return null;

            return choices;
        }

        private ArrayList CreateChoicesHeader()
        {
            // Uses Manager.Translate directly, unlike the other labels, which go through
            // SessionInformationProvider.
            return GetRowInfos(Manager.Translate("Choices"), "choiceHeader", GridElement.DataType.Text);
        }
        /// <summary>
        /// Returns null for a choice whose code is all '$', and the callers skip that row.
        /// Otherwise it returns seven cells: an indent, label, code, attributes, skip target,
        /// frequency and percentage. Unselected columns keep an empty cell so that the columns stay
        /// aligned.
        /// </summary>
        private ArrayList CreateChoiceInfos(DataRow _choice, string _style)
        {
            ArrayList aLine = null;

            if (ChoiceCode(_choice) != null)
            {
                aLine = new ArrayList();

                aLine.Add(CreateGridElement("", _style, 1, GridElement.DataType.Text, GridElement.TextAlignment.Left));

                string info = string.Empty;
                if (selectedChoiceOptions.Contains("choiceLabel"))
                    info = ChoiceLabel(_choice);
                aLine.Add(CreateGridElement(info, _style, 5, GridElement.DataType.Text, GridElement.TextAlignment.Left));

                info = string.Empty;
                if (selectedChoiceOptions.Contains("choiceCode"))
                    info = ChoiceCode(_choice);
                aLine.Add(CreateGridElement(info, _style, 1, GridElement.DataType.Text, GridElement.TextAlignment.Left));

                info = string.Empty;
                // Attribute letters are appended in the fixed order X, F, N, D, O, I, C for each
                // column reading "True". A choice with attX and attD set shows "XD".
                if (selectedChoiceOptions.Contains("choiceAttribute"))
                {
                    if (_choice["attX"].ToString() == "True")
                        info += "X";
                    if (_choice["attF"].ToString() == "True")
                        info += "F";
                    if (_choice["attN"].ToString() == "True")
                        info += "N";
                    if (_choice["attD"].ToString() == "True")
                        info += "D";
                    if (_choice["attO"].ToString() == "True")
                        info += "O";
                    if (_choice["attI"].ToString() == "True")
                        info += "I";
                    if (_choice["attC"].ToString() == "True")
                        info += "C";
                }
                aLine.Add(CreateGridElement(info, _style, 1, GridElement.DataType.Text, GridElement.TextAlignment.Left));

                info = string.Empty;
                if (selectedChoiceOptions.Contains("choiceSkipTo"))
                    info = ChoiceSkipTo(_choice);
                aLine.Add(CreateGridElement(info, _style, 1, GridElement.DataType.Text, GridElement.TextAlignment.Left));
                //end of question info
                if (selectedStatistics != null && selectedStatistics.Contains("Frequencies"))
                    aLine.Add(CreateGridElement(ChoiceFrequency(_choice), _style, 1, GridElement.DataType.Integer, GridElement.TextAlignment.Left));
                else
                    aLine.Add(CreateGridElement("", _style, 1, GridElement.DataType.Text, GridElement.TextAlignment.Left));

                if (selectedStatistics != null && selectedStatistics.Contains("Percentages"))
                    aLine.Add(CreateGridElement(ChoicePercentage(_choice), _style, 1, GridElement.DataType.Percent, GridElement.TextAlignment.Left));
                else
                    aLine.Add(CreateGridElement("", _style, 1, GridElement.DataType.Text, GridElement.TextAlignment.Left));
            }
            return aLine;
        }
        /// <summary>
        /// Same as CreateChoiceInfos without the leading indent cell, so an RTF choice row has six
        /// cells with widths 5, 1, 1, 1, 1, 1.
        /// </summary>
        private ArrayList CreateChoiceInfosRTF(DataRow _choice, string _style)
        {
            ArrayList aLine = null;

            if (ChoiceCode(_choice) != null)
            {
                aLine = new ArrayList();

                string choiceLabel = string.Empty;
                if (selectedChoiceOptions.Contains("choiceLabel"))
                    choiceLabel = ChoiceLabel(_choice);
                aLine.Add(CreateGridElement(choiceLabel, _style, 5, GridElement.DataType.Text, GridElement.TextAlignment.Left));

                string choiceCode = string.Empty;
                if (selectedChoiceOptions.Contains("choiceCode"))
                    choiceCode = ChoiceCode(_choice);
                aLine.Add(CreateGridElement(choiceCode, _style, 1, GridElement.DataType.Text, GridElement.TextAlignment.Left));

                string attribute = string.Empty;
                if (selectedChoiceOptions.Contains("choiceAttribute"))
                {
                    if (_choice["attX"].ToString() == "True")
                        attribute += "X";
                    if (_choice["attF"].ToString() == "True")
                        attribute += "F";
                    if (_choice["attN"].ToString() == "True")
                        attribute += "N";
                    if (_choice["attD"].ToString() == "True")
                        attribute += "D";
                    if (_choice["attO"].ToString() == "True")
                        attribute += "O";
                    if (_choice["attI"].ToString() == "True")
                        attribute += "I";
                    if (_choice["attC"].ToString() == "True")
                        attribute += "C";
                }
                aLine.Add(CreateGridElement(attribute, _style, 1, GridElement.DataType.Text, GridElement.TextAlignment.Left));

                string skipTo = string.Empty;
                if (selectedChoiceOptions.Contains("choiceSkipTo"))
                    skipTo = ChoiceSkipTo(_choice);
                aLine.Add(CreateGridElement(skipTo, _style, 1, GridElement.DataType.Text, GridElement.TextAlignment.Left));

                if (selectedStatistics != null && selectedStatistics.Contains("Frequencies"))
                    aLine.Add(CreateGridElement(ChoiceFrequency(_choice), _style, 1, GridElement.DataType.Integer, GridElement.TextAlignment.Left));
                else
                    aLine.Add(CreateGridElement("", _style, 1, GridElement.DataType.Text, GridElement.TextAlignment.Left));

                if (selectedStatistics != null && selectedStatistics.Contains("Percentages"))
                    aLine.Add(CreateGridElement(ChoicePercentage(_choice), _style, 1, GridElement.DataType.Percent, GridElement.TextAlignment.Left));
                else
                    aLine.Add(CreateGridElement("", _style, 1, GridElement.DataType.Text, GridElement.TextAlignment.Left));
            }
            return aLine;
        }
        /// <summary>
        /// Always returns a seven-cell row matching the choice layout, with an empty label and no
        /// attributes or skip target. The callers' Count check therefore always passes.
        /// </summary>
        private ArrayList CreateResponseInfos(DataRow _response, string _style)
        {
            ArrayList aLine = new ArrayList();

            aLine.Add(CreateGridElement("", _style, 1, GridElement.DataType.Text, GridElement.TextAlignment.Left));

            // label
            aLine.Add(CreateGridElement("", _style, 5, GridElement.DataType.Text, GridElement.TextAlignment.Left));

            //Code
            if (_response["code"].ToString().Contains("."))
                aLine.Add(CreateGridElement(ChoiceCode(_response), _style, 1, GridElement.DataType.Decimal, GridElement.TextAlignment.Left));
            else
                aLine.Add(CreateGridElement(ChoiceCode(_response), _style, 1, GridElement.DataType.Integer, GridElement.TextAlignment.Left));

            //Not needed
            aLine.Add(CreateGridElement("", _style, 1, GridElement.DataType.Text, GridElement.TextAlignment.Left));

            // not needed
            aLine.Add(CreateGridElement("", _style, 1, GridElement.DataType.Text, GridElement.TextAlignment.Left));

            //end of question info
            string info = string.Empty;
            if (selectedStatistics != null && selectedStatistics.Contains("Frequencies"))
                info = ResponseFrequency(_response);
            aLine.Add(CreateGridElement(info, _style, 1, GridElement.DataType.Integer, GridElement.TextAlignment.Left));

            info = string.Empty;
            if (selectedStatistics != null && selectedStatistics.Contains("Percentages"))
                info = ResponsePercentage(_response);
            aLine.Add(CreateGridElement(info, _style, 1, GridElement.DataType.Percent, GridElement.TextAlignment.Left));
            return aLine;
        }
        /// <summary>
        /// Computed only for masks containing "$E" or "$R" in any letter case, and null otherwise.
        /// It is the frequency-weighted mean of the numeric codes within the bounds: codes 1, 2, 3
        /// with frequencies 2, 1, 1 give (2 + 2 + 3) / 4 = 1.75. When no valid frequency remains,
        /// it returns 0 rather than null.
        /// </summary>
        private double? Mean()
        {
            if (description["Mask"] != null && !String.IsNullOrEmpty(description["Mask"].ToString()))
            {
                string mask = description["Mask"].ToString().ToUpper();

                if (mask.Contains("$E") || mask.Contains("$R"))
                {
                    //Let's start calculating the Mean
                    double? lBound, uBound;
                    lBound = uBound = null;
                    GetBounds(ref lBound, ref uBound);

                    int n = 0;
                    double sumXi = 0;

                    // Both the choice and response arrays, and their frequency arrays, must be
                    // non-null here, because the loops and lookups iterate them directly.
                    foreach (DataRow choice in questionChoices)
                    {
                        MeanRowData(choice, ref n, ref sumXi, lBound, uBound, true);
                    }

                    foreach (DataRow response in questionResponses)
                    {
                        MeanRowData(response, ref n, ref sumXi, lBound, uBound, false);
                    }
                    if (n == 0)
                        return 0;
                    return sumXi / n;

                }
            }
            return null;
        }
        /// <summary>
        /// Population standard deviation, dividing by n rather than n - 1. With the example from
        /// Mean (1.75), the squared deviations weighted by frequency sum to 1.125 + 0.0625 + 1.5625
        /// = 2.75, and the square root of 2.75 / 4 is about 0.83.
        /// </summary>
        private double? StandardDeviation()
        {
            // A mean already stored by an earlier call is reused as is. Mean runs only when the
            // field is still null.
            if (!this.mean.HasValue)
            {
                this.mean = Mean();
            }
            if (this.mean.HasValue)
            {
                if (description["Mask"] != null && description["Mask"].ToString() != string.Empty)
                {
                    string mask = description["Mask"].ToString().ToUpper();

                    if (mask.Contains("$E") || mask.Contains("$R"))
                    {
                        //Let's start calculating the Standard Deviation
                        double? lBound, uBound;
                        lBound = uBound = null;
                        GetBounds(ref lBound, ref uBound);

                        int n = 0;
                        double sumNumerator = 0;

                        foreach (DataRow choice in questionChoices)
                        {
                            StdDeviationRowData(choice, ref n, ref sumNumerator, lBound, uBound, true);
                        }

                        foreach (DataRow response in questionResponses)
                        {
                            StdDeviationRowData(response, ref n, ref sumNumerator, lBound, uBound, false);
                        }
                        if (n == 0)
                            return 0;
                        return Math.Sqrt(sumNumerator / n);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Adds frequency times code to the running sum and frequency to the count. Rows with a
        /// non-numeric code or a code outside the bounds are skipped. A code with no frequency row
        /// gets 0, so it adds nothing.
        /// </summary>
        private void MeanRowData(DataRow _row, ref int _n, ref double _sumXi, double? _lbound, double? _ubound, bool _isChoice)
        {
            double? response;
            response = null;
            int? freq;
            freq = null;

            GetResponseAndFrequency(_row, _isChoice, ref response, ref freq);

            //if the response is valid then i shall count the items and sum them up
            if (response.HasValue && ValidateBounds(response, _lbound, _ubound))
            {
                _n += freq.GetValueOrDefault();
                _sumXi += response.Value * freq.Value;
            }
        }

        /// <summary>
        /// Same filtering as MeanRowData, accumulating the squared distance from the stored mean,
        /// weighted by frequency.
        /// </summary>
        private void StdDeviationRowData(DataRow _row, ref int _n, ref double _sumNumerator, double? _lbound, double? _ubound, bool _isChoice)
        {
            double? response;
            response = null;
            int? freq;
            freq = null;

            GetResponseAndFrequency(_row, _isChoice, ref response, ref freq);

            //if the response is valid then i shall count the items and sum them up
            if (response.HasValue && ValidateBounds(response, _lbound, _ubound))
            {
                _n += freq.GetValueOrDefault();
                _sumNumerator += Math.Pow(response.Value - this.mean.Value, 2) * freq.Value;
            }
        }

        /// <summary>
        /// Any conversion failure, for example an empty or null column, leaves that bound null,
        /// which ValidateBounds treats as no limit on that side.
        /// </summary>
        private void GetBounds(ref double? _lbound, ref double? _ubound)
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
        /// Both bounds are inclusive. With bounds 1 and 5, the value 5 passes and 6 fails, and with
        /// only a lower bound of 1, any value of 1 or more passes.
        /// </summary>
        private bool ValidateBounds(double? _response, double? _lbound, double? _ubound)
        {
            if (_lbound.HasValue)
            {
                if (_ubound.HasValue)
                {
                    if (_response > _ubound || _response < _lbound)
                        return false;
                }
                else
                {
                    if (_response < _lbound)
                        return false;
                }
            }
            else if (_ubound.HasValue)
            {
                if (_response > _ubound)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Parses the code as a double in the current culture, leaving the response null when the
        /// code is empty or not a number. The frequency comes from the matching frequency rows, and
        /// each match overwrites the previous one, so with duplicate codes the last row counts. A
        /// missing or unparsable frequency becomes 0.
        /// </summary>
        private void GetResponseAndFrequency(DataRow _row, bool _isChoice, ref double? _response, ref int? _freq)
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
                _response = null;
            string freqstr = null;
            if (_isChoice)
            {
                foreach (DataRow freq in questionChoicesFrequencies)
                {
                    if (freq["Code"].ToString() == code)
                    {
                        freqstr = freq["Frequency"].ToString();
                    }
                }
            }
            else
            {
                foreach (DataRow freq in questionResponsesFrequencies)
                {
                    if (freq["Code"].ToString() == code)
                    {
                        freqstr = freq["Frequency"].ToString();
                    }
                }
            }
            if (!string.IsNullOrEmpty(freqstr))
            {
                try
                {
                    _freq = Convert.ToInt32(freqstr);
                }
                catch (Exception)
                {
                    _freq = 0;
                }
            }
            else
                _freq = 0;
        }

        /// <summary>
        /// Adds up every frequency row with the same Code text, so duplicate rows for one code are
        /// summed. A null or empty frequency array gives 0.
        /// </summary>
        private int CalculateChoiceFrequency(DataRow _choice)
        {
            int frequency = 0;
            if ((questionChoicesFrequencies != null) && (questionChoicesFrequencies.Length > 0))
            {
                foreach (DataRow freq in questionChoicesFrequencies)
                {
                    if (freq["Code"].ToString() == _choice["Code"].ToString())
                    {
                        frequency += Convert.ToInt32(freq["Frequency"]);
                    }
                }
            }
            return frequency;
        }

        /// <summary>
        /// Same summing rule as CalculateChoiceFrequency, applied to the response frequency rows.
        /// </summary>
        private int CalculateResponseFrequency(DataRow _response)
        {
            int frequency = 0;
            if ((questionResponsesFrequencies != null) && (questionResponsesFrequencies.Length > 0))
            {
                foreach (DataRow freq in questionResponsesFrequencies)
                {
                    if (freq["Code"].ToString() == _response["Code"].ToString())
                    {
                        frequency += Convert.ToInt32(freq["Frequency"]);
                    }
                }
            }
            return frequency;
        }

        /// <summary>
        /// ElementTypes uses a collection initializer, which calls Add on the collection the
        /// GridElement already holds rather than assigning a new one. That collection must
        /// therefore exist once the object is constructed.
        /// </summary>
        private GridElement CreateGridElement(string _text, string _elementType, int _lenght, GridElement.DataType _dataType, GridElement.TextAlignment _alignment)
        {
            return new GridElement()
            {
                Width = _lenght,
                Text = _text,
                ContentType = _dataType,
                ElementTypes = { GridElement.GetElementType(_elementType) },
                Alignment = _alignment
            };
        }

        /// <summary>
        /// Skips null and empty lists, so optional sections and rejected choice tables leave no
        /// trace in the question.
        /// </summary>
        private void AddRangeToQuestion(ArrayList _toInsert, ArrayList _currentQuestion)
        {
            if (_toInsert != null && _toInsert.Count > 0)
                _currentQuestion.AddRange(_toInsert);
        }

        private ArrayList GetCompleteLineInfos(string _propertyName, string _style)
        {
            return GetCompleteLineInfos(_propertyName, _style, GridElement.DataType.Text, false);
        }

        private ArrayList GetCompleteLineInfos(string _propertyName, string _style, bool _HandleHTMLCodes)
        {
            return GetCompleteLineInfos(_propertyName, _style, GridElement.DataType.Text, _HandleHTMLCodes);
        }

        /// <summary>
        /// The option key and the column name are the same string, for example "mask". The result
        /// is either an empty list or one full-width row, so callers can safely index its first row
        /// whenever the count is positive.
        /// </summary>
        private ArrayList GetCompleteLineInfos(string _propertyName, string _style, GridElement.DataType _dataType, bool _HandleHTMLCodes)
        {
            ArrayList info = new ArrayList();

            if (selectedQuestionOptions.Contains(_propertyName) && !String.IsNullOrEmpty(description[_propertyName].ToString()))
            {
                if (_HandleHTMLCodes)
                    info.Add(GetRowInfos(TraiterTextePourCodeHTML(description[_propertyName].ToString()), _style, _dataType));
                else
                    info.Add(GetRowInfos(description[_propertyName].ToString(), _style, _dataType));
            }

            return info;
        }

        private ArrayList GetRowInfos(string _textToInsert, string _style, GridElement.DataType _dataType)
        {
            return GetRowInfos(_textToInsert, _style, _dataType, GridElement.TextAlignment.Left);
        }

        /// <summary>
        /// One row holding a single cell that spans the default width of 11.
        /// </summary>
        private ArrayList GetRowInfos(string _textToInsert, string _style, GridElement.DataType _dataType, GridElement.TextAlignment _alignment)
        {
            ArrayList line = new ArrayList();

            GridElement element = CreateGridElement(_textToInsert, _style, ExcelQuestion.arrayListDefaultLenght, _dataType, _alignment);

            line.Add(element);

            return line;
        }


        /// <summary>
        /// Full row width in grid columns. The header split (5 and 6) and the seven choice cells (1
        /// + 5 + 1 + 1 + 1 + 1 + 1) add up to it. The field is static and writable, so a change
        /// affects every instance.
        /// </summary>
        internal static int arrayListDefaultLenght = 11;



        #endregion
    }

    #endregion
}
