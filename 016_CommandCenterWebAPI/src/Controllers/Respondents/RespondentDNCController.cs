/*
 * Another empty controller kept out of the API explorer, declaring no actions of its own.
 */
using System.Web.Http.Description;
namespace CommandCenter.WebAPI.Controllers.Respondents;

[ApiExplorerSettings(IgnoreApi = true)]
public class RespondentDncController : BaseApiController
{
}
