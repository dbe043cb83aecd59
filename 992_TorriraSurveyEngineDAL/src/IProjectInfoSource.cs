/*
 * Contract for reading a project's settings, state and custom properties, and for changing its
 * online-connection count and its completed flag.
 */
using Evsano.API.Enums;
using Evsano.API.SurveyEngine;
using System.Collections.Generic;

namespace Torrira.SurveyEngine.DAL
{
    public interface IProjectInfoSource
    {
        ISurveyProjectSettings GetProjectSettings();
        SurveyStatus GetProjectState(int _projectId);
        void UpdateProjectOnlineConnections(int _onlineConnectionsCount);
        void DecrementProjectOnlineConnections();
        bool UpdateProjectCompletedFlag();
        Dictionary<string, string> GetCustomProperties();
    }
}
