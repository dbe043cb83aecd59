using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using Evsano.Framework.Security;
using CommandCenter.API.Converters;
using CommandCenter.API.Enums;
using CommandCenter.WebAPI.Attributes;
using CommandCenter.WebAPI.Filters;
using DirectoryServer;
using Torrira.Common.DataAccessLayer;
using Torrira.Data;
using Torrira.Data.Questionnaire;

namespace CommandCenter.WebAPI.Controllers.Questionnaires
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class QuestionnaireChangesCommitController : BaseApiController
    {

    }
}
