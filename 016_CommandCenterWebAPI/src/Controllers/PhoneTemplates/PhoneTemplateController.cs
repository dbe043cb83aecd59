/*
 * Reads, updates and deletes a phone template by its directory item id. Get and Put both work on
 * the template's nine variables, numbered 1 to 9. Get reports each variable's digits, and Put
 * copies the request's digits into them and saves.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;

using Evsano.Framework.Security;

using CommandCenter.API.Definition.PhoneTemplates;
using CommandCenter.WebAPI.Filters;

using PhoneTemplate = DirectoryServer.PhoneTemplate.PhoneTemplate;

namespace CommandCenter.WebAPI.Controllers.PhoneTemplates
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class PhoneTemplateController : BaseApiController
    {
        // GET api/<controller>
        [HttpResponseContentType(typeof(CommandCenter.API.Definition.PhoneTemplates.PhoneTemplate))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Get(int phoneTemplateId)
        {
            var template = new PhoneTemplate(CurrentIdentity.DirectoryServerClient.GetItem((uint)phoneTemplateId));
            // A blank name is how a missing template is recognised here; there is no other
            // existence check.
            if (string.IsNullOrWhiteSpace(template.Name))
            {
                return Request.CreateErrorResponse(HttpStatusCode.NotFound, "The phone template does not exists");
            }

            // ZalviZo carries the template's GetStream output, and for an id of 0 or below the
            // name is sent as an empty string.
            var phoneTemplate = new CommandCenter.API.Definition.PhoneTemplates.PhoneTemplate
            {
                Id = phoneTemplateId,
                ZalviZo = template.GetStream(),
                Name = phoneTemplateId > 0 ? template.Name : "",
                Variables = new List<PhoneTemplateVariable>()
            };

            // i runs from 1 through 9, so the response always lists nine variables.
            for (var i = 1; i < 10; i++)
            {
                var variable = template.Variables.GetVariable(i);
                phoneTemplate.Variables.Add(new PhoneTemplateVariable
                {
                    Id = i,
                    Digits = variable.Digits
                });
            }

            return Request.CreateResponse(HttpStatusCode.OK, phoneTemplate);
        }

        // PUT api/<controller>/5
        [AuthorizeSecurityRole(SecurityRole.Client)]
        [AuthorizeObject("phoneTemplateId", "MODIFY")]
        public HttpResponseMessage Put(int phoneTemplateId, [FromBody]CommandCenter.API.Definition.PhoneTemplates.PhoneTemplate phoneTemplate)
        {
            // Ids of 0 or below are rejected before any directory lookup is made.
            if (phoneTemplateId <= 0)
            {
                return Request.CreateResponse(HttpStatusCode.NotFound);
            }

            var template = new PhoneTemplate(CurrentIdentity.DirectoryServerClient.GetItem((uint)phoneTemplateId));

            // Variable i takes its digits from list entry i - 1, so the body must hold at least
            // nine variables, in order. Each variable's LineGroupPriority is reset to an empty
            // list.
            for (var i = 1; i < 10; i++)
            {
                var templateVariable = template.Variables.GetVariable(i);
                templateVariable.Digits = phoneTemplate.Variables[i - 1].Digits;
                templateVariable.LineGroupPriority = new List<int>();
            }
            template.Save();

            return Request.CreateResponse(HttpStatusCode.OK);
        }

        // DEL api/<controller>/5
        [AuthorizeSecurityRole(SecurityRole.Client)]
        [AuthorizeObject("phoneTemplateId", "DELETE")]
        public HttpResponseMessage Delete(int phoneTemplateId)
        {
            // This passes false as the second DeleteItem argument, where the web space folder
            // delete passes true.
            CurrentIdentity.DirectoryServerClient.DeleteItem((uint)phoneTemplateId, false);
            return Request.CreateResponse(HttpStatusCode.OK);
        }
    }
}
