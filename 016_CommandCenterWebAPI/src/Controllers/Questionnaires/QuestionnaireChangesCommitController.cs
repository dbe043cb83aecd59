/*
 * Declares the change-commit controller, hidden from API descriptions by ApiExplorerSettings, with
 * no actions of its own beyond what BaseApiController provides.
 */
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using Evsano.Framework.Security;
using CommandCenter.API.Enums;
using CommandCenter.WebAPI.Filters;
using DirectoryServer;
using Torrira.Common.DataAccessLayer;
using Torrira.Data;

namespace CommandCenter.WebAPI.Controllers.Questionnaires
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class QuestionnaireChangesCommitController : BaseApiController
    {

    }
}
