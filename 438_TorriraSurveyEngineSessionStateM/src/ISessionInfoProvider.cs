using Evsano.API;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;

namespace Torrira.SurveyEngine.SessionStateManagement
{
    /// <summary>
    /// Custom Implementation for providing persistent source session
    /// </summary>
    public interface ISessionInfoProvider
    {
        /// <summary>
        /// Property Identify the is Survey Type of session
        /// </summary>
        bool IsSurveySession { get; }
        /// <summary>
        /// Only declared here; its meaning depends on the implementation.
        /// </summary>
        bool IsPageRequest { get; }
        /// <summary>
        /// When true, the current session is expected to be discarded rather than reused.
        /// </summary>
        bool InvalidateCurrentSession { get; }
        /// <summary>
        /// Creates a new empty session for Respondents
        /// </summary>
        void CreateNewEmptyRespondentSession(HttpContext context);

        /// <summary>
        /// Extracts session Items used for creating new session in persistent source
        /// </summary>
        void ExtractItemsForCreateSession(HttpContext context, ISessionStateItemCollection sessionItems, SqlCommand command);

        /// <summary>
        /// Extracts session Items used for updating session in persistent source
        /// </summary>
        void ExtractItemsForUpdateSession(ISessionStateItemCollection sessionItems, SqlCommand command);

        /// <summary>
        /// Extracts device items
        /// </summary>
        void ExtractDeviceItems(HttpContext context, SqlCommand cmd);

        /// <summary>
        /// Imports session information from a reader
        /// </summary>
        void Import(HttpContext context, SqlDataReader reader);

        /// <summary>
        /// Detects device based on user agent
        /// </summary>
        Device DetectDevice(HttpRequestBase request);
    }
}
