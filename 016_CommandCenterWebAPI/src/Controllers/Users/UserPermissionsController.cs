/*
 * Declares a controller that has no actions.
 */
using Evsano.Framework.Security;
using CommandCenter.WebAPI.Filters;
using Microsoft.CSharp;
using System.Net.Http;
using System.Security.Cryptography;
using System.Web.Http;
using System.Web.Http.Description;
using Torrira.Service;

namespace CommandCenter.WebAPI.Controllers.Users
{
    /// <summary>
    /// IgnoreApi keeps the controller out of Web API help and description output.
    /// </summary>
    [ApiExplorerSettings(IgnoreApi = true)]
    public class UserPermissionsController : BaseApiController
    {
    }
}
