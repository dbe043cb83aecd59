/*
 * Lists contexts and creates new ones. Get pairs USM context rows with the system directory
 * server's items by name, reads two property pages per item and builds Context objects ordered by
 * USM id but carrying the directory-server id. The system context is dropped unless requested, and
 * paging, sorting, search and filter come last. Post creates the context in USM and returns it
 * with the directory-server id filled in.
 */
using CommandCenter.API.Definition.System;
using CommandCenter.API.Definition;
using CommandCenter.WebAPI.Filters;
using DirectoryServer;
using Torrira.Common.Resources;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using System.Web.Http.ModelBinding;
using Torrira.Common.Collections;
using Torrira.Service;
using Torrira.Task.BaseLib;
using Torrira.USM.Business;
using Evsano.Framework.Security;
using Torrira.Common.Enums;

namespace CommandCenter.WebAPI.Controllers.Systems
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class ContextsController : BaseApiController
    {
        [HttpResponseContentType(typeof(IEnumerable<Context>))]
        [AuthorizeSecurityRole(SecurityRole.Client, SecurityRole.System)]
        public HttpResponseMessage Get(bool system = false, int type = 0, int? offset = null, int? limit = null, string sort = null, string search = null, string filter = null)
        {
            // Items are read from the system directory server here, not from the caller's own
            // client.
            DirectoryServerClient client = Torrira.Service.DirectoryServerService.Instance.GetSystemDirectoryServer(uint.MaxValue);
            IVoxDataList dtsContexts = client.GetItems(1);
            // This is an inner join on name. A USM row with no directory item of the same name is
            // left out, and duplicate names yield one result per matching pair. Each Select wraps
            // the previous anonymous object, which is why the fields are reached through chains
            // like a.a.a.a.a.row. The query is deferred, so the two property-page requests per
            // context run only when GetDataTableResult enumerates it.
            IEnumerable<Context> contexts = USMContext.GetContexts().Tables[0].Rows.Cast<DataRow>().Join(dtsContexts.Datatable.Rows.Cast<DataRow>(), row => row.Field<string>("ContextName"), dsrow => dsrow.Field<string>("Name"), (row, dsrow) => new { row, dsrow })
                              .Select(a => new { a, id = a.dsrow.SafeRead<uint>("ID") })
                              .Select(a => new { a, contextId = a.a.row.SafeRead<long>("ContextId") })
                              .Select(a => new { a, properties = client.GetItemPageProperties((uint)a.a.id, (uint)ItemPage.ContextSecurity) })
                              .Select(a => new { a, contextProperties = client.GetItemPageProperties((uint)a.a.a.id, (uint)ItemPage.ContextAppSettings), })
                              .OrderBy(a => a.a.a.contextId)
                              .Select(a => new Context
                              {
                                  Id = (int)a.a.a.a.id,
                                  Name = a.a.a.a.a.row.SafeRead<string>("ContextName"),
                                  MinPasswordLength = Convert.ToInt32(a.a.a.a.a.row.SafeRead<int>("MinPasswordLength")),
                                  PwdDigitsAndLetters = Convert.ToBoolean(a.a.a.a.a.row.SafeRead<bool>("PwdDigitsAndLetters")),
                                  UpperAndLowerCase = Convert.ToBoolean(a.a.a.a.a.row.SafeRead<bool>("UpperAndLowerCase")),
                                  ChangePwdAfterCreation = Convert.ToBoolean(a.a.a.a.a.row.SafeRead<bool>("ChangePwdAfterCreation")),
                                  PwdLifeLength = Convert.ToInt32(a.a.a.a.a.row.SafeRead<int>("PasswordAge")),
                                  Domain = Convert.ToString(a.a.a.a.a.row.SafeRead<string>("Domain")),
                                  SAMLEnabled = (a.a.properties.GetValue("SAMLEnabled", "0")).ToString() == "1",
                                  MaxLoginAttempts = a.contextProperties.GetStringValue("MaxLoginAttempts", "") == "" ? null : new int?(a.contextProperties.GetIntValue("MaxLoginAttempts", 0)),
                                  LockedOutPeriod = a.contextProperties.GetStringValue("LockedOutPeriod", "") == "" ? null : new int?(a.contextProperties.GetIntValue("LockedOutPeriod", 0)),

                              });
            // The system context is hidden unless the caller passes system=true.
            if (!system)
            {
                // The name match ignores case under the current culture, so "System" and "SYSTEM"
                // are dropped too.
                contexts = contexts.Where(c => !c.Name.Equals("system", StringComparison.CurrentCultureIgnoreCase));
            }
            return Request.CreateResponse(contexts.GetDataTableResult( CurrentIdentity.Language,offset, limit, sort, search, filter));

        }

        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Post(Context context)
        {
            HttpResponseMessage response = null;
            ulong uID = 0;
            string msg = string.Empty;
            // The settings flag follows the same rule as in ContextController.Put.
            bool BWithSettings = context.MinPasswordLength > 0 || context.PwdDigitsAndLetters || context.UpperAndLowerCase ||
                                 context.PwdLifeLength > 0 || context.ChangePwdAfterCreation || context.MaxLoginAttempts > 0;
            // On success, uID receives the new USM id; on failure, msg holds the reason that is
            // returned as a 400.
            if (USMContext.AddContext(true, CurrentIdentity.DirectoryServerClient, context.Name, context.Name, BWithSettings,
                                      context.MinPasswordLength, context.PwdLifeLength, context.PwdDigitsAndLetters,
                                      context.UpperAndLowerCase, context.ChangePwdAfterCreation, 1uL, context.Domain, context.SAMLEnabled,
                                      context.MaxLoginAttempts, context.LockedOutPeriod, out uID, out msg))
            {
                // The USM id is mapped back to a directory-server id so the returned Id matches
                // the ids Get reports.
                context.Id = APIHelper.GetDirectoryServerIdFromUSMId((int)uID, 21u);
                response = Request.CreateResponse(HttpStatusCode.OK, context);
            }
            else
            {
                response = Request.CreateErrorResponse(HttpStatusCode.BadRequest, msg);
            }
            return response;
        }
    }
}
