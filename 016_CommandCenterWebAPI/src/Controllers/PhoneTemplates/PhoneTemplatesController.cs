/*
 * Lists and creates phone templates held in the directory server. Get reads the items of phone
 * template type in the phone templates folder, maps each row's ID and Name into API models, and
 * returns them ordered by name. Post creates a template by name and wraps the new directory item.
 * It copies the variable digits from the request and saves, then answers 201 Created with the new
 * ID.
 */
using CommandCenter.API.Definition.PhoneTemplates;
using CommandCenter.WebAPI.Filters;
using DirectoryServer.PhoneTemplate;
using PhoneTemplate = CommandCenter.API.Definition.PhoneTemplates.PhoneTemplate;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;

namespace CommandCenter.WebAPI.Controllers.PhoneTemplates
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class PhoneTemplatesController : BaseApiController
    {
        [HttpResponseContentType(typeof(IEnumerable<PhoneTemplate>))]
        [AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.Client)]
        public HttpResponseMessage Get()
        {
            uint i = CurrentIdentity.DirectoryServerClient.GetPhoneTeplatesFolderId();
            // Only items of the phone template type are requested from the folder found above.
            Torrira.Common.Collections.IVoxDataList phoneTemplatesData = CurrentIdentity.DirectoryServerClient.GetGroupListItemDescByAdvanced(i, new uint[] { DirectoryServer.DirSrvCDLL.VXD_ITEM_PHONE_TEMPLATE }, 0, new uint[] { });
            IList<PhoneTemplate> response = new List<PhoneTemplate>();
            for (int i2 = 0; i2 < phoneTemplatesData.RowCount(); i2++)
            {
                var phoneTemplateId = phoneTemplatesData.GetRowUIntValue(i2, "ID");
                response.Add(new PhoneTemplate()
                {
                    Id = (int)phoneTemplateId,
                    Name = phoneTemplatesData.GetRowStringValue(i2, "Name")
                });
            }
            // The ordering by Name applies only to the returned sequence. The list itself stays in
            // directory row order.
            return Request.CreateResponse(HttpStatusCode.OK, response.OrderBy(f => f.Name));
        }
        [HttpResponseContentType(typeof(PhoneTemplate))]
        [AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.Client)]
        public HttpResponseMessage Post([FromBody]PhoneTemplate phoneTemplate)
        {
            int phoneTemplateId = (int)CurrentIdentity.DirectoryServerClient.CreatePhoneTemplate(phoneTemplate.Name);


            DirectoryServer.PhoneTemplate.PhoneTemplate senFactory = new DirectoryServer.PhoneTemplate.PhoneTemplate(CurrentIdentity.DirectoryServerClient.GetItem((uint)phoneTemplateId));

            // Directory variables are taken from index 1, and each one gets the digits of request
            // entry i - 1. The loop stops when i reaches 10 or the request's variable count. With
            // 3 request variables, i runs through 1 and 2, so entries 0 and 1 are copied.
            for (int i = 1; i < 10 && i < phoneTemplate.Variables.Count; i++)
            {
                PhoneTemplateVar var = senFactory.Variables.GetVariable(i);
                var.Digits = phoneTemplate.Variables[i - 1].Digits;
                // Every variable touched by the loop gets a new, empty line group priority list.
                var.LineGroupPriority = new List<int>();
            }
            // Save writes the variable changes back after the loop. The ID placed in the response
            // is the one returned by CreatePhoneTemplate.
            senFactory.Save();
            phoneTemplate.Id = phoneTemplateId;
            return Request.CreateResponse(HttpStatusCode.Created, phoneTemplate);
        }
    }
}
