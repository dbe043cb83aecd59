/*
 * Reads, overwrites and removes a single rule of a phone template, addressed by its position id in
 * the template's rule list. Get copies the rule's fields into the API model along with the
 * template's nine variables. Put overwrites the rule's fields and saves, and Delete removes the
 * rule at that position and saves.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http.Description;

using Evsano.Framework.Security;

using CommandCenter.API.Definition.PhoneTemplates;
using CommandCenter.WebAPI.Filters;

using PhoneTemplate = DirectoryServer.PhoneTemplate.PhoneTemplate;

namespace CommandCenter.WebAPI.Controllers.PhoneTemplates
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class PhoneTemplateRuleController : BaseApiController
    {
        // GET api/<controller>
        [HttpResponseContentType(typeof(PhoneTemplateRule))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Get(int phoneTemplateId, int id)
        {
            var template = new PhoneTemplate(CurrentIdentity.DirectoryServerClient.GetItem((uint)phoneTemplateId));

            var rule = new PhoneTemplateRule();
            // Every field is read from Rules[id], so id must fall inside the rule list.
            // PhoneTemplateName, Name and OldName all receive the rule's current name.
            rule = new PhoneTemplateRule
                       {
                           Id = id,
                           PhoneTemplateId = phoneTemplateId,
                           PhoneTemplateName = template.Rules[id].Name,
                           Action = template.Rules[id].Action,
                           Conditions = template.Rules[id].Conditions,
                           Length = template.Rules[id].Length,
                           Name = template.Rules[id].Name,
                           OldName = template.Rules[id].Name,
                           Variables = new List<PhoneTemplateVariable>()
                       };

            if (rule != null)
            {
                // These variables belong to the template, not the rule, so the same nine are
                // attached to whichever rule is read.
                for (var i = 1; i < 10; i++)
                {
                    var v = template.Variables.GetVariable(i);
                    rule.Variables.Add(new PhoneTemplateVariable
                    {
                                           Id = i,
                                           Digits = v.Digits
                                       });
                }
            }

            return Request.CreateResponse(HttpStatusCode.OK, rule);
        }

        // PUT api/<controller>/5
        [HttpResponseContentType(typeof(PhoneTemplateRule))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        [AuthorizeObject("phoneTemplateId", "MODIFY")]
        public HttpResponseMessage Put(int phoneTemplateId, int id, PhoneTemplateRule phoneTemplateRule)
        {
            var template = new PhoneTemplate(CurrentIdentity.DirectoryServerClient.GetItem((uint)phoneTemplateId));
            var idx = id;
            // Only name, action, length and conditions come from the body. Conditions must not be
            // null because ToList is called on it, and AdditionalLineGroup is cleared.
            template.Rules[idx].Name = phoneTemplateRule.Name;
            template.Rules[idx].Action = phoneTemplateRule.Action;
            template.Rules[idx].Length = phoneTemplateRule.Length;
            template.Rules[idx].Conditions = phoneTemplateRule.Conditions.ToList();
            template.Rules[idx].AdditionalLineGroup = new List<int>();
            template.Save();
            return Request.CreateResponse(HttpStatusCode.OK, phoneTemplateRule);
        }

        // DEL api/<controller>/5
        [HttpResponseContentType(typeof(PhoneTemplateRule))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        [AuthorizeObject("phoneTemplateId", "MODIFY")]
        public HttpResponseMessage Delete(int phoneTemplateId, int id)
        {
            var template = new PhoneTemplate(CurrentIdentity.DirectoryServerClient.GetItem((uint)phoneTemplateId));
            // Removing a position shifts every later rule down one index, so an id a client got
            // from an earlier listing points one rule further on after this.
            template.Rules.RemoveAt(id);
            template.Save();
            return Request.CreateResponse(HttpStatusCode.OK);
        }
    }
}
