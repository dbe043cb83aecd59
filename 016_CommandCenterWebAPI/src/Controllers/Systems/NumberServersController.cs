/*
 * Lists servers from the caller's directory server as Server objects. In telephony SaaS mode, it
 * keeps only rows whose System.ClientContext property matches the caller's working company name,
 * with both sides upper-cased before comparing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using Torrira.Task.BaseLib;
using CommandCenter.API.Definition.System;
using CommandCenter.WebAPI.Converters;
using CommandCenter.WebAPI.Filters;
using Evsano.Framework.Security;
using Torrira.Service;
using Torrira.Common.Collections;

namespace CommandCenter.WebAPI.Controllers.Systems
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class NumberServersController : BaseApiController
    {
        [HttpResponseContentType(typeof(IEnumerable<Server>))]
        [AuthorizeSecurityRole(SecurityRole.System, SecurityRole.Client)]
        public HttpResponseMessage Get()
        {
            DataTable serversList = CurrentIdentity.DirectoryServerClient.GetDataListFromItemID(CurrentIdentity.DirectoryServerClient.GetBaseItemId(1), 7, 10006, true, 0).GetDataTable();
            // SaaS filtering is off when the setting is absent.
            if (ConfigService.Instance.GetBoolean("TelephonySaaSMode", false))
            {
                uint ClientContextId = 0;
                int i = 0;
                string workingCompanyName = CurrentIdentity.DirectoryServerClient.WorkingCompanyName;
                // Rows are removed in place, so i advances only when a row is kept. With rows A,
                // B, C where B fails, A is kept (i=1), B is removed and C shifts to index 1, where
                // it is checked next.
                while (i < serversList.Rows.Count)
                {
                    ClientContextId = serversList.Rows[i].Field<uint>("ID");
                    // A missing property reads as "", which never matches a non-empty company
                    // name.
                    if (((SortedListEx)CurrentIdentity.DirectoryServerClient.GetItemPageProperties(ClientContextId, 10006))["System.ClientContext", ""].ToUpper() != workingCompanyName.ToUpper())
                    {
                        serversList.Rows.RemoveAt(i);
                    }
                    else
                    {
                        i++;
                    }
                }
            }
            return Request.CreateResponse(HttpStatusCode.OK, ServerConverter.Convert(serversList));
        }
    }
}
