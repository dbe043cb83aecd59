/*
 * Imports rules parsed from uploaded text into an existing phone template and saves it. Each
 * imported name is tied to the import name: unnamed rules get the import name plus a counter, and
 * named ones get it appended. A rule named Default is kept out of the insert and only replaces the
 * template's default when OverwriteDefault is set. The other rules go in just ahead of the
 * template's final rule entry, and the body is echoed back with Id set to the new rule count.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Web.Http.Description;

using Evsano.Framework.Security;

using CommandCenter.API.Definition.PhoneTemplates;
using CommandCenter.WebAPI.Filters;

using PhoneTemplate = DirectoryServer.PhoneTemplate.PhoneTemplate;
using PhoneTemplateRule = DirectoryServer.PhoneTemplate.PhoneTemplateRule;

namespace CommandCenter.WebAPI.Controllers.PhoneTemplates
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class ImportRulesController : BaseApiController
    {
        // POST api/<controller>
        [HttpResponseContentType(typeof(PhoneTemplateImportRule))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        [AuthorizeObject("phoneTemplateId", "MODIFY")]
        public HttpResponseMessage Post(int phoneTemplateId, PhoneTemplateImportRule phoneTemplateImportRule)
        {
            var template = new PhoneTemplate(CurrentIdentity.DirectoryServerClient.GetItem((uint)phoneTemplateId));
            if (template != null)
            {
                // The reader is only needed for the parse and is closed as soon as ParseStream has
                // returned the list.
                var s = new System.IO.StringReader(phoneTemplateImportRule.FileContent);
                var importRules = PhoneTemplateRule.ParseStream(s);
                s.Close();

                PhoneTemplateRule defaultRule = null;

                var prefix = phoneTemplateImportRule.Name;
                int newRuleCounter = 1;

                // Example with Name "Imp": rules named "", "Route" and "" become "Imp1",
                // "Route_Imp" and "Imp2". If several rules are named Default, the last one is
                // kept.
                foreach (var rule in importRules)
                {
                    if (rule.Name == "Default") {
                        defaultRule = rule;
                    } else if (string.IsNullOrEmpty(rule.Name)) {
                        rule.Name = prefix + newRuleCounter;
                        newRuleCounter++;
                    } else {
                        rule.Name += "_" + prefix;
                    }
                }
                
                if (defaultRule != null)
                {
                    // Removing it here keeps the Default rule from also being inserted with the
                    // other rules below.
                    importRules.Remove(defaultRule);
                    if (phoneTemplateImportRule.OverwriteDefault)
                    {
                        template.Rules.Remove(template.Default);
                        template.Rules.Add(defaultRule);
                    }
                }

                var importRuleTemp = new List<PhoneTemplateRule>(importRules);
                template.Rules.InsertRange(template.Rules.Count - 1, importRuleTemp);
                template.Save();

                phoneTemplateImportRule.Id = template.Rules.Count;
            }
            return Request.CreateResponse(HttpStatusCode.OK, phoneTemplateImportRule);
        }
    }
}
