/*
 * Writes the SEQ data definition text. The file has a fixed comment header, then one block per
 * exported variable with a Q line, code lines and an optional V range line. After the blocks come
 * R lines for each matrix roster, then a fixed footer. CreateFile drives the whole process, and
 * RegisterRoster collects roster ranges in rosterList while Q lines are written; those ranges are
 * output only after all variables. Q numbers start at 1 and grow by 1 or 10, skipping the same
 * variable names as the data header so the numbers match.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using Torrira.Data;
using Torrira.Common;

namespace Torrira.DTS.Adaptor.SEQ
{
    public class SEQExport : DefinitionFileExport
	{
        /// <summary>
        /// NUMERIC_QUESTION is the type letter U, which GetQuestionType gives to pure open ends and
        /// choice-less questions; only that type gets a V line.
        /// </summary>
        const string EndOfLine = "\r\n";
        const string NUMERIC_QUESTION = "U";

        /// <summary>
        /// Range of Q numbers covered by one matrix group; LastQuestion moves forward as later
        /// questions of the group are registered.
        /// </summary>
        class RosterDef
        {
            internal int FirstQuestion;
            internal int LastQuestion;
        }

        /// <summary>
        /// rosterList maps MatrixNo to its RosterDef. respondentItem is read only through the
        /// indexer and is cleared and set to null when CreateFile ends.
        /// </summary>
        private Hashtable respondentItem = new Hashtable();
        private Hashtable rosterList = new Hashtable();
        private Encoding outputEncoder;
        private Stream outputStream;
        private bool stripHtml;

 
        public SEQExport(Encoding _encoder)
		{
			outputEncoder = _encoder;
        }

        public object this[string _index]
        {
            get { return respondentItem[_index]; }
        }

        /// <summary>
        /// Labels lose their tags and brace blocks only when stripHtml is set, which CreateFile
        /// does from its stripHtmlContent argument.
        /// </summary>
        string CleanText(string _text)
        {
            if (stripHtml)
                return StripHTMLFromText(_text);
            else
                return _text;

        }

        /// <summary>
        /// Unlike the data-file version, this keeps double quotes and only flattens line breaks, so
        /// each label stays on its own Q or C line.
        /// </summary>
        private static string RemoveLinebreak(string _value)
        {
            return _value.Replace(EndOfLine, " ").Replace("\r", " ").Replace("\n", " ");
        }

        private void WriteLine(string _line)
        {
            byte[] strOutput = strTb(_line + EndOfLine);
            outputStream.Write(strOutput, 0, strOutput.Length);
        }

        	/// <summary>
		/// Create the data definition file in SEQ format
		/// </summary>
		public void CreateFile(Stream _output, DTSExportVariables _variables, int _projectId, string _destinationFile, string _selectedLanguage, DBQuestionnaire _dbQuestionnaire, bool stripHtmlContent, DTSBaseExportTaskConfiguration ExportTaskConfiguration)
        {
            outputStream = _output;
            stripHtml = stripHtmlContent;

            //Write the file Header
            WriteLine(@"* - Torrira Command Center - " );
            WriteLine(@"* " + System.DateTime.Now.ToLongDateString());
            WriteLine(@"");
            WriteLine(@"* Comment lines start with * in field 1");
            WriteLine(@"");
            WriteLine(@"* Empty lines are ignored. Please generate an empty line between questions.");
            WriteLine(@"");
            WriteLine(@"* Surveycraft syntax is fixed-field.");
            WriteLine(@"* Set the text to Courier or another non-proportional font to see the fields; set the document to landscape.");
            WriteLine(@"* There is no real limit to the length of each line.");
            WriteLine(@"");
            WriteLine(@"* Questions should be numbered consecutively from 1 to 9999");
            WriteLine(@"* Numbering can be sequential. By default, we'll start at Q1 and will use an increment of 1.");
            WriteLine(@"* Gaps are allowed; An increment of 10 can be used if the 'Use Sequential Numbering' option is unchecked.");
            WriteLine(@"* Codes are numbered C1-9999; again, gaps are allowed. We normally set 'Other' to 98 and DK to 99");
            WriteLine(@"");
            WriteLine(@"* The question title on the Q line (starting in field 27) is what will appear as the table title.");
            WriteLine(@"* I would suggest using the Torrira long label for this rather than the alias.");
            WriteLine(@"* The alias should be entered before the Q line as a comment.");
            WriteLine(@"");
            WriteLine(@"*        1         2         3         4         5         6         7         8         9         0");
            WriteLine(@"*234567890123456789012345678901234567890123456789012345678901234567890123456789012345678901234567890");
            WriteLine(@"");
            int questionNumber = 1;
            int increment = ExportTaskConfiguration.UseSEQSequentialNumbering ? 1 : 10;
            // Variables are numbered in order, and skipped names use no number, matching
            // ExportTask.WriteHeader.
            for (int index = 0; index < _variables.Count; index++)
			{
				DTSExportVariable exportVar = (DTSExportVariable) _variables[index];
                if (exportVar.Name == "resRespondent")
                    continue;
                if (exportVar.Name == "CallNotes")
                    continue;
                // A system variable becomes a U question whose V line has the range *, with its
                // label at column 27.
                if (exportVar is DTSExportSystemInformationVariable)
				{
                    string qName = "Q" + questionNumber.ToString() + "U";
                    string CASE_NOV = "V";
                    WriteLine(@"");
                    WriteLine(@"* " + exportVar.Name);
					WriteLine(qName.PadRight(26) + "System variable " + exportVar.Name);
					WriteLine(CASE_NOV.PadRight(26) + "*");
				}
				else//standard export variable
				{
					DBQuestion dbQuestion = _dbQuestionnaire.GetQuestionByAlias(exportVar.Name);
					// A pure open end is a single-choice question with an open end and at most one
					// answer. It gets type U and no C lines.
					bool pureOpenEnd = (dbQuestion.ChoiceCount == 1 && dbQuestion.HasOpenEnds && dbQuestion.MaxAnswers <= 1);

                    // RegisterRoster must be called for every question so that a roster's
                    // LastQuestion reaches its last matrix question.
                    RosterDef roster = RegisterRoster(dbQuestion, questionNumber);
					string rosterSuffix = "";
                    string questionType = "";
					// The first question of a roster takes the S suffix instead of a type letter,
					// so it gets no V line. Example: single-choice matrix questions numbered 5, 6
					// and 7 give Q5S, Q6C, Q7C and the roster line R5  7.
					if (roster != null && roster.FirstQuestion == questionNumber) 
					{
						rosterSuffix = "S";
					} else 
					{
						questionType = GetQuestionType(dbQuestion, pureOpenEnd);
					}

                    string qName = "Q" + questionNumber.ToString() + questionType + rosterSuffix;
					string qLine = "";
					// Numeric questions put CodeWidth at column 17 and the label at column 27.
					// PadRight never truncates, so a name longer than its pad pushes later fields
					// to the right.
					if (dbQuestion.IsNumeric) 
					{
						string strCodeWidth = Convert.ToString(dbQuestion.CodeWidth);
						qLine = qName.PadRight(16) + strCodeWidth.PadRight(10) + exportVar.Name + " - " + RemoveLinebreak(CleanText(dbQuestion.GetLongLabel(_selectedLanguage)));
					} 
					else 
					{
						qLine = qName.PadRight(26) + exportVar.Name + " - " + RemoveLinebreak(CleanText(dbQuestion.GetLongLabel(_selectedLanguage)));
					}
					WriteLine(@"");
					WriteLine(@"* " + exportVar.Name);
                    WriteLine(qLine);
                    if (!pureOpenEnd) 
					{
						for (int codeIndex = 0; codeIndex < dbQuestion.ChoiceCount; codeIndex++) 
						{
							// Each choice becomes C followed by its code, with the choice label at
							// column 27.
							string outputCode = "C" + dbQuestion.GetChoiceCode(codeIndex);
							string questionText = outputCode.PadRight(26) + RemoveLinebreak(CleanText(dbQuestion.GetChoiceLabel(codeIndex, _selectedLanguage)));
							WriteLine(questionText);
						}
					}
					string outputLine = GetVarLengthLine(dbQuestion, questionType);
					if (outputLine.Length > 0) 
					{
						WriteLine(outputLine);
					}
				}
                questionNumber += increment;
			}

			// Write the roster declaration
			WriteLine(@"");
			// Hashtable enumeration order is not defined, so roster lines may not follow question
			// order. Each line is R, the first Q number, two spaces and the last Q number.
			foreach (RosterDef roster in rosterList.Values) 
			{
				string rosterLine = "R" + roster.FirstQuestion.ToString() + "  " + roster.LastQuestion.ToString();
				WriteLine(rosterLine);
			}

			//Write the Footer
            WriteLine(@"");
            WriteLine(@"* * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * *");
            WriteLine(@"");
            WriteLine(@"* Explanation of the .seq file:");
            WriteLine(@"* The first line gives the question numbers contained in the file.");
            WriteLine(@"* For each case, there is an 'ident' number (preceded by a +).");
            WriteLine(@"* Then there is a line for each question.");
            WriteLine(@"* Multi-codes are separated by commas. Any open-ended comments appended to a code are enclosed in double quotes.");
            WriteLine(@"* Loop levels are separated by - (alt-193 on the numeric pad).");
            WriteLine(@"* If a question was skipped because of routing, a skip character ¦ should be inserted (alt-222 on the num pad).");
            WriteLine(@"");
            WriteLine(@"* * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * *");

            if (respondentItem != null)
            {
                respondentItem.Clear();
                respondentItem = null;
            }
		}

		/// <summary>
		/// Returns null when MatrixNo is 0 or less. Otherwise it creates the roster the first time
		/// that MatrixNo appears, or extends its LastQuestion, returning the same instance each
		/// time.
		/// </summary>
		private RosterDef RegisterRoster(DBQuestion _dbQuestion, int _questionNumber)
		{
			RosterDef roster = null;
			if(_dbQuestion.MatrixNo > 0)
			{
				if(rosterList.ContainsKey(_dbQuestion.MatrixNo)) 
				{
					roster = (RosterDef) rosterList[_dbQuestion.MatrixNo];
					roster.LastQuestion = _questionNumber;
				} 
				else 
				{
					roster = new RosterDef();
					roster.FirstQuestion = _questionNumber;
					roster.LastQuestion = _questionNumber;
					rosterList.Add(_dbQuestion.MatrixNo, roster);
				}
			}
			return roster;
		}

		/// <summary>
		/// Gives U for pure open ends and for questions without choices, MC when several answers
		/// are allowed, and C otherwise; for example, three choices with MaxAnswers 2 give MC.
		/// </summary>
		private string GetQuestionType(DBQuestion _dbQuestion, bool _isPureOpenEnd) 
		{
			string questionType;
			questionType = "";
			if (_isPureOpenEnd) 
			{
				questionType = questionType + "U";
			} 
			else if (_dbQuestion.ChoiceCount >= 1) 
			{
				if (_dbQuestion.MaxAnswers > 1) 
				{
					questionType = questionType + "MC";
				} 
				else 
				{
					questionType = questionType + "C";
				}
			} 
			else if (_dbQuestion.IsNumeric) 
			{
				questionType = questionType + "U";
			} 
			else 
			{
				questionType = questionType + "U";
			}
			return questionType;
		}

		/// <summary>
		/// Only U questions get a V line; every other type returns empty text, and CreateFile then
		/// writes nothing.
		/// </summary>
		private string GetVarLengthLine(DBQuestion _dbQuestion, string _questionType) 
		{
			string outputLine = "";
			if (_questionType == NUMERIC_QUESTION) 
			{
				outputLine = "V".PadRight(26) + GetRange(_dbQuestion);
			}
			return outputLine;
		}

		/// <summary>
		/// Builds the value range from the numeric mask. For example, bounds 1 and 50 give (1/50).
		/// An upper bound of 0 is treated as no upper bound, so the largest value with CodeWidth
		/// digits is used; lower 0 with width 3 gives (0/999). Non-numeric questions get *.
		/// </summary>
		private string GetRange(DBQuestion _dbQuestion) 
		{
            if (!_dbQuestion.IsNumeric)
            {
                return "*";
            }
			string Range;
			Range = "(";
			Range = Range + _dbQuestion.MaskNumericLowerBound.ToString();
			if (_dbQuestion.MaskNumericUpperBound == 0) 
			{
				Range = Range + "/";
                for (int count = 0; count < _dbQuestion.CodeWidth; count++)
                {
                    Range = Range + "9";
                }
			} 
			else 
			{
				Range = Range + "/" + _dbQuestion.MaskNumericUpperBound.ToString();
			}
			Range = Range + ")";
			return Range;
        }

        /// <summary>
        /// Uses the same encoder as the data file, so the definition and the data share one code
        /// page.
        /// </summary>
        private byte[] strTb(string _str)
        {
            return outputEncoder.GetBytes(_str);
        }
    }
}
