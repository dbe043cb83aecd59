/*
 * Runs one parsed expression on whichever engine built it, chosen by a flag that each constructor
 * fixes. Each Execute or Compute call wraps the given respondent and quota providers in fresh
 * ParserRespondent and ParserQuotas adapters for that engine. Error code, message and token are
 * read from the same engine.
 */
using System.Text.RegularExpressions;
using MISAREN.ExpressionParser;
using uLegacyParser;

namespace Torrira.SurveyEngine.Parser {
    /// <summary>
    /// Wraps one parsed expression from either the legacy or the MISAREN engine and routes every call
    /// to whichever one built it.
    /// </summary>
    public class ParserExpression {
        private ILegacyExpression legacyExpression;
        private Expression expression;
        /// <summary>
        /// Set only by the constructors. When it is true, legacyExpression holds the expression and
        /// expression stays null, and the reverse holds when it is false.
        /// </summary>
        private bool useLegacyParser;

        internal ParserExpression(ILegacyExpression _legacyExpression) {
            this.legacyExpression = _legacyExpression;
            this.useLegacyParser = true;
        }

        internal ParserExpression(Expression _expression) {
            this.expression = _expression;
            this.useLegacyParser = false;
        }

        public bool IsValid {
            get {
                if (useLegacyParser) {
                    return legacyExpression.IsValid();
                }
                else {
                    return expression.IsValid;
                }
            }
        }

        public bool Execute(IParserRespondentProvider _respondentProvider, IParserQuotasProvider _quotasProvider) {
            if (useLegacyParser) {
                // Empty expression text counts as true without any evaluation, and the same
                // shortcut applies on both branches. Compute has no such shortcut.
                if (string.IsNullOrEmpty(legacyExpression.GetExpression())) {
                    return true;
                }
                return legacyExpression.GetBooleanResultThreadSafe(new ParserRespondent(_respondentProvider).As_uLegacyParser_IRespondent(), new ParserQuotas(_quotasProvider).As_uLegacyParser_IQuotas());
            }
            else {
                if (string.IsNullOrEmpty(expression.GetExpression())) {
                    return true;
                }
                return expression.GetBooleanResultThreadSafe(new ParserRespondent(_respondentProvider).As_MISARENParser_IRespondent(), new ParserQuotas(_quotasProvider).As_MISARENParser_IQuotas());
            }
        }

        public double Compute(IParserRespondentProvider _respondentProvider, IParserQuotasProvider _quotasProvider) {
            if (useLegacyParser) {
                return legacyExpression.GetNumericResultThreadSafe(new ParserRespondent(_respondentProvider).As_uLegacyParser_IRespondent(), new ParserQuotas(_quotasProvider).As_uLegacyParser_IQuotas());
            }
            else {
                return expression.GetNumericResultThreadSafe(new ParserRespondent(_respondentProvider).As_MISARENParser_IRespondent(), new ParserQuotas(_quotasProvider).As_MISARENParser_IQuotas());
            }
        }

        public int GetErrorCode() {
            if (useLegacyParser) {
                return legacyExpression.GetErrorId();
            }
            else {
                return expression.ErrorId;
            }
        }

        public string GetErrorMessage() {
            if (useLegacyParser) {
                return legacyExpression.GetErrorMessage();
            }
            else {
                return expression.ErrorMessage;
            }
        }

        public string GetErrorToken() {
            // Takes the text after the first double quote, up to the next one or to the end if
            // none closes it. It then swaps ':' for '=' and appends a space, so a message
            // containing "A:B" gives "A=B ". A message with no quote gives an empty string.
            Match match = Regex.Match(GetErrorMessage(), "\"([^\"]*)");
            if (!match.Success) {
                return string.Empty;
            }
            return match.Groups[1].Value.Replace(':', '=') + " ";
        }
    }
}
