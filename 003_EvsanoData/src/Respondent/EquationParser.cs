/*
 * Wraps a VxParser so that the question aliases and choice codes in an equation are checked
 * against the variables of one questionnaire. The constructor attaches private handlers to the
 * parser's events. During ParseEquation the parser calls those handlers, which look variables up
 * through the cached GetQuestion, set the recognition result the parser reads back, and then
 * re-raise the matching internal events. Errors and exceptions reported while parsing set HasError
 * and build up ParsingErrorMessage, and each ParseEquation call resets both first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Torrira.Parser;
using System.Collections.Concurrent;

namespace Evsano.Data.Respondent
{
    public class EquationParser
    {
        private VxParser parser;
        private bool hasError;
        private string parsingErrorMessage;
        private bool validateChoices;
        private int questionnaireId;
        private int clientId;
        private string primaryLanguage;
        /// <summary>
        /// Choice codes seen for the ResLanguageCode alias, upper-cased and without duplicates;
        /// nothing here clears it, so it gathers codes from every equation this instance parses.
        /// </summary>
        private List<string> languageCodes = new List<string>();
        /// <summary>
        /// Variables keyed by the alias text as passed to GetQuestion; a failed lookup is stored
        /// too, as null, so a missing alias is not looked up again.
        /// </summary>
        private ConcurrentDictionary<string, API.Entities.IVariable> variablesCache = new ConcurrentDictionary<string, API.Entities.IVariable>();
        public EquationParser(int _clientId, int _questionnaireId, string _primaryLanguage)
        {
            validateChoices = true;
            clientId = _clientId;
            questionnaireId = _questionnaireId;
            primaryLanguage = _primaryLanguage;
            parser = new VxParser();

            parser.OnErrorGenerated += new ParserErrorGeneratedDelegate(ParserErrorGenerated);
            parser.OnExceptionGenerated += new ParserExceptionGeneratedDelegate(ParserExceptionGenerated);
            parser.OnWarningGenerated += new ParserWarningGeneratedDelegate(ParserWarningGenerated);
            parser.OnQuestionAliasRecognized += new QuestionAliasRecognizedDelegate(QuestionAliasRecognized);
            parser.OnQuestionChoiceRecognized += new QuestionChoiceRecognizedDelegate(QuestionChoiceRecognized);

        }
        public List<string> LanguageCodes
        {
            get { return languageCodes; }
        }
        #region Events
        internal event QuestionAliasRecognizedDelegate OnQuestionAliasRecognized;
        internal event QuestionChoiceRecognizedDelegate OnQuestionChoiceRecognized;
        internal event ParserExceptionGeneratedDelegate OnExceptionGenerated;
        internal event ParserErrorGeneratedDelegate OnErrorGenerated;
        internal event ParserWarningGeneratedDelegate OnWarningGenerated;
        #endregion

        private void ParserExceptionGenerated(VxParser parser, RecognitionExceptionWrapper ex)
        {
            hasError = true;
            parsingErrorMessage += ex.Message + "\r\n";
            OnExceptionGenerated?.Invoke(parser, ex);
        }
        private void QuestionAliasRecognized(VxParser parser, VxToken token, VxExternalRecognition AliasIsValid)
        {
            // Starting as recognized means the ResLanguageCode alias, compared without regard to
            // case, is accepted with no lookup and without raising OnQuestionAliasRecognized.
            AliasIsValid.Recognized = true;
            string questionalias = token.getText().ToUpper();
            if (string.Compare(questionalias, "ResLanguageCode", true) != 0)
            {
                var variable = GetQuestion(questionalias);
                if (variable != null)
                {
                    // A known alias hands the parser the question's ValidationMask setting and its
                    // MaxMention; the subscriber event is raised only on this path.
                    AliasIsValid.QuestionMask = variable.Question.GetSetting<string>("ValidationMask");
                    AliasIsValid.Recognized = true;
                    AliasIsValid.QuestionMaxMention = variable.MaxMention;
                    OnQuestionAliasRecognized?.Invoke(parser, token, AliasIsValid);
                }
                else
                {
                    AliasIsValid.Recognized = false;
                }
            }
        }
        /// <summary>
        /// Appends the Value of every choice unless the question type is OpenEndAnswer; an unknown
        /// alias or a variable without choices leaves the list unchanged.
        /// </summary>
        public void ResolveQuestionChoices(string questionAlias, ArrayList _resultList)
        {
            var variable = GetQuestion(questionAlias);
            API.Entities.IChoice[] lst = variable?.ChoiceList?.Choices?.ToArray();
            if (lst != null)
            {
                if (variable.Question.Type.Name != Model.SAT.Enums.QuestionTypes.OpenEndAnswer.ToString())
                {
                    foreach (var c in lst)
                        _resultList.Add(c.Value);
                }

            }
        }
        private void QuestionChoiceRecognized(VxParser parser, VxToken question, VxToken choice, VxExternalRecognition ChoiceIsValid)
        {
            // With validation off every code is accepted, and the method returns before
            // OnQuestionChoiceRecognized is raised.
            if (!ValidateChoices)
            {
                ChoiceIsValid.Recognized = true;
                return;
            }
            string questionalias = question.getText().ToUpper();
            string _code = choice.getText().ToUpper();
            if (string.Compare(questionalias, "ResLanguageCode", true) != 0)
            {
                var variable = GetQuestion(questionalias);
                // Rejection is the default and stands for an unknown alias, which still raises the
                // event below; a variable that is not VariableType.Variable accepts any code and
                // returns without it.
                ChoiceIsValid.Recognized = false;
                if (variable != null)
                {
                    if (variable.VariableTypeEnum != API.Enums.VariableType.Variable)
                    {
                        ChoiceIsValid.Recognized = true;
                        return;
                    }
                    // Some question types accept one extra code from a setting: AnswerCode,
                    // OpenEndAnswerCode or NoAnswerValue. For example, a Slider whose
                    // NoAnswerValue is "99" accepts the code 99 even when no choice has that
                    // value; otherwise the code must equal a choice value, ignoring case.
                    string openEndAnswer = null;
                    if (variable.Question.Type.Name == "OpenEndAnswer")
                    {
                        openEndAnswer = variable.Question.GetSetting<string>("AnswerCode");
                    }
                    else if (variable.Question.Type.Name == "AutoComplete")
                    {
                        openEndAnswer = variable.Question.GetSetting<string>("OpenEndAnswerCode");
                    }
                    else if (variable.Question.Type.Name == "Slider")
                    {
                        openEndAnswer = variable.Question.GetSetting<string>("NoAnswerValue");
                    }
                    if (!string.IsNullOrWhiteSpace(openEndAnswer))
                    {
                        ChoiceIsValid.Recognized = _code.Equals(openEndAnswer, StringComparison.InvariantCultureIgnoreCase);
                    }

                    if (!ChoiceIsValid.Recognized && variable.ChoiceList != null)
                    {
                        ChoiceIsValid.Recognized = variable.ChoiceList.Choices.Any(c => c.Value.Equals(_code, StringComparison.InvariantCultureIgnoreCase));
                    }
                }
            }
            else
            {
                // Every code is accepted for the language alias and kept once, upper-cased, in
                // LanguageCodes.
                ChoiceIsValid.Recognized = true;
                if (!languageCodes.Contains(_code))
                    languageCodes.Add(_code);
            }
            OnQuestionChoiceRecognized?.Invoke(parser, question, choice, ChoiceIsValid);
        }
        /// <summary>
        /// Errors, like exceptions, set the flag and append the text plus a CRLF; warnings below
        /// only pass through.
        /// </summary>
        private void ParserErrorGenerated(VxParser parser, string s)
        {
            hasError = true;
            parsingErrorMessage += s + "\r\n";
            OnErrorGenerated?.Invoke(parser, s);
        }
        private void ParserWarningGenerated(VxParser parser, string s)
        {
            OnWarningGenerated?.Invoke(parser, s);
        }
        private API.Entities.IVariable GetQuestion(string questionAlias)
        {
            // The questionnaire is read from DataContext.Current with a second index of 0; the
            // result, null included, is cached under the alias exactly as given, so differently
            // cased spellings are separate entries.
            if (!variablesCache.TryGetValue(questionAlias, out var variable))
            {
                variable = DataContext.Current.Questionnaire[questionnaireId, 0].GetVariableByName(questionAlias);
                variablesCache.TryAdd(questionAlias, variable);
            }
            return variable;
        }

        #region Public API
        /// <summary>
        /// Handler errors during buildTree set HasError, but a tree may still be returned, so
        /// callers check both. An exception instead replaces the collected message with its own and
        /// yields null.
        /// </summary>
        public ParsingResult ParseEquation(string equation)
        {
            try
            {
                hasError = false;
                parsingErrorMessage = "";
                ParsingResult result = parser.buildTree(equation);
                return result;
            }
            catch (Exception ex)
            {
                parsingErrorMessage = ex.Message;
                hasError = true;
            }
            return null;
        }
        public bool HasError
        {
            get { return hasError; }
        }
        public string ParsingErrorMessage
        {
            get { return parsingErrorMessage; }
        }
        /// <summary>
        /// Fills _resultList with 1-based choice positions and values. An empty range, an unknown
        /// alias, a range without '-' or a variable without choices adds nothing.
        /// </summary>
        public void ResolveRangeValues(string _questionAlias, string _range, Torrira.Common.Collections.ISortedListEx _resultList)
        {
            _questionAlias = _questionAlias.ToUpper(); // Questions aliases are validated, so we can force them to upper case
            _range = _range.Trim();
            if (_range.Length > 0)
            {
                var variable = GetQuestion(_questionAlias);

                if (variable != null)
                {
                    int pos = _range.IndexOf('-');
                    if (pos >= 0)
                    {
                        // One character before each bound is skipped: in "x3-x12" pos is 2, val1
                        // is "3" and val2 is "12". Non-integer text makes Convert.ToInt32 throw,
                        // and nothing here catches it.
                        string val1 = _range.Substring(1, pos - 1);
                        string val2 = _range.Substring(pos + 2);
                        var valu1 = Convert.ToInt32(val1);
                        var valu2 = Convert.ToInt32(val2);

                        if (variable.ChoiceList != null && variable.ChoiceList.Choices != null)
                        {
                            API.Entities.IChoice[] lst = variable.ChoiceList.Choices.ToArray();

                            for (int i = valu1; i <= valu2; i++)
                            {
                                // Positions past the last choice end the loop, so with 5 choices
                                // "x3-x12" adds at most 3, 4 and 5, skipping empty values. A lower
                                // bound of 0 or less gives ElementAt a negative index, which
                                // throws.
                                if (i > lst.Count())
                                {
                                    break;
                                }
                                if (lst.ElementAt(i - 1).Value.Length > 0)
                                    _resultList.Add(i, lst.ElementAt(i - 1).Value);
                            }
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

        #endregion
    }
}
