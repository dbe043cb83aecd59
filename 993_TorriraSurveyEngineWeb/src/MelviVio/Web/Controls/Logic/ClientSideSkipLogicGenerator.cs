/*
 * Produces one script block that registers a page's client-side skip logic once the DOM is ready.
 * Each definition with at least one condition becomes a CreateClientLogic call. That call names
 * the affected controls and the variables the condition reads, gives the condition as a JavaScript
 * function, and passes the hide flag. The generated text is cached per project under the
 * definition's unique id, so later requests reuse it instead of rebuilding it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Torrira.SurveyEngine.BLL.Context;
using Torrira.SurveyEngine.BLL.Caching;
using Torrira.SurveyEngine.BLL.QuestionnaireManagement;
using Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic;

namespace MelviVio.Web.Controls.Logic {
    public class ClientSideSkipLogicGenerator {
        private IEnumerable<ClientSkipLogicDefinition> clientSkipLogicDefinitions;
        private PageDefinition currentPage;

        public ClientSideSkipLogicGenerator(PageDefinition currentPage, IEnumerable<ClientSkipLogicDefinition> clientSkipLogicDefinitions) {
            this.clientSkipLogicDefinitions = clientSkipLogicDefinitions;
            this.currentPage = currentPage;
        }

        public string GenerateSkipLogicScript() {
            // Doubled braces are literal braces for string.Format; all definition scripts end up
            // inside a single jQuery ready handler.
            return string.Format("<script type=\"text/javascript\"> $(document).ready(function () {{ {0} }});</script>", GetDefinitionScripts());
        }

        private string GetDefinitionScripts() {
            StringBuilder builder = new StringBuilder();
            var variables = currentPage.Variables.ToArray();
            foreach (ClientSkipLogicDefinition definition in clientSkipLogicDefinitions) {
                if (definition.SkipLogic.SkipLogicConditions.FirstOrDefault() != null) {
                    var cacheKey = GetCacheClientSkipLogicKey(definition);
                    var generated = RespondentContext.Current.Project.Cache.Get<string>(ProjectDataCache.Group.ClientSkipLogic, cacheKey);

                    // A missing entry and an empty one both count as a miss, so the call is
                    // rebuilt and stored again.
                    if (string.IsNullOrEmpty(generated)) {
                        ClientSideSkipLogic clientSkipLogic = new ClientSideSkipLogic(definition.SkipLogic);
                        // For example, controls A and B reading Q1 give
                        // CreateClientLogic(['A','B'], ['Q1'], function (e) { return ...; },
                        // true); HideControls prints as "True" or "False", so it is lowered to
                        // match JavaScript.
                        generated = string.Format("CreateClientLogic([{0}], [{1}], function (e) {{ return {2}; }}, {3});",
                            string.Join(",", definition.AffectedControlNames.Select(o => string.Format("'{0}'", o))),
                            string.Join(",", clientSkipLogic.EvaluatedVariableNames.Select(o => string.Format("'{0}'", o))),
                            clientSkipLogic.ToJavascript(),
                            definition.HideControls.ToString().ToLowerInvariant());

                        RespondentContext.Current.Project.Cache.Add<string>(ProjectDataCache.Group.ClientSkipLogic, cacheKey, generated);
                    }

                    builder.Append(generated);
                }
            }
            return builder.ToString();
        }

        private string GetCacheClientSkipLogicKey(ClientSkipLogicDefinition definition) {
            return string.Format("ClienSkipLogic_{0}", definition.UniqueId);
        }
    }
}
