/*
 * Writes one stored questionnaire version as JSON to a writer the caller supplies. Compile opens a
 * questionnaire context, exports it to a Questionnaire object using the held options, then
 * serializes that object.
 */
using Newtonsoft.Json.Serialization;
using System.IO;
using Torrira.SAT.BLL;
using Torrira.SAT.BLL.DataServices;
using Newtonsoft.Json;
using Evsano.API.SurveyEngine;
using Evsano.API.WebAPI.Definition.Questionnaire;
using Evsano.API.SAT;

namespace Torrira.SurveyEngine.BLL.QuestionnaireManagement {
    public class SurveyCompiler:Evsano.API.SurveyEngine.ISurveyCompiler {
        /// <summary>
        /// Used for every export; the parameterless constructor supplies a default instance.
        /// </summary>
        private readonly QuestionnaireJsonOptions options;

        public SurveyCompiler():this(new QuestionnaireJsonOptions()) {
        }

        public SurveyCompiler(QuestionnaireJsonOptions options) {
            this.options = options;
        }

        public void Compile(TextWriter writer, int clientId, int questionnaireId, int version, int userId) {
            // Export and serialization both run before the context is disposed, and the writer is
            // left open for the caller.
            using(IQuestionnaireContext context = ContextProvider.GetQuestionnaireContext(clientId, questionnaireId, version, userId, false)) {
                Questionnaire questionnaire = new QuestionnaireJsonService(context, options).Export();
                // Names set by attributes are camel-cased too, and dictionary keys keep their
                // case. Nulls and default values such as 0 or false are left out.
                JsonSerializer jsonSerializer = JsonSerializer.CreateDefault(
                    new JsonSerializerSettings {
                        ContractResolver = new DefaultContractResolver {
                            NamingStrategy = new CamelCaseNamingStrategy {
                                ProcessDictionaryKeys = false,
                                OverrideSpecifiedNames = true
                            }
                        },
                        NullValueHandling = NullValueHandling.Ignore,
                        DefaultValueHandling = DefaultValueHandling.Ignore
                    });
                jsonSerializer.Serialize(writer, questionnaire);
            }
        }
    }
}
