/*
 * Moves one rule of a phone template one step up in the rule order, saves the template and answers
 * 200 with no body. The id is the rule's position in the template's rule list, the same index the
 * rule listing hands out. The Save call is what persists the new order.
 */
using System.Net;
using System.Net.Http;
using System.Web.Http.Description;

using Evsano.Framework.Security;

using CommandCenter.API.Definition.PhoneTemplates;
using CommandCenter.API.Enums;
using CommandCenter.WebAPI.Filters;

using PhoneTemplate = DirectoryServer.PhoneTemplate.PhoneTemplate;

namespace CommandCenter.WebAPI.Controllers.PhoneTemplates
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class MoveUpRuleController : BaseApiController
    {
        // POST api/<controller>
        [HttpResponseContentType(typeof(PhoneTemplateRule))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        [AuthorizeObject("phoneTemplateId", "MODIFY")]
        public HttpResponseMessage Post(int phoneTemplateId, int id)
        {
            var template = new PhoneTemplate(CurrentIdentity.DirectoryServerClient.GetItem((uint)phoneTemplateId));
            if (template == null)
            {
                return Request.CreateResponse(HttpStatusCode.NotFound);
            }

            template.Rules.Move(id, MoveDirection.Up);
            template.Save();
            return Request.CreateResponse(HttpStatusCode.OK);
        }
    }
}
