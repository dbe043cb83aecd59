/*
 * Wraps a VxParser so equations can be parsed against a questionnaire. The constructor subscribes
 * private handlers to the parser's events. During ParseEquation these handlers check question
 * aliases and choice codes against the questionnaire, collect error text, and expand ranges and
 * choice lists. They then re-raise the alias, choice, error, exception and warning events to this
 * class's own subscribers. HasError and ParsingErrorMessage describe the latest ParseEquation
 * call. Building it from a questionnaire id loads the questionnaire and turns choice validation
 * on; building it from a questionnaire object leaves validation off.
 */
using System;
using System.Collections;
using System.Data;
using Torrira.Common.Collections;

namespace Torrira.Reporting
{
	public class EquationParser
	{
		private Torrira.Parser.VxParser parser;
		private bool hasError;
		/// <summary>
		/// Collects every error and exception message of one parse, each ending with CRLF;
		/// ParseEquation clears it before parsing.
		/// </summary>
		private string parsingErrorMessage;
        private Torrira.Data.Reporting.Questionnaire questionnaire;
        /// <summary>
        /// Only the constructor that takes a questionnaire id sets this to true, and the
        /// ValidateChoices property can change it afterwards.
        /// </summary>
        private bool validateChoices = false;

		public event Torrira.Parser.QuestionAliasRecognizedDelegate OnQuestionAliasRecognized;
		public event Torrira.Parser.QuestionChoiceRecognizedDelegate OnQuestionChoiceRecognized;
		public event Torrira.Parser.ParserExceptionGeneratedDelegate OnExceptionGenerated;
		public event Torrira.Parser.ParserErrorGeneratedDelegate OnErrorGenerated;
		public event Torrira.Parser.ParserWarningGeneratedDelegate OnWarningGenerated;



		private void ParserExceptionGenerated(Torrira.Parser.VxParser parser, Torrira.Parser.RecognitionExceptionWrapper ex)
		{
			this.hasError = true;
            this.parsingErrorMessage = this.parsingErrorMessage + ex.Message + "\r\n";

            if (OnExceptionGenerated != null) OnExceptionGenerated(parser, ex);
		}

		private void QuestionAliasRecognized(Torrira.Parser.VxParser parser, 
			Torrira.Parser.VxToken token, 
			Torrira.Parser.VxExternalRecognition AliasIsValid)
		{
            // An alias is accepted by default, so with no questionnaire every alias is recognised.
            // With a questionnaire, only aliases it can resolve pass, and their MaxAnswers is
            // handed back to the parser.
            AliasIsValid.Recognized = true;

			string questionAlias = token.getText().ToUpper();

            if (this.questionnaire != null)
            {
                Torrira.Data.Reporting.Question question = this.questionnaire.GetQuestionByAlias(questionAlias);
                if (question != null)
                {
                    AliasIsValid.Recognized = true;
                    AliasIsValid.QuestionMaxMention = question.MaxAnswers;
                }
                else AliasIsValid.Recognized = false;
            }

			if (OnQuestionAliasRecognized != null)
				OnQuestionAliasRecognized(parser, token, AliasIsValid);
		}

		public void ResolveQuestionChoices(string questionAlias, ArrayList _resultList)
		{
			// Called by the parser through OnResolveQuestionChoices. It appends the Code column of
			// each choice row, in row order, for the upper-cased alias.
			foreach (DataRow dr in this.questionnaire.GetQuestionByAlias(questionAlias.ToUpper()).ChoiceCodes.Rows)
			{
				string choice = (string)dr["Code"];
				_resultList.Add(choice);
			}
		}


		private void QuestionChoiceRecognized(Torrira.Parser.VxParser parser, 
			Torrira.Parser.VxToken question, 
			Torrira.Parser.VxToken choice, 
			Torrira.Parser.VxExternalRecognition ChoiceIsValid)
		{
			// With validation off every choice is accepted, and the method returns before
			// OnQuestionChoiceRecognized is raised.
			if (this.ValidateChoices == false)
			{
				ChoiceIsValid.Recognized = true;
				return;
			}
			
			string questionAlias = question.getText().ToUpper();
			string choiceValue = choice.getText().ToUpper();

            if (this.questionnaire != null)
            {
                Torrira.Data.Reporting.Question qt = this.questionnaire.GetQuestionByAlias(questionAlias);

                // A choice is rejected unless its question allows skipping code validation or one
                // of its choice codes matches. Both sides are upper-cased, so the match ignores
                // case. The skip path also returns without raising the subscriber event.
                ChoiceIsValid.Recognized = false;
                if (qt != null)
                {
                    if (qt.CanSkipCodeValidation())
                    {
                        ChoiceIsValid.Recognized = true;
                        return;
                    }
                    for (int index = 0; index < qt.ChoiceCodes.Rows.Count; index++)
                        if (qt.GetChoiceCode(index).ToUpper() == choiceValue)
                        {
                            ChoiceIsValid.Recognized = true;
                            break;
                        }
                }

            }

            if (OnQuestionChoiceRecognized != null)
				OnQuestionChoiceRecognized(parser, question, choice, ChoiceIsValid);

		}

		private void ParserErrorGenerated(Torrira.Parser.VxParser parser, string s)
		{
			this.hasError = true;
            this.parsingErrorMessage = this.parsingErrorMessage + s + "\r\n";

            if (OnErrorGenerated != null) OnErrorGenerated(parser, s);
		}

		private void ParserWarningGenerated(Torrira.Parser.VxParser parser, string s)
		{
			if (OnWarningGenerated != null)
				OnWarningGenerated(parser, s);
		}

		~EquationParser()
		{
		}

		/// <summary>
		/// GetQuestionnaire runs before the chained constructor wires up the parser, and choice
		/// validation is switched on only after that.
		/// </summary>
		public EquationParser(int _questionnaireId) : this(GetQuestionnaire(_questionnaireId))
		{
            validateChoices = true;
		}

        private static Torrira.Data.Reporting.Questionnaire GetQuestionnaire(int _questionnaireId)
        {
            return Torrira.Data.Reporting.Manager.Questionnaires.GetObject(_questionnaireId); 
        }

        public EquationParser(Torrira.Data.Reporting.Questionnaire _questionnaire)
        {
            // set the questionnaire
            questionnaire = _questionnaire;

            // Instantiate the parser
            parser = new Torrira.Parser.VxParser();

            // Add event handlers for the events that will be raised when
            // parsing equations
            parser.OnErrorGenerated += new Torrira.Parser.ParserErrorGeneratedDelegate(ParserErrorGenerated);
            parser.OnExceptionGenerated += new Torrira.Parser.ParserExceptionGeneratedDelegate(ParserExceptionGenerated);
            parser.OnWarningGenerated += new Torrira.Parser.ParserWarningGeneratedDelegate(ParserWarningGenerated);
            parser.OnQuestionAliasRecognized += new Torrira.Parser.QuestionAliasRecognizedDelegate(QuestionAliasRecognized);
            parser.OnQuestionChoiceRecognized += new Torrira.Parser.QuestionChoiceRecognizedDelegate(QuestionChoiceRecognized);
            parser.OnResolveQuestionChoices += new Torrira.Parser.ResolveQuestionChoicesDelegate(ResolveQuestionChoices);  
        }

		public Torrira.Parser.ParsingResult ParseEquation(string _equation)
		{
			try
			{
				// State is reset on each call so errors from an earlier equation do not carry
				// over; the event handlers append to this fresh state while buildTree runs.
				this.hasError = false;
                this.parsingErrorMessage = "";
				return parser.buildTree(_equation);
			}
			catch (Exception x)
			{
                // An exception that escapes buildTree replaces any collected messages with its own
                // message, and the result is null.
                this.parsingErrorMessage = x.Message;
				this.hasError = true;
				return null;
			}
		}

		public bool HasError
		{
			get { return hasError; }
		}

		public string ParsingErrorMessage
		{
			get { return parsingErrorMessage; }
		}	

		public void ResolveRangeValues(string _questionAlias, string _range,ISortedListEx _resultList)
		{
			_questionAlias = _questionAlias.ToUpper();
			_range = _range.Trim();

            if (this.questionnaire != null && _range.Length > 0)
            {
                Torrira.Data.Reporting.Question question = this.questionnaire.GetQuestionByAlias(_questionAlias);

                if (question != null)
                {
                    // The range text is read around its first '-'. The start number begins after
                    // the first character, and the end number begins two characters after the
                    // dash, so "c1-c4" gives 1 to 4. Non-numeric bounds make Convert.ToInt32
                    // throw.
                    int rangeIndex = _range.IndexOf('-');
                    if (rangeIndex >= 0)
                    {
                        string from = _range.Substring(1, rangeIndex - 1);
                        string to = _range.Substring(rangeIndex + 2);
                        int fromRange = System.Convert.ToInt32(from);
                        int toRange = System.Convert.ToInt32(to);
                        for (int i = fromRange; i <= toRange; i++)
                        {
                            // Bounds are 1-based choice positions. A position past the choice row
                            // count ends the loop, and a position with an empty code is skipped.
                            // Each added entry is keyed by its position, with the code as its
                            // value.
                            if (i > question.ChoiceCodes.Rows.Count)
                                break;

                            if (question.GetChoiceCode(i-1).Length > 0)
                                _resultList.Add(i, question.GetChoiceCode(i-1));
                        }

                    }
                }
            }
		}



		public bool ValidateChoices
		{
			get { return validateChoices; }
			set { validateChoices = value; }
		}
	}
}
