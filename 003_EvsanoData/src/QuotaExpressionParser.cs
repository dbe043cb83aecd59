/*
 * Checks a quota expression against a list of IVariable and builds its strata DataTable.
 * ParseEquation turns the text into an ANTLR CommonTree with Vx_QuotasParser, then runs
 * QuotasWalker over it. The walker's overrides match question aliases ignoring case and map
 * 1-based choice positions, counted in Position order, to choice values and localized labels.
 * Failures in either stage, whether flagged or thrown, end as a message with a line and character
 * position, which the two public methods return through _errMsg. GetQuotaStratas must receive the
 * variables and languages before walking, because the lookups read them.
 */
using Evsano.API.Entities;
using Evsano.Resources;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Evsano.Data
{
    public class QuotaExpressionParser
    {
        private IList<IVariable> variables;
        private string parsingErrorMessage;
        private string quotaExpression = string.Empty;
        private int line = -1;
        private int charPositionInLine = -1;
        private string language = "en";
        private string defaultLanguage = "en";
        /// <summary>
        /// Holds the expression, variables and languages for later calls. Each public method parses
        /// again from scratch, so calling both parses the expression twice.
        /// </summary>
        public QuotaExpressionParser(string quotaExpression, IList<IVariable> variables, string language, string defaultLanguage = "en")
        {
            this.quotaExpression = quotaExpression;
            this.variables = variables;
            this.language = language;
            this.defaultLanguage = defaultLanguage;
        }

        /// <summary>
        /// True only when ParseEquation returns a table. A false result copies parsingErrorMessage
        /// into _errMsg, and that message can be empty if the walk raised no error but left no
        /// table. Unexpected exceptions are logged and rethrown.
        /// </summary>
        public bool ValidateQuotaSyntax(out string _errMsg)
        {
            _errMsg = string.Empty;

            Torrira.Diagnostic.Logger.Trace("ValidateQuotaSyntax _quotaExpression='{0}'", this.quotaExpression);

            try
            {
                bool _result = ParseEquation() != null;
                if (_result == false)
                {
                    _errMsg = parsingErrorMessage;
                }

                return _result;
            }
            catch (Exception ex)
            {
                Torrira.Diagnostic.Logger.Error(ex);
                throw;
            }
        }
        /// <summary>
        /// Works like ValidateQuotaSyntax but returns the table itself. Null signals failure, and
        /// _errMsg then holds the reason.
        /// </summary>
        public DataTable GenerateQuotaStata(out string _errMsg)
        {
            DataTable dt = null;
            _errMsg = string.Empty;

            Torrira.Diagnostic.Logger.Trace("GenerateQuotaStata _quotaExpression='{0}'", this.quotaExpression);

            try
            {
                dt = ParseEquation();
                if (dt == null)
                {
                    _errMsg = parsingErrorMessage;
                }

                return dt;
            }
            catch (Exception ex)
            {
                Torrira.Diagnostic.Logger.Error(ex);
                throw;
            }
        }

        /// <summary>
        /// First stage: the text becomes a tree. Second stage: the walker checks that tree against
        /// the variables. Each stage returns null on failure after recording the message and
        /// position that the public methods read.
        /// </summary>
        private DataTable ParseEquation()
        {
            /////////////////////////////
            // PARSING
            /////////////////////////////
            Torrira.Parser.Vx_QuotasParser _quotasParser = new Torrira.Parser.Vx_QuotasParser();
            Antlr.Runtime.Tree.CommonTree _quotasExpressionCT = null;
            DataTable dt = null;

            try
            {
                // Reset at the start of every call, so a stale message from a previous run on this
                // instance never survives into this one.
                parsingErrorMessage = "";

                _quotasExpressionCT = _quotasParser.GetTreeString(quotaExpression);

                // Syntax errors can be flagged without an exception. In that case the parser's own
                // message and position are reported unchanged.
                if (_quotasParser.HasError)
                {
                    parsingErrorMessage = _quotasParser.ErrorMessage;
                    line = _quotasParser.Line;
                    charPositionInLine = _quotasParser.CharPositionInLine;
                    return null;
                }
            }
            catch (Exception ex1)
            {
                // Taken from the parser first, since every formatted message in the switch uses
                // line and charPositionInLine as its arguments.
                line = _quotasParser.Line;
                charPositionInLine = _quotasParser.CharPositionInLine;

                // The exact simple type name selects the message. A MissingTokenException
                // therefore gets its own text rather than the one for a type it derives from, and
                // any unlisted type gets UnexpectedError.
                switch (ex1.GetType().Name)
                {
                    case "NoViableAltException":
                        parsingErrorMessage = string.Format(ErrorMessages.QuotasParserNoViableAltException, line, charPositionInLine);
                        break;
                    case "RecognitionException":
                        parsingErrorMessage = string.Format(ErrorMessages.QuotasParserRecognitionException, line, charPositionInLine);
                        break;
                    case "MismatchedTokenException":
                        parsingErrorMessage = string.Format(ErrorMessages.QuotasParserMismatchedToken, line, charPositionInLine);
                        break;
                    case "MissingTokenException":
                        parsingErrorMessage = string.Format(ErrorMessages.QuotasParserMissingToken, line, charPositionInLine);
                        break;
                    case "UnwantedTokenException":
                        parsingErrorMessage = string.Format(ErrorMessages.QuotasParserUnwantedTokenException, line, charPositionInLine);
                        break;
                    default:
                        parsingErrorMessage = ErrorMessages.UnexpectedError;
                        break;
                }

                return null;
            }

            // Reached only after a successful parse. A new walker for each call means its HasError
            // and stop flags start clear.
            QuotasWalker _quotasWalker = null;
            try
            {
                _quotasWalker = new QuotasWalker();
                dt = _quotasWalker.GetQuotaStratas(_quotasExpressionCT, this.variables, this.language, this.defaultLanguage);
                // Set by the overrides when a question alias or choice position cannot be
                // resolved. The walker's message and position then replace the parser's.
                if (_quotasWalker.HasError)
                {
                    parsingErrorMessage = _quotasWalker.ErrorMessage;
                    line = _quotasWalker.Line;
                    charPositionInLine = _quotasWalker.CharPositionInLine;
                    return null;
                }

                return dt;
            }
            catch (Exception ex2)
            {
                /////////////////////////////
                // WALKING
                /////////////////////////////
                parsingErrorMessage = ex2.Message + " " + _quotasParser.ErrorMessage;
                // A thrown walk error is reported as the exception text plus the parser's
                // ErrorMessage, with the parser's position rather than the walker's.
                line = _quotasParser.Line;
                charPositionInLine = _quotasParser.CharPositionInLine;
                return null;
            }
        }
    }

    /// <summary>
    /// Overrides of the quota walker hooks that resolve question aliases and choice positions
    /// against IVariable entries, with labels taken in the requested language. Every failed lookup
    /// records HasError and ErrorMessage and calls Stop.
    /// </summary>
    public class QuotasWalker : Torrira.Parser.Vx_QuotasWalker
    {
        /// <summary>
        /// Written only by QuotaWalk. GetQuotaStratas returns the value from the most recent
        /// QuotaWalk call, or null when there was none.
        /// </summary>
        DataTable dtStratas;
        IList<IVariable> variables;
        private string language = "en";
        private string defaultLanguage = "en";
        /// <summary>
        /// Builds the strata with GetQuotaDefinitionStratas and replaces any table stored by an
        /// earlier quota node.
        /// </summary>
        public override void QuotaWalk(Antlr.Runtime.Tree.BaseTree _quota)
        {
            dtStratas = GetQuotaDefinitionStratas(_quota);
        }

        /// <summary>
        /// Empty override, like the other empty hooks here: nothing is validated or stored for this
        /// node kind.
        /// </summary>
        public override void CrossQuotaWalk(Antlr.Runtime.Tree.BaseTree _quota)
        {
            //------------------------------------------------
            // Do Nothing
            //------------------------------------------------      
        }

        public override void OrQuotaWalk(Antlr.Runtime.Tree.BaseTree _quota)
        {
            //------------------------------------------------
            // Do Nothing
            //------------------------------------------------      
        }

        /// <summary>
        /// Fails when the question alias of a simple quota matches no variable name in a
        /// case-insensitive comparison. The error message includes Line, CharPositionInLine and the
        /// alias.
        /// </summary>
        public override void SimpleQuotaWalk(Antlr.Runtime.Tree.BaseTree _quota)
        {
            string _questionAlias = GetQuestionAlias(_quota);
            if (!QuestionAliasRecognized(_questionAlias))
            {
                HasError = true;
                ErrorMessage = string.Format(ErrorMessages.QuotasParserQuestionNotRecognized, Line, CharPositionInLine, _questionAlias);
                Stop();
            }
        }

        public override void LPQuotaWalk(Antlr.Runtime.Tree.BaseTree _quota)
        {
            //------------------------------------------------
            // Do Nothing
            //------------------------------------------------      
        }

        public override void LRQuotaWalk(Antlr.Runtime.Tree.BaseTree _quota)
        {
            //------------------------------------------------
            // Do Nothing
            //------------------------------------------------      
        }

        public override void QuotaChoicesWalk(Antlr.Runtime.Tree.BaseTree _arguments)
        {
            //------------------------------------------------
            // Do Nothing
            //------------------------------------------------      

        }

        public override void ListArgumentsWalk(Antlr.Runtime.Tree.BaseTree _listArguments)
        {
            //------------------------------------------------
            // Do Nothing
            //------------------------------------------------      

        }

        public override void GroupArgumentsWalk(Antlr.Runtime.Tree.BaseTree _groupArguments)
        {
            //------------------------------------------------
            // Do Nothing
            //------------------------------------------------      

        }

        public override void GetArgumentWalk(Antlr.Runtime.Tree.BaseTree _argument)
        {
            //------------------------------------------------
            // Do Nothing
            //------------------------------------------------      

        }

        /// <summary>
        /// Maps a question alias and a 1-based position to that choice's Value. A null result,
        /// meaning an unknown question or one with no ChoiceList, becomes a choice-not-recognized
        /// error. A null choice at the position yields an empty string without an error.
        /// </summary>
        public override string GetCodeChoice(Antlr.Runtime.Tree.BaseTree _question, Int32 _codePosition)
        {
            string _questionAlias = GetQuestionAlias(_question);
            string _choiceValue = GetQuestionChoiceCode(_questionAlias, _codePosition);
            if (_choiceValue == null)
            {
                HasError = true;
                ErrorMessage = string.Format(ErrorMessages.QuotasParserChoiceNotRecognized, Line, CharPositionInLine, _codePosition, _questionAlias);
                Stop();
                // After an error the returned empty string carries no meaning; HasError is what
                // marks the failure.
                return string.Empty;
            }
            else
            {
                return _choiceValue;
            }
        }

        /// <summary>
        /// Resolves the localized, HTML-stripped label the same way. The null branch is taken only
        /// if StripHtmlTags returns null for the null text produced for an unknown question.
        /// </summary>
        public override string GetCodeLabel(Antlr.Runtime.Tree.BaseTree _question, Int32 _codePosition)
        {
            string _questionAlias = GetQuestionAlias(_question);
            string _choiceLabel = GetQuestionChoiceLabel(_questionAlias, _codePosition);
            if (_choiceLabel == null)
            {
                HasError = true;
                ErrorMessage = string.Format(ErrorMessages.QuotasParserChoiceNotRecognized, Line, CharPositionInLine, _codePosition, _questionAlias);
                Stop();
                return string.Empty;
            }
            else
            {
                return _choiceLabel;
            }
        }

        /// <summary>
        /// A negative count from GetQuestionChoiceCount means the question is unknown; it is
        /// reported as an error and 0 is returned. An existing question with no choices also
        /// returns 0, but leaves HasError unset.
        /// </summary>
        public override Int32 GetChoiceCount(Antlr.Runtime.Tree.BaseTree _question)
        {
            string _questionAlias = GetQuestionAlias(_question);
            Int32 _count = GetQuestionChoiceCount(_questionAlias);
            if (_count < 0)
            {
                HasError = true;
                ErrorMessage = string.Format(ErrorMessages.QuotasParserQuestionNotRecognized, Line, CharPositionInLine, _questionAlias);
                Stop();
                return 0;
            }
            else
            {
                return _count;
            }
        }

        /// <summary>
        /// Called by QuotaExpressionParser. Variables and languages must be assigned before
        /// QuotasWalk, since the lookups rely on them. Any recorded error makes this return null
        /// instead of the table.
        /// </summary>
        public DataTable GetQuotaStratas(Antlr.Runtime.Tree.CommonTree _quotaTree, IList<IVariable> variables, string language, string defaultLanguage)
        {
            this.variables = variables;
            this.language = language;
            this.defaultLanguage = defaultLanguage;
            QuotasWalk(_quotaTree);
            if (!HasError)
            {
                return dtStratas;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Raises both StopParsing and StopWalking together. Every error path in this class calls
        /// it right after filling HasError and ErrorMessage.
        /// </summary>
        public void Stop()
        {
            StopParsing = true;
            StopWalking = true;
        }

        /// <summary>
        /// Uses an invariant-culture, case-insensitive comparison, so "Age" and "AGE" resolve to
        /// the same variable.
        /// </summary>
        private bool QuestionAliasRecognized(string _questionAlias)
        {
            return variables.Any(v => v.Name.Equals(_questionAlias, StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// Choices are sorted by Position before indexing, so codePosition is a 1-based rank, not a
        /// Position value. With Positions 10, 20 and 30, codePosition 2 reads index 1 and returns
        /// the Value of the choice at Position 20. A rank of 0, or one above the count, throws
        /// IndexOutOfRangeException.
        /// </summary>
        private string GetQuestionChoiceCode(string questionAlias, Int32 codePosition)
        {
            IVariable variable = variables.FirstOrDefault(v => v.Name.Equals(questionAlias, StringComparison.InvariantCultureIgnoreCase));

            if (variable != null && variable.ChoiceList != null)
            {
                IChoice[] choiceList = variable.ChoiceList.Choices.OrderBy(c => c.Position).ToArray();

                if (choiceList != null && choiceList[codePosition - 1] != null)
                {
                    return choiceList[codePosition - 1].Value;
                }
                else
                {
                    return string.Empty;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Uses the same Position ordering and 1-based rank as GetQuestionChoiceCode. The text is
        /// null for an unknown question and empty for a null choice, and StripHtmlTags is applied
        /// to whichever text results.
        /// </summary>
        private string GetQuestionChoiceLabel(string questionAlias, Int32 codePosition)
        {
            IVariable variable = variables.FirstOrDefault(v => v.Name.Equals(questionAlias, StringComparison.InvariantCultureIgnoreCase));
            string text = null;

            if (variable != null && variable.ChoiceList != null)
            {
                IChoice[] choiceList = variable.ChoiceList.Choices.OrderBy(c => c.Position).ToArray();

                if (choiceList != null && choiceList[codePosition - 1] != null)
                {

                    text = choiceList[codePosition - 1].GetText(language);

                    // If GetText returns null for language, defaultLanguage is tried next. With
                    // language "fr" and defaultLanguage "en", a null French text becomes the
                    // English one.
                    if (text == null)
                    {
                        text = choiceList[codePosition - 1].GetText(defaultLanguage);
                    }
                }
                else
                {
                    text = string.Empty;
                }
            }
            return Utilities.Html.StripHtmlTags(text);
        }
        /// <summary>
        /// -1 marks a missing question or a null ChoiceList. This keeps it distinct from a real
        /// count of 0, which GetChoiceCount accepts without an error.
        /// </summary>
        private Int32 GetQuestionChoiceCount(string questionAlias)
        {
            IVariable variable = variables.FirstOrDefault(v =>
                v.Name.Equals(questionAlias, StringComparison.InvariantCultureIgnoreCase));

            // Check if variable and ChoiceList are not null
            if (variable != null && variable.ChoiceList != null)
            {
                return variable.ChoiceList.Choices.Count();
            }
            else
            {
                return -1;
            }
        }
    }
}
