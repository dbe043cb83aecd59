/*
 * Presents one survey variable to both expression engines. The outer class computes each answer
 * from the IVariable and supplies defaults when there is no choice list. Two nested adapters
 * implement each engine's variable interface by forwarding every member to the outer class
 * unchanged, so both engines see identical values. The As_ methods build a fresh adapter on each
 * call and keep the latest one in a field.
 */
using System.Collections;
using System.Linq;
using Evsano.API.Entities;
using Evsano.API.Enums;
using uLegacyParser;
using MISAREN.ExpressionParser;

namespace Torrira.SurveyEngine.Parser {
    public class ParserQuestionnaireVariable {
        private IVariable variable;
        private LegacyParser_IQuestionnaireVariable_Implementation legacyQuestionnaireVariable;
        private MISARENParser_IQuestionnaireVariable_Implementation misarenQuestionnaireVariable;

        public ParserQuestionnaireVariable(IVariable _variable) {
            variable = _variable;
        }

        /// <summary>
        /// True only for the Continuous and OpenEndLong variable types.
        /// </summary>
        public bool CanSkipCodeValidation() {
            return variable.VariableTypeEnum == VariableType.Continuous || variable.VariableTypeEnum == VariableType.OpenEndLong;
        }

        public int GetAnswerMaxLength() {
            // Without a choice list the limit falls back to 99, and otherwise it is the list's
            // MaxChoicesCodeLength.
            return variable.ChoiceList != null ? variable.ChoiceList.MaxChoicesCodeLength : 99;
        }

        public string GetChoiceCode(int _index) {
            if (variable.ChoiceList != null) {
                int choicesCount = variable.ChoiceList.Choices.Count();
                // An index outside 0 to count-1, an empty list or a missing list all give an empty
                // string rather than an exception. A valid index gives the choice's value in upper
                // case, so "a1" becomes "A1".
                if (choicesCount > 0 && _index >= 0 && _index < choicesCount) {
                    return variable.ChoiceList.GetByIndex(_index).Value.ToUpper();
                }
            }
            return "";
        }

        public ArrayList GetChoices() {
            // A missing choice list yields a new empty ArrayList, not null.
            return variable.ChoiceList != null ? variable.ChoiceList.GetCodes() : new System.Collections.ArrayList();
        }

        public int GetChoiceCount() {
            // Returns zero when there is no choice list.
            return variable.ChoiceList != null ? variable.ChoiceList.Choices.Count() : 0;
        }

        public string GetChoiceLabel(int _index, string _languageId) {
            // The index is not range-checked here and goes straight to ElementAt, which throws
            // ArgumentOutOfRangeException when it is outside the choices. Without a choice list
            // the label is an empty string.
            return variable.ChoiceList != null ? variable.ChoiceList.Choices.ElementAt(_index).Texts.GetText(_languageId) : "";
        }

        public int GetId() {
            return variable.Id;
        }

        public bool GetLoopingEnabled() {
            // This member and the block id and loop size below all read through
            // variable.Question.Block, so the variable needs a question that has a block.
            return variable.Question.Block.EnableLooping;
        }

        public int GetMaxAnswerCount() {
            return variable.MaxMentionCompiled;
        }

        public string GetName() {
            return variable.Name;
        }

        public int GetQuestionBlockId() {
            return variable.Question.Block.Id;
        }

        public int GetLoopSize() {
            return variable.Question.Block.MaxLoopSize;
        }

        public uLegacyParser.IQuestionnaireVariable As_uLegacyParser_IQuestionnaireVariable() {
            // Each call builds a new adapter over this object and overwrites the stored field.
            legacyQuestionnaireVariable = new LegacyParser_IQuestionnaireVariable_Implementation(this);
            return legacyQuestionnaireVariable;
        }

        public MISAREN.ExpressionParser.IQuestionnaireVariable As_MISARENParser_IQuestionnaireVariable() {
            misarenQuestionnaireVariable = new MISARENParser_IQuestionnaireVariable_Implementation(this);
            return misarenQuestionnaireVariable;
        }


        /// <summary>
        /// Forwards every member of the legacy variable interface to the outer object and adds no
        /// logic of its own.
        /// </summary>
        private sealed class LegacyParser_IQuestionnaireVariable_Implementation : uLegacyParser.IQuestionnaireVariable {
            private ParserQuestionnaireVariable outerParserQuestionnaireVariable;

            internal LegacyParser_IQuestionnaireVariable_Implementation(ParserQuestionnaireVariable outerParserQuestionnaireVariable) {
                this.outerParserQuestionnaireVariable = outerParserQuestionnaireVariable;
            }

            public bool CanSkipCodeValidation() {
                return outerParserQuestionnaireVariable.CanSkipCodeValidation();
            }

            public int GetAnswerMaxLength() {
                return outerParserQuestionnaireVariable.GetAnswerMaxLength();
            }

            public string GetChoiceCode(int _index) {
                return outerParserQuestionnaireVariable.GetChoiceCode(_index);
            }

            public ArrayList GetChoices() {
                return outerParserQuestionnaireVariable.GetChoices();
            }

            public int GetChoiceCount() {
                return outerParserQuestionnaireVariable.GetChoiceCount();
            }

            public string GetChoiceLabel(int _index, string _languageId) {
                return outerParserQuestionnaireVariable.GetChoiceLabel(_index, _languageId);
            }

            public int GetId() {
                return outerParserQuestionnaireVariable.GetId();
            }

            public bool GetLoopingEnabled() {
                return outerParserQuestionnaireVariable.GetLoopingEnabled();
            }

            public int GetMaxAnswerCount() {
                return outerParserQuestionnaireVariable.GetMaxAnswerCount();
            }

            public string GetName() {
                return outerParserQuestionnaireVariable.GetName();
            }

            public int GetQuestionBlockId() {
                return outerParserQuestionnaireVariable.GetQuestionBlockId();
            }

            public int GetLoopSize() {
                return outerParserQuestionnaireVariable.GetLoopSize();
            }
        }

        /// <summary>
        /// The MISAREN counterpart of the legacy adapter, forwarding the same members to the same
        /// outer methods.
        /// </summary>
        private sealed class MISARENParser_IQuestionnaireVariable_Implementation : MISAREN.ExpressionParser.IQuestionnaireVariable {
            private ParserQuestionnaireVariable outerParserQuestionnaireVariable;

            internal MISARENParser_IQuestionnaireVariable_Implementation(ParserQuestionnaireVariable outerParserQuestionnaireVariable) {
                this.outerParserQuestionnaireVariable = outerParserQuestionnaireVariable;
            }

            public bool CanSkipCodeValidation() {
                return outerParserQuestionnaireVariable.CanSkipCodeValidation();
            }

            public int GetAnswerMaxLength() {
                return outerParserQuestionnaireVariable.GetAnswerMaxLength();
            }

            public string GetChoiceCode(int _index) {
                return outerParserQuestionnaireVariable.GetChoiceCode(_index);
            }

            public ArrayList GetChoices() {
                return outerParserQuestionnaireVariable.GetChoices();
            }

            public int GetChoiceCount() {
                return outerParserQuestionnaireVariable.GetChoiceCount();
            }

            public string GetChoiceLabel(int _index, string _languageId) {
                return outerParserQuestionnaireVariable.GetChoiceLabel(_index, _languageId);
            }

            public int GetId() {
                return outerParserQuestionnaireVariable.GetId();
            }

            public bool GetLoopingEnabled() {
                return outerParserQuestionnaireVariable.GetLoopingEnabled();
            }

            public int GetMaxAnswerCount() {
                return outerParserQuestionnaireVariable.GetMaxAnswerCount();
            }

            public string GetName() {
                return outerParserQuestionnaireVariable.GetName();
            }

            public int GetQuestionBlockId() {
                return outerParserQuestionnaireVariable.GetQuestionBlockId();
            }

            public int GetLoopSize() {
                return outerParserQuestionnaireVariable.GetLoopSize();
            }
        }
    }
}
