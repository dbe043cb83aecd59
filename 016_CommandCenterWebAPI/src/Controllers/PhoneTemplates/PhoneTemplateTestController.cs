/*
 * Runs a phone number through a phone template's compiler and reports what the template would do
 * with it. A null number is treated as an empty string, both for execution and in the result. The
 * result names the selected rule with its condition, action, dial number, line group and checksum.
 */
using System.Net;
using System.Net.Http;
using System.Web.Http.Description;

using Evsano.Framework.Security;

using CommandCenter.API.Definition.PhoneTemplates;
using CommandCenter.WebAPI.Filters;

using DirectoryServer.PhoneTemplate;

using PhoneTemplate = DirectoryServer.PhoneTemplate.PhoneTemplate;

namespace CommandCenter.WebAPI.Controllers.PhoneTemplates
{
    [ApiExplorerSettings(IgnoreApi=true)]
    public class PhoneTemplateTestController : BaseApiController
    {
        // GET api/<controller>
        [HttpResponseContentType(typeof(PhoneTemplateTestResult))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Get(int phoneTemplateId, string phoneNumber)
        {
            var result = new PhoneTemplateCompiler(new PhoneTemplate(CurrentIdentity.DirectoryServerClient.GetItem((uint)phoneTemplateId)))
                .Execute(phoneNumber ?? "");

            // SelectedExpression supplies both the reported rule name and the action.
            var testResult = new PhoneTemplateTestResult
            {
                PhoneTemplateId = phoneTemplateId,
                PhoneNumber = phoneNumber ?? "",
                SelectedExpression = result.SelectedExpression.Name,
                SelectedCondition = result.SelectedCondition,
                SelectedAction = result.SelectedExpression.Action,
                DialNumber = result.DialNumber,
                LineGroup = result.LineGroup,
                Checksum = result.Checksum
            };

            return Request.CreateResponse(HttpStatusCode.OK, testResult);
        }
    }
}
