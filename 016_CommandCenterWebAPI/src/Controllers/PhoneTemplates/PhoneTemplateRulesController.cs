/*
 * Lists the rules of a phone template and adds new ones. Rule ids are positions in the template's
 * rule list, assigned as the list is projected. The listing is handed to GetDataTableResult with
 * the offset, limit, sort and search values passed through.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;

using Evsano.Framework.Security;

using CommandCenter.API.Definition.PhoneTemplates;
using CommandCenter.WebAPI.Filters;

using DirectoryServer.PhoneTemplate;

using PhoneTemplate = DirectoryServer.PhoneTemplate.PhoneTemplate;
using PhoneTemplateRule = CommandCenter.API.Definition.PhoneTemplates.PhoneTemplateRule;

namespace CommandCenter.WebAPI.Controllers.PhoneTemplates
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class PhoneTemplateRulesController : BaseApiController
    {
        // GET api/<controller>
        [HttpResponseContentType(typeof(IEnumerable<PhoneTemplateRule>))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Get(int phoneTemplateId = 0, int? offset = null, int? limit = null, string sort = null, string search = null)
        {
            var rules = Enumerable.Empty<PhoneTemplateRule>();
            // An id of 0, the default, or the id of the phone templates folder gives an empty
            // listing with no template lookup.
            if (phoneTemplateId > 0 && phoneTemplateId != (int)CurrentIdentity.DirectoryServerClient.GetPhoneTeplatesFolderId())
            {
                var template = new PhoneTemplate(CurrentIdentity.DirectoryServerClient.GetItem((uint)phoneTemplateId));
                // LastRule marks the rule at index Count - 2, just before the final entry. With
                // five rules, index 3 is flagged.
                rules = template.Rules.Select((x, id) => new PhoneTemplateRule
                {
                    Id = id,
                    PhoneTemplateId = phoneTemplateId,
                    Name = x.Name,
                    Action = x.Action,
                    Length = x.Length,
                    LastRule = id == template.Rules.Count - 2
                });
            }

            return Request.CreateResponse(rules.GetDataTableResult(CurrentIdentity.Language, offset, limit, sort, search, null, true));
        }

        // POST api/<controller>
        [HttpResponseContentType(typeof(PhoneTemplateRule))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        [AuthorizeObject("phoneTemplateId", "MODIFY")]
        public HttpResponseMessage Post(int phoneTemplateId, [FromBody]PhoneTemplateRule phoneTemplateRule)
        {
            var template = new PhoneTemplate(CurrentIdentity.DirectoryServerClient.GetItem((uint)phoneTemplateId));


            try
            {
                
                // If AddNewRule throws PhoneTemplateRuleAlreadyExist, the catch below answers 409
                // Conflict and nothing is saved.
                var rule = template.AddNewRule(phoneTemplateRule.Name);
               
                rule.Name = phoneTemplateRule.Name;
                rule.Action = phoneTemplateRule.Action;
                rule.Length = phoneTemplateRule.Length;
                // Conditions must not be null here, because ToList is called on it.
                rule.Conditions = phoneTemplateRule.Conditions.ToList();
                rule.AdditionalLineGroup = new List<int>();
                template.Save();
                // The returned Id is the rule count after the add, plus one.
                phoneTemplateRule.Id = template.Rules.Count()+1;
                return Request.CreateResponse(HttpStatusCode.Created, phoneTemplateRule);
            }catch(PhoneTemplateRuleAlreadyExist ex)
            {
                return Request.CreateErrorResponse(HttpStatusCode.Conflict, ex);
            }
        }
    }
}
