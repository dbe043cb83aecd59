/*
 * Declares a controller with no actions, hidden from API documentation.
 */
using System.Net.Http;
using System.Web.Http.Description;
using CommandCenter.WebAPI.Filters;

namespace CommandCenter.WebAPI.Controllers.Diagnostics
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class RecordedSessionController : BaseApiController
    {
    }
}
