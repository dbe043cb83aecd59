#region NameSpaceImports

using Evsano.Framework.Security;
using CommandCenter.WebAPI.Filters;
using Newtonsoft.Json;
using System.Net;
using System.Net.Http;
using System.Resources;
using System.Web.Http;
using System.Web.Http.Description;
using Torrira.Common;
#endregion

namespace CommandCenter.WebAPI.Controllers.Diagnostics
{
    /// <summary>   A supervisor login parameter. </summary>

    public class SupervisorLoginParameter
    {
        public string m_szSupervisorId;
        public int m_iTimeout;
        public string m_szContext;
        public string m_szWorkstationId;
        public string m_szSessionGuid;
        public string m_szProntoId;
        public bool m_bLogin;

        /// <summary>   Initializes a new instance of the CommandCenter.WebAPI.Controllers.Diagnostics.SupervisorLoginParameter class. </summary>

        public SupervisorLoginParameter()
        {
        }
    }

    /// <summary>   Parameter for the moniter data. </summary>

    public class MoniterDataParameter
    {
        public string m_szAgentd;
        public string m_szProntoId;
        public string m_szProjectId;

        /// <summary>   Initializes a new instance of the CommandCenter.WebAPI.Controllers.Diagnostics.MoniterDataParameter class. </summary>

        public MoniterDataParameter()
        {
        }
    }

    /// <summary>   A supervisor monitoring login controller. </summary>

    [ApiExplorerSettings(IgnoreApi = true)]
    public class SupervisorMonitoringLoginController : BaseApiController
    {
        /// <summary>   Supervisor monitoring login; always answers with a bad request. </summary>

        [AuthorizeFeature("CAN_USE_MONITORING")]
        public HttpResponseMessage Get(string sessionId,string supervisorId )
        {
            return Request.CreateResponse(HttpStatusCode.BadRequest, "");
        }
    }
}
