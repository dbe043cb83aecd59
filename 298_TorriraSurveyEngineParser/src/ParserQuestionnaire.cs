/*
 * Exposes a survey's variables to both expression engines from one IVariableDataProvider. The
 * variable count and the name at an index are taken from the provider's variable names. Each
 * engine gets its own nested adapter, which looks variables up by name, wraps each one found in a
 * ParserQuestionnaireVariable for that engine, and forwards count and name calls back to the outer
 * object.
 */
using System;
using System.Linq;
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using uLegacyParser;
using MISAREN.ExpressionParser;

namespace Torrira.SurveyEngine.Parser {
    public class ParserQuestionnaire {
        private IVariableDataProvider variableData;
        private LegacyParser_IQuestionnaire_Implementation legacyQuestionnaire;
        private MISARENParser_IQuestionnaire_Implementation misarenQuestionnaire;

        public ParserQuestionnaire(IVariableDataProvider variableData) {
            this.variableData = variableData;
        }

        public int GetVariableCount() {
            // GetVariableNames is called again on every call, and nothing is cached here.
            return variableData.GetVariableNames().Count();
        }

        public string GetVariableName(int _index) {
            // The index must be below GetVariableCount, because ElementAt throws
            // ArgumentOutOfRangeException otherwise.
            return variableData.GetVariableNames().ElementAt(_index);
        }

        public uLegacyParser.IQuestionnaire As_uLegacyParser_IQuestionnaire() {
            // Every call builds a new adapter and overwrites the stored one, and the same holds
            // for the MISAREN method below.
            legacyQuestionnaire = new LegacyParser_IQuestionnaire_Implementation(this, variableData);
            return legacyQuestionnaire;
        }

        public MISAREN.ExpressionParser.IQuestionnaire As_MISARENParser_IQuestionnaire() {
            misarenQuestionnaire = new MISARENParser_IQuestionnaire_Implementation(this, variableData);
            return misarenQuestionnaire;
        }

        private sealed class LegacyParser_IQuestionnaire_Implementation : uLegacyParser.IQuestionnaire {
            private ParserQuestionnaire outerParserQuestionnaire;
            private IVariableDataProvider variableData;

            internal LegacyParser_IQuestionnaire_Implementation(ParserQuestionnaire outerParserQuestionnaire, IVariableDataProvider variableData) {
                this.outerParserQuestionnaire = outerParserQuestionnaire;
                this.variableData = variableData;
            }

            /// <summary>
            /// When the provider returns null for the name, null is passed on to the engine.
            /// Otherwise a new wrapper is built for each lookup.
            /// </summary>
            public uLegacyParser.IQuestionnaireVariable GetVariable(string variableName) {
                IVariable variable = variableData.GetVariable(variableName);
                if (variable != null) {
                    ParserQuestionnaireVariable parserVariable = new ParserQuestionnaireVariable(variable);
                    return parserVariable.As_uLegacyParser_IQuestionnaireVariable();
                } else {
                    return null;
                }

            }

            public int GetVariableCount() {
                return outerParserQuestionnaire.GetVariableCount();
            }

            public string GetVariableName(int index) {
                return outerParserQuestionnaire.GetVariableName(index);
            }
        }

        /// <summary>
        /// Performs the same lookup and forwarding as the legacy adapter, typed for the MISAREN
        /// interfaces.
        /// </summary>
        private sealed class MISARENParser_IQuestionnaire_Implementation : MISAREN.ExpressionParser.IQuestionnaire {
            private ParserQuestionnaire outerParserQuestionnaire;
            private IVariableDataProvider variableData;

            internal MISARENParser_IQuestionnaire_Implementation(ParserQuestionnaire outerParserQuestionnaire, IVariableDataProvider variableData) {
                this.outerParserQuestionnaire = outerParserQuestionnaire;
                this.variableData = variableData;
            }

            public MISAREN.ExpressionParser.IQuestionnaireVariable GetVariable(string variableName) {
                IVariable variable = variableData.GetVariable(variableName);
                if (variable != null) {
                    ParserQuestionnaireVariable parserVariable = new ParserQuestionnaireVariable(variable);
                    return parserVariable.As_MISARENParser_IQuestionnaireVariable();
                } else {
                    return null;
                }
            }

            public int GetVariableCount() {
                return outerParserQuestionnaire.GetVariableCount();
            }

            public string GetVariableName(int index) {
                return outerParserQuestionnaire.GetVariableName(index);
            }
        }
    }
}
