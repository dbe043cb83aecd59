/*
 * Turns skip-logic text made of numeric condition ids, "and", "or" and parentheses into one
 * evaluatable expression, calling the supplied generator once per id to build each leaf. Parsing
 * fills a shared stack on which "and" pushes a new entry and "or" merges into the top entry, so
 * "or" binds tighter than "and". The public Parse then folds the stack into nested and-nodes. Each
 * parenthesised group is found by FindMatchingParenthese, parsed on its own stack and pushed back
 * as a single entry, while the text before and after the group is parsed recursively into the same
 * stack.
 */
using System;
using System.Text.RegularExpressions;

using Evsano.API.Enums;
using Evsano.API.Exceptions;
namespace Torrira.SurveyEngine.Parser {
    public static class NormalSkipLogicParser {
        private static Lazy<Regex> regex = new Lazy<Regex>(() => new Regex(@"^[^\(\)]*(((?'Open'\()[^\(\)]*)+((?'Close-Open'\))[^\(\)]*)+)*(?(Open)(?!))$"));
        /// <summary>
        /// Group 1 is the first id, and each repeat of group 2 adds one capture to group 3
        /// (operator) and one to group 4 (id). For example, "1 and 2 or 3" gives "1", then "and"
        /// and "or" for the operators, and "2" and "3" for the ids.
        /// </summary>
        private static Lazy<Regex> conditionRegex = new Lazy<Regex>(() => new Regex(@"^\s*(\d+)\s*(\s*(and|or)\s*(\d+)\s*)*?$", RegexOptions.IgnoreCase | RegexOptions.Multiline));
        /// <summary>
        /// Greedy group 1 keeps all the text before the last operator, and that operator may be
        /// followed only by whitespace. For example, "1 and 2 or " gives "1 and 2 " and "or".
        /// </summary>
        private static Lazy<Regex> beforeParenthesesRegex = new Lazy<Regex>(() => new Regex(@"^(.*)(and|or)(\s*)$", RegexOptions.IgnoreCase | RegexOptions.Multiline));
        /// <summary>
        /// The operator must come first, after optional whitespace, and group 3 is everything after
        /// it.
        /// </summary>
        private static Lazy<Regex> afterParenthesesRegex = new Lazy<Regex>(() => new Regex(@"^(\s*)(and|or)(.*)$", RegexOptions.IgnoreCase | RegexOptions.Multiline));

        private const int RESULT_LEFT_CONDITION_ID = 1;
        private const int RESULT_HAS_OPERATOR = 2;
        private const int RESULT_OPERATOR = 3;
        private const int RESULT_RIGHT_CONDITION_ID = 4;

        private const int BEFORE_CONDITION = 1;
        private const int BEFORE_CONDITION_OPERATOR = 2;
        private const int AFTER_CONDITION = 3;
        private const int AFTER_CONDITION_OPERATOR = 2;

        /// <summary>
        /// find the closing parenthese of the one designated by the open position parameter
        /// </summary>
        private static int FindMatchingParenthese(string _expression, int _openPosition) {
            // With no '(' in the text, any ')' is unmatched and is reported at the last index.
            // With neither bracket present, -1 tells the caller there is no group.
            if (_openPosition == -1) {
                if (_expression.IndexOf(')') != -1) {
                    throw new SkipLogicMissingLeftParentheseException(_expression, _expression.Length - 1);
                } else {
                    return -1;
                }
            }
            int startPos = _openPosition;
            // A '(' found before the next ')' opens a nested group, which recursion skips before
            // the search resumes after that group's close. For "(1 and (2 or 3)) and 4", the first
            // ')' is at 14, but the '(' at 7 comes before it and matches 14, so the next ')' at 15
            // is returned.
            int endPos = _expression.IndexOf(')', startPos + 1);
            while (endPos != -1) {
                int pos_open_subparenthese = _expression.IndexOf('(', startPos + 1);
                if (pos_open_subparenthese == -1) {
                    return endPos;
                } else if (pos_open_subparenthese > endPos) {
                    return endPos;
                }
                startPos = FindMatchingParenthese(_expression, pos_open_subparenthese);
                endPos = _expression.IndexOf(')', startPos + 1);
            }
            throw new SkipLogicMissingRightParentheseException(_expression, _openPosition);
        }

        /// <summary>
        /// Popping folds entries A, B and C, pushed in that order, into And(A, And(B, C)), which
        /// keeps left-to-right order. Blank input leaves no entries and gives the empty condition.
        /// </summary>
        public static IEvaluatableSkipLogicExpression Parse(string _expression, Func<int, IEvaluatableSkipLogicExpression> _conditionGenerator) {
            var _result = Parse(_expression, _conditionGenerator, new System.Collections.Generic.Stack<IEvaluatableSkipLogicExpression>());
            if (_result.Count == 0) {
                return EvaluatableSkipLogicCondition.EmptyCondition;
            } else {
                var finalExpressionToken = _result.Pop();
                while (_result.Count > 0) {
                    finalExpressionToken = new SkipLogicConditionalLogicalExpression(ConditionType.And, _result.Pop(), finalExpressionToken);
                }

                return finalExpressionToken;
            }
        }

        /// <summary>
        /// Items go onto the caller's stack, and that same stack is returned. _currentCondition
        /// says how the first item found here joins what is already on the stack.
        /// </summary>
        private static System.Collections.Generic.Stack<IEvaluatableSkipLogicExpression> Parse(string _expression, Func<int, IEvaluatableSkipLogicExpression> _conditionGenerator, System.Collections.Generic.Stack<IEvaluatableSkipLogicExpression> _expressionStack, ConditionType _currentCondition = ConditionType.And) {
            // Blank text adds nothing, which lets empty text before or after a group pass through.
            if (string.IsNullOrWhiteSpace(_expression)) {
                return _expressionStack;
            }
            int pos_open_parenthese = _expression.IndexOf('(');
            int pos_paired_parenthese = FindMatchingParenthese(_expression, pos_open_parenthese);
            if (pos_open_parenthese == -1 && pos_paired_parenthese == -1) {
                //Only simple conditions, no parentheses
                Match conditionMatch = conditionRegex.Value.Match(_expression);
                if (conditionMatch.Success) {
                    int innerConditionCount = conditionMatch.Groups.Count > 2 ? conditionMatch.Groups[2].Captures.Count : 0;
                    // For example, "1 or 2 and 3" leaves Or(1, 2) and 3 on the stack, and the
                    // public Parse turns these into And(Or(1, 2), 3). An id too large for int
                    // makes int.Parse throw.
                    PushExpression(_expressionStack, _conditionGenerator(int.Parse(conditionMatch.Groups[RESULT_LEFT_CONDITION_ID].Value)), _currentCondition);
                    //While for every amount of successive and/or statement push them into expression stack;
                    for (int i = 0; i < innerConditionCount; i++) {
                        if (Enum.TryParse(conditionMatch.Groups[RESULT_OPERATOR].Captures[i].Value, true, out ConditionType _operator) && _operator != ConditionType.Empty) {
                            PushExpression(_expressionStack, _conditionGenerator(int.Parse(conditionMatch.Groups[RESULT_RIGHT_CONDITION_ID].Captures[i].Value)), _operator);
                        } else {
                            throw new InvalidProgramException();
                        }
                    }
                } else {
                    throw new SkipLogicInvalidSyntaxException(_expression, 0);
                }
            } else {
                // pos_open_parenthese is not -1 here, because FindMatchingParenthese throws when
                // there is a ')' but no '('.
                ConditionType _currentConditionBeforParenthese = _currentCondition;
                string _beforeCondition = _expression.Substring(0, pos_open_parenthese);
                if (!string.IsNullOrWhiteSpace(_beforeCondition)) {
                    Match conditionMatch = beforeParenthesesRegex.Value.Match(_beforeCondition);
                    // Text before the group is parsed with the caller's operator, and its trailing
                    // operator then joins the group to it. For "or (1)" nothing precedes the
                    // operator, so the stack stays empty and PushExpression throws for the group.
                    if (conditionMatch.Success && Enum.TryParse(conditionMatch.Groups[BEFORE_CONDITION_OPERATOR].Value, true, out _currentConditionBeforParenthese)) {
                        Parse(conditionMatch.Groups[BEFORE_CONDITION].Value, _conditionGenerator, _expressionStack, _currentCondition);
                    } else {
                        throw new SkipLogicMissingOperatorException(_expression, pos_open_parenthese);
                    }
                }
                try {
                    // The inner text goes through the public Parse, so it gets its own stack and
                    // comes back folded into a single entry.
                    PushExpression(_expressionStack, Parse(_expression.Substring(pos_open_parenthese + 1, pos_paired_parenthese - pos_open_parenthese - 1), _conditionGenerator), _currentConditionBeforParenthese);
                } catch (SkipLogicInvalidSyntaxException _syntaxException) {
                    // Positions in the inner text count from just after '(', so the index of the
                    // '(' is added before the same exception is rethrown.
                    _syntaxException.Position += pos_open_parenthese;
                    throw;
                }

                string _afterCondition = _expression.Substring(pos_paired_parenthese + 1);
                if (!string.IsNullOrWhiteSpace(_afterCondition)) {
                    Match conditionMatch = afterParenthesesRegex.Value.Match(_afterCondition);
                    // The operator after the group becomes the current condition for the rest, so
                    // in "(1 or 2) or 3" the 3 is or-ed onto the group's entry.
                    if (conditionMatch.Success && Enum.TryParse(conditionMatch.Groups[AFTER_CONDITION_OPERATOR].Value, true, out _currentConditionBeforParenthese)) {
                        try {
                            Parse(conditionMatch.Groups[AFTER_CONDITION].Value, _conditionGenerator, _expressionStack, _currentConditionBeforParenthese);
                        } catch (SkipLogicInvalidSyntaxException _syntaxException) {
                            // The offset of the remaining text within the whole expression, plus
                            // one, is added before rethrowing.
                            _syntaxException.Position += pos_paired_parenthese + 1 + _afterCondition.IndexOf(conditionMatch.Groups[AFTER_CONDITION].Value) + 1;
                            throw;
                        }
                    } else {
                        throw new SkipLogicMissingOperatorException(_expression, pos_paired_parenthese);
                    }
                }
            }

            return _expressionStack;
        }

        /// <summary>
        /// "and" always starts a new entry. "or" needs an existing entry to merge with, so "or" on
        /// an empty stack, or any other operator value, throws InvalidOperationException.
        /// </summary>
        private static void PushExpression(System.Collections.Generic.Stack<IEvaluatableSkipLogicExpression> _stack, IEvaluatableSkipLogicExpression _expression, ConditionType _operator) {
            if (_operator == ConditionType.And) {
                _stack.Push(_expression);
            } else if (_operator == ConditionType.Or && _stack.Count > 0) {
                _stack.Push(new SkipLogicConditionalLogicalExpression(_operator, _stack.Pop(), _expression));
            } else {
                throw new InvalidOperationException();
            }
        }
    }

}
