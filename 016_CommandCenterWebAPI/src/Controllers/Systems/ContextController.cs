/*
 * Reads and updates one context's settings. The route id is a directory-server id. Each action
 * maps it to the USM id before calling USMContext, but reads the SAML and lockout properties from
 * the directory server under the original id. Put writes the password and lockout rules, echoes
 * the body on success and returns USM's message as a 400 on failure. Get merges the USM row with
 * the two directory-server property pages.
 */
using System;
using System.Data;
using System.Net;
using System.Net.Http;
using CommandCenter.API.Definition.System;
using CommandCenter.WebAPI.Filters;
using System.Web.Http;
using System.Web.Http.Description;
using DirectoryServer;
using Torrira.USM.Business;
using Evsano.Framework.Security;
using Torrira.Common.Enums;
using Torrira.Agent.UIHelper.Extensions;

namespace CommandCenter.WebAPI.Controllers.Systems
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class ContextController : BaseApiController
    {
        [HttpResponseContentType(typeof(CommandCenter.API.Definition.System.Context))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Put(int contextId, CommandCenter.API.Definition.System.Context context)
        {
            HttpResponseMessage response = null;
            // This is true when any password or login-attempt rule is set. MaxLoginAttempts = 3
            // alone makes it true, while a null MaxLoginAttempts compares as false.
            // LockedOutPeriod is not part of this test.
            bool BWithSettings = context.MinPasswordLength > 0 || context.PwdDigitsAndLetters || context.UpperAndLowerCase ||
                                 context.PwdLifeLength > 0 || context.ChangePwdAfterCreation || context.MaxLoginAttempts > 0;
            string msg = string.Empty;
            int usmContextId = APIHelper.GetUSMIdFromDirectoryServerId(contextId, (uint)ItemPage.ContextAppSettings);
            // The context name is passed twice, both as the lookup name and as the new name. A
            // negative mapped id makes Convert.ToUInt64 throw OverflowException.
            if (USMContext.ModifyContext(context.Name, Convert.ToUInt64(usmContextId), context.Name, BWithSettings, context.MinPasswordLength, context.PwdLifeLength,
                context.PwdDigitsAndLetters, context.UpperAndLowerCase, context.ChangePwdAfterCreation, context.Domain, context.SAMLEnabled, context.MaxLoginAttempts, context.LockedOutPeriod, CurrentIdentity.DirectoryServerClient,
                out msg ))
            {
                // The response echoes the request object as sent; nothing is re-read after the
                // update.
                response = Request.CreateResponse(HttpStatusCode.OK, context);
            }
            else
            {
                response = Request.CreateErrorResponse(HttpStatusCode.BadRequest, msg);
            }
            return response;
        }

        [HttpResponseContentType(typeof(CommandCenter.API.Definition.System.Context))]
        [AuthorizeSecurityRole(SecurityRole.Client, SecurityRole.System)]
        public HttpResponseMessage Get(int contextId)
        {
            // When no row comes back, ctx stays null and the action still answers 200 with a null
            // body.
            DataRow context = USMContext.GetContext((ulong)APIHelper.GetUSMIdFromDirectoryServerId(contextId, (uint)ItemPage.ContextAppSettings)).GetFirstRow();
            CommandCenter.API.Definition.System.Context ctx = null;
            if (context != null)
            {
                // The SAML flag comes from the ContextSecurity page; the lockout values come from
                // ContextAppSettings.
                var properties = CurrentIdentity.DirectoryServerClient.GetItemPageProperties((uint)contextId, (uint)ItemPage.ContextSecurity);
                var contextProperties = CurrentIdentity.DirectoryServerClient.GetItemPageProperties((uint)contextId, (uint)ItemPage.ContextAppSettings);
                // SAMLEnabled is true only for the exact text "1", and a missing property reads as
                // "0". The lockout fields are null when their property is missing or empty;
                // otherwise they are read as integers.
                ctx = new CommandCenter.API.Definition.System.Context
                {
                    Name = Convert.ToString(context.SafeRead<string>("ContextName")),
                    Id = contextId,
                    MinPasswordLength = Convert.ToInt32(context.SafeRead<int>("MinPasswordLength")),
                    PwdDigitsAndLetters = Convert.ToBoolean(context.SafeRead<bool>("PwdDigitsAndLetters")),
                    UpperAndLowerCase = Convert.ToBoolean(context.SafeRead<bool>("UpperAndLowerCase")),
                    ChangePwdAfterCreation = Convert.ToBoolean(context.SafeRead<bool>("ChangePwdAfterCreation")),
                    PwdLifeLength = Convert.ToInt32(context.SafeRead<int>("PasswordAge")),
                    Domain = Convert.ToString(context.SafeRead<string>("Domain")),
                    SAMLEnabled = (properties.GetValue("SAMLEnabled", "0")).ToString() == "1",
                    MaxLoginAttempts = contextProperties.GetStringValue("MaxLoginAttempts", "") == "" ? null : new int?(contextProperties.GetIntValue("MaxLoginAttempts", 0)),
                    LockedOutPeriod = contextProperties.GetStringValue("LockedOutPeriod", "") == "" ? null : new int?(contextProperties.GetIntValue("LockedOutPeriod", 0)),

                };
            }
            return Request.CreateResponse(HttpStatusCode.OK, ctx);
        }
    }
}
