/*
 * Declares a controller, hidden from API description, that defines no actions of its own.
 */
using CommandCenter.API.Definition.Users;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;

namespace CommandCenter.WebAPI.Controllers.Users
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class ObjectPermissionsController : BaseApiController
    {
    }
}
