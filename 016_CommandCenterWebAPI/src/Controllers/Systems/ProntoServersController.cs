/*
 * Lists Pronto servers of one dialer type for system or client callers. In telephony SaaS mode it
 * keeps only the servers whose client context matches the caller's working company.
 */
using CommandCenter.API.Definition.System;
using System.Collections.Generic;
using System.Data;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using CommandCenter.WebAPI.Converters;
using CommandCenter.WebAPI.Filters;
using Evsano.Framework.Security;
using System.Web.Http.Description;

namespace CommandCenter.WebAPI.Controllers.Systems
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class ProntoServersController : BaseApiController
    {
        [HttpResponseContentType(typeof(IEnumerable<Server>))]
        [AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.System, Evsano.Framework.Security.SecurityRole.Client)]
        public HttpResponseMessage Get(int type)
        {
            // Type 2 passes an empty filter, type 0 selects automatic dialers, and any other value
            // selects manual dialers.
            var list = CurrentIdentity.DirectoryServerClient.GetGroupListItemDescByAdvanced(CurrentIdentity.DirectoryServerClient.GetBaseItemId(1u), new uint[] { 7u }, 10003u, new uint[] { }, type == 2 ? "" : (type == 0 ? "System.DialerType=automatic" : "System.DialerType=manual")).GetDataTable();

            // TelephonySaaSMode counts as false when the setting is absent.
            if (((Torrira.Service.IConfiguration)Torrira.Service.ConfigService.Instance).GetBoolean("TelephonySaaSMode", false))
            {
                var currentClientName = CurrentIdentity.DirectoryServerClient.WorkingCompanyName;

                // i moves on only when a row is kept, because RemoveAt shifts the next row into
                // index i. For example, removing row 0 of three leaves the old row 1 at index 0,
                // which is checked next.
                for (var i = 0; i < list.Rows.Count;)
                {
                    var id = list.Rows[i].Field<uint>("ID");

                    // Both sides are upper-cased, so the match ignores case. A server without
                    // System.ClientContext reads as empty and is removed unless the company name
                    // is empty too.
                    if (((Torrira.Common.Collections.SortedListEx)CurrentIdentity.DirectoryServerClient.GetItemPageProperties(id, 10003u))["System.ClientContext", ""].ToUpper() != currentClientName.ToUpper())
                    {
                        list.Rows.RemoveAt(i);
                    }
                    else
                        i++;
                }
            }

            return Request.CreateResponse(HttpStatusCode.OK, ServerConverter.Convert(list));
        }
    }
}
