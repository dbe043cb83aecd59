/*
 * Validates a quota expression and turns it into a DataTable of strata, checking each question and
 * choice it names against a list of MultiModeVariableDTO. ParseEquation first asks Vx_QuotasParser
 * for an ANTLR CommonTree, then hands that tree to ProjectQuotasWalker, whose overrides match
 * question aliases ignoring case and resolve 1-based choice positions to codes, labels and counts.
 * Failures in either stage, whether flagged or thrown, end as a message plus a line and character
 * position. The two public methods differ only in returning a bool or the table. The walker must
 * get its variables through GetQuotaStratas before it walks, since its lookups read them.
 */
using Evsano.API.MultiMode.DTO;
using Evsano.Resources;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Evsano.Data
{
    public class ProjectQuotaExpressionParser
    {
        private IList<MultiModeVariableDTO> variables;
        private string parsingErrorMessage;
        private string quotaExpression = string.Empty;
        private int line = -1;
        private int charPositionInLine = -1;
        private string language = "en";
        private string defaultLanguage = "en";
        /// <summary>
        /// Only stores its inputs. Nothing is parsed until ValidateQuotaSyntax or
        /// GenerateQuotaStata runs, and each of those calls reparses the whole expression with a
        /// new parser and walker.
        /// </summary>
        public ProjectQuotaExpressionParser(string quotaExpression, IList<MultiModeVariableDTO> variables, string language, string defaultLanguage = "en")
        {
            this.quotaExpression = quotaExpression;
            this.variables = variables;
            this.language = language;
            this.defaultLanguage = defaultLanguage;
        }

        /// <summary>
        /// Returns true when ParseEquation yields a table; on false, _errMsg carries the parser or
        /// walker message. A walk that ends without an error but leaves no table also gives false,
        /// with the empty message that ParseEquation starts from. Exceptions that escape
        /// ParseEquation are logged and rethrown.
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
        /// Same flow as ValidateQuotaSyntax, but it returns the strata table itself; null means
        /// failure, and the reason is in _errMsg.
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
        /// Runs two guarded stages: parse the expression into a tree, then walk the tree against
        /// the variables. Any failure returns null and leaves parsingErrorMessage, line and
        /// charPositionInLine describing it, and the public callers read the message right after
        /// the call.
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
                // Cleared first, so a message left by an earlier call on this instance cannot be
                // reported for this one.
                parsingErrorMessage = "";

                _quotasExpressionCT = _quotasParser.GetTreeString(quotaExpression);

                // The parser can report a syntax error through HasError without throwing. Its own
                // message and position are then taken as they are.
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
                // The position is read from the parser before the switch, because every formatted
                // message below takes line and charPositionInLine as its arguments.
                line = _quotasParser.Line;
                charPositionInLine = _quotasParser.CharPositionInLine;

                // Matches on the exception's simple type name, so each listed ANTLR exception
                // picks its own resource message even where one type derives from another. Any
                // other type, including subclasses with other names, falls through to
                // UnexpectedError.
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

            // The walker gets the tree only after parsing has succeeded. A new instance per call
            // keeps its HasError and stop flags from carrying over between parses.
            ProjectQuotasWalker _quotasWalker = null;
            try
            {
                _quotasWalker = new ProjectQuotasWalker();
                dt = _quotasWalker.GetQuotaStratas(_quotasExpressionCT, this.variables, this.language, this.defaultLanguage);
                // The walker's overrides set HasError when a question or choice is not found. Its
                // message and position then take the place of the parser's.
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
                // An exception from the walk is reported as its own text followed by the parser's
                // ErrorMessage, and the position given is the parser's, not the walker's.
                line = _quotasParser.Line;
                charPositionInLine = _quotasParser.CharPositionInLine;
                return null;
            }
        }
    }

    /// <summary>
    /// Walker hooks that check a parsed quota tree against MultiModeVariableDTO entries and supply
    /// choice codes, labels and counts by 1-based position. Any failed lookup sets HasError and
    /// ErrorMessage and then calls Stop.
    /// </summary>
    public class ProjectQuotasWalker : Torrira.Parser.Vx_QuotasWalker
    {
        /// <summary>
        /// Assigned only in QuotaWalk. GetQuotaStratas returns whatever the last QuotaWalk call
        /// left here, or null if none ran.
        /// </summary>
        DataTable dtStratas;
        private IList<MultiModeVariableDTO> variables;
        private string language = "en";
        private string defaultLanguage = "en";
        /// <summary>
        /// Builds the strata table from the quota node with the base walker's
        /// GetQuotaDefinitionStratas, overwriting any table left by an earlier quota node.
        /// </summary>
        public override void QuotaWalk(Antlr.Runtime.Tree.BaseTree _quota)
        {
            dtStratas = GetQuotaDefinitionStratas(_quota);
        }

        /// <summary>
        /// Empty override: this node kind is neither checked nor recorded here, and neither are the
        /// other empty hooks below.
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
        /// Rejects a simple quota whose question alias matches no variable name, ignoring case. The
        /// message carries the walker's current Line and CharPositionInLine and the alias.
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
        /// Returns the choice code at a 1-based position of the named question. Only an unknown
        /// question, or one whose Choices is null, yields null here and so an error. A null entry
        /// at that position gives an empty code and no error.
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
                // Returns an empty string on error, so callers must rely on HasError, not on the
                // value, to spot the failure.
                return string.Empty;
            }
            else
            {
                return _choiceValue;
            }
        }

        /// <summary>
        /// Same lookup as GetCodeChoice, but for the label with HTML tags stripped. This null check
        /// fires only if Utilities.Html.StripHtmlTags returns null for the null text of an unknown
        /// question.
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
        /// Returns the question's number of choices. The -1 sentinel from GetQuestionChoiceCount
        /// becomes a question-not-recognized error and a count of 0. A known question with an empty
        /// choice list also gives 0, but without an error.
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
        /// Entry point used by ProjectQuotaExpressionParser. The variables and languages must be
        /// set before QuotasWalk because the lookups below read them. If HasError is set, the table
        /// is discarded and null is returned.
        /// </summary>
        public DataTable GetQuotaStratas(Antlr.Runtime.Tree.CommonTree _quotaTree, IList<MultiModeVariableDTO> variables, string language, string defaultLanguage)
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
        /// Sets both base-class stop flags together. Each error path in this class calls it right
        /// after setting HasError and ErrorMessage.
        /// </summary>
        public void Stop()
        {
            StopParsing = true;
            StopWalking = true;
        }

        /// <summary>
        /// Compares names with invariant culture, ignoring case, so "Q1" and "q1" name the same
        /// variable. An empty variables list recognizes nothing.
        /// </summary>
        private bool QuestionAliasRecognized(string _questionAlias)
        {
            return variables.Any(v => v.Name.Equals(_questionAlias, StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// codePosition is 1-based and choices are taken in their stored order: with choices A, B
        /// and C, position 3 reads choiceList[2] and returns C's Code. A position of 0, or one past
        /// the count, throws IndexOutOfRangeException instead of returning null.
        /// </summary>
        private string GetQuestionChoiceCode(string questionAlias, Int32 codePosition)
        {
            MultiModeVariableDTO variable = variables.FirstOrDefault(v => v.Name.Equals(questionAlias, StringComparison.InvariantCultureIgnoreCase));

            if (variable != null && variable.Choices != null)
            {
                MultiModeChoiceDTO[] choiceList = variable.Choices.ToArray();

                if (choiceList != null && choiceList[codePosition - 1] != null)
                {
                    return choiceList[codePosition - 1].Code;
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
        /// Gives null text for an unknown question or null Choices, empty text for a null entry at
        /// the 1-based position, and otherwise the entry's Label. The text goes through
        /// StripHtmlTags in every case.
        /// </summary>
        private string GetQuestionChoiceLabel(string questionAlias, Int32 codePosition)
        {
            MultiModeVariableDTO variable = variables.FirstOrDefault(v => v.Name.Equals(questionAlias, StringComparison.InvariantCultureIgnoreCase));
            string text = null;

            if (variable != null && variable.Choices != null)
            {
                MultiModeChoiceDTO[] choiceList = variable.Choices.ToArray();

                if (choiceList != null && choiceList[codePosition - 1] != null)
                {

                    text = choiceList[codePosition - 1].Label;

                    if (text == null)
                    {
                        text = choiceList[codePosition - 1].Label;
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
        /// Returns -1 rather than 0 for a missing question or null Choices, so GetChoiceCount can
        /// tell an unknown question apart from one with no choices.
        /// </summary>
        private Int32 GetQuestionChoiceCount(string questionAlias)
        {
            MultiModeVariableDTO variable = variables.FirstOrDefault(v =>
                v.Name.Equals(questionAlias, StringComparison.InvariantCultureIgnoreCase));

            // Check if variable and choices are not null
            if (variable != null && variable.Choices != null)
            {
                return variable.Choices.Count();
            }
            else
            {
                return -1;
            }
        }
    }
}
