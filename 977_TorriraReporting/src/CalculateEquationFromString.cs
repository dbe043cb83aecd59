/*
 * Evaluates a simple arithmetic expression held in a string and returns a double.
 * GetExpressionResult handles two prefixed forms first. Otherwise it strips whitespace, replaces
 * each parenthesised group with its value, and reduces the rest by applying '/', '*', '+' and '-'
 * in that order. Each reduction finds one operator and the number text on either side, computes it
 * through the three-argument CalculateExpresison, and writes the result back into the string until
 * that operator is gone. Numbers that fail to parse count as 0.
 */
using System;

namespace Torrira.Reporting
{
    public class CalculateEquationFromString
    {
        public static double GetExpressionResult(string _expression)
        {
            // With the 0_OR_100: prefix (any letter case) the text after the first colon is parsed
            // and mapped to 0 or 1. Text that does not parse leaves result at 0, so "0_OR_100:abc"
            // gives 0 and "0_OR_100:100" gives 1.
            if (_expression.ToUpper().StartsWith("0_OR_100:"))
            {
                double result;
                double.TryParse(_expression.Substring(_expression.IndexOf(":") + 1), out result);
                if (result == 0)

                    return 0;
                else
                    return 1;
            }
            else if (_expression.ToUpper().StartsWith("NA:")) return Double.MinValue;
            // Whitespace is removed first so the operand scans below never stop at a space.
            _expression = ClearBlanks(_expression);
            _expression = CalculateParenthesisResult(_expression);
            return CalculateFormula(_expression);
        }

        private static string CalculateParenthesisResult(string _expression)
        {
            // IndexOf returns -1 when there is no '(', so the +1 turns that into 0 and the
            // recursion ends; otherwise this is the index just after the '('.
            int first_paranthesis = _expression.IndexOf('(') + 1;
            if (first_paranthesis > 0)
            {
                int last_paranthesis = _expression.IndexOf(')');
                string _exp = _expression.Substring(first_paranthesis, last_paranthesis - first_paranthesis);
                // The group is evaluated as a single operation and its text replaces "(...)", so
                // "(2+3)*4" becomes "5*4". The call then recurses for the next '('.
                _expression = _expression.Replace("(" + _exp + ")", CalculateExpresison(_exp).ToString());
                _expression = CalculateParenthesisResult(_expression);
            }
            return _expression;
        }

        private static string ClearBlanks(string _textstring)
        {
            string cleartext = "";
            for (int index = 0; index < _textstring.Length; index++)
            {
                if (!Char.IsWhiteSpace(_textstring[index]))
                {
                    cleartext += _textstring[index].ToString();
                }
            }
            return cleartext;
        }

        private static double CalculateFormula(string _formula)
        {
            double return_value;
            // For "2+3*4", '/' changes nothing, '*' gives "2+12.0", '+' gives "14.0", and '-'
            // changes nothing. The final TryParse returns 14, and text that does not parse returns
            // 0.
            double.TryParse(SearchSymbolAndReplaceWithResult(SearchSymbolAndReplaceWithResult(SearchSymbolAndReplaceWithResult(SearchSymbolAndReplaceWithResult(_formula, '/'), '*'), '+'), '-'), out return_value);
            return return_value;
        }

        private static double CalculateExpresison(string _expression)
        {
            char? symbol = null;
            bool nonDigitFound = false;
            // The first character that is not a digit is taken as the operator; when there is none
            // the result stays 0.
            for (int index = 0; (index < _expression.Length) && (!nonDigitFound); index++)
            {
                if (!Char.IsDigit(_expression[index]))
                {
                    symbol = _expression[index];
                    nonDigitFound = true;
                }
            }
            double result = 0;
            if (symbol.HasValue)
                result = CalculateExpresison(_expression, symbol.Value);
            return result;
        }

        private static double CalculateExpresison(string _expression, char _symbol)
        {
            int symbolposition = _expression.IndexOf(_symbol);
            string left_variable = _expression.Substring(0, symbolposition);
            string right_variable = _expression.Substring(symbolposition + 1);
            return CalculateExpresison(left_variable, right_variable, _symbol);
        }

        private static string SearchSymbolAndReplaceWithResult(string _expression, char _symbol)
        {
            int symbolposition = _expression.IndexOf(_symbol);
            if (symbolposition != -1)
            {
                int previousSearchPosition1 = -1;
                int nextSearchPosition1 = -1;
                bool nonDigitFound = false;
                // Walks left from the operator over digits, '.' and ',' to find where the left
                // operand starts, or position 0 when the walk reaches the start of the string.
                for (int index1 = (symbolposition - 1); (index1 >= 0 && !nonDigitFound); index1--)
                {
                    if (index1 == 0)
                        previousSearchPosition1 = index1;
                    if (!Char.IsDigit(_expression[index1]) && _expression[index1] != '.' && _expression[index1] != ',')
                    {
                        previousSearchPosition1 = index1 + 1;
                        nonDigitFound = true;
                    }
                }
                nonDigitFound = false;
                // Walks right the same way to find where the right operand ends, or the string
                // length when the last character is reached.
                for (int index1 = (symbolposition + 1); (index1 < _expression.Length && !nonDigitFound); index1++)
                {
                    if (index1 == (_expression.Length - 1)) nextSearchPosition1 = _expression.Length;
                    if (!Char.IsDigit(_expression[index1]) && _expression[index1] != '.' && _expression[index1] != ',')
                    {
                        nextSearchPosition1 = index1;
                        nonDigitFound = true;
                    }
                }
                string variable1expression = _expression.Substring(previousSearchPosition1, nextSearchPosition1 - previousSearchPosition1);
                double result = CalculateExpresison(variable1expression, _symbol);
                // The result is written with one to ten decimals. Every occurrence of the operand
                // text is replaced before the string is searched again for the same operator.
                _expression = _expression.Replace(variable1expression, result.ToString("0.0#########"));
                _expression = SearchSymbolAndReplaceWithResult(_expression, _symbol);
            }
            return _expression;
        }

        private static double CalculateExpresison(string _variable1, string _variable2, char _symbol)
        {
            double return_value;
            double.TryParse(_variable1, out return_value);
            double variable2;
            double.TryParse(_variable2, out variable2);
            if (_symbol == '+')
                return_value = return_value + variable2;
            else if (_symbol == '-')
                return_value = return_value - variable2;
            else if (_symbol == '*')
                return_value = return_value * variable2;
            else
            {
                // Any symbol other than '+', '-' or '*' divides, and a zero divisor returns 0.
                if (variable2 == 0)
                    return 0;
                return_value = return_value / variable2;
            }
            // truncate after ten decimals

            return_value = Math.Truncate(return_value * 10000000000) / 10000000000;
            // For 10/3 the truncated value is 3.3333333333.
            return return_value;
        }
    }
}
