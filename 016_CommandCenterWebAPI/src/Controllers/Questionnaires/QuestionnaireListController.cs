/*
 * Declares a controller that derives from BaseApiController and is hidden from the API explorer,
 * with no members in the class itself.
 */
using Evsano.Framework.Security;
using CommandCenter.API.Definition;
using CommandCenter.WebAPI.Filters;
using DirectoryServer.ProjectManagement;
using System.Net.Http;
using System.Web.Http;
using Torrira.Data;

namespace CommandCenter.WebAPI.Controllers.Questionnaires
{
    [System.Web.Http.Description.ApiExplorerSettings(IgnoreApi = true)]
    public class QuestionnaireListController : BaseApiController
    {
    }
}
