/*
 * Caches a survey's SurveyStatus per client and survey in a single IStateProvider, as the
 * IProjectCache implementation. It follows the same pattern as the other caches: Initialize sets a
 * shared instance, and Current throws InvalidOperationException until Initialize has run. The key
 * has no version, so all versions of a survey share one cached state.
 */
using Evsano.API;
using Evsano.API.Enums;
using System;
using Torrira.StateManagement;

namespace Torrira.SurveyEngine.BLL.Caching
{
    /// <summary>
    /// This project info cache uses the application cache provider
    /// </summary>
    public class ProjectInfoCache : Evsano.API.SurveyEngine.IProjectCache
    {
        /// <summary>
        /// For example, client 3 and survey 42 give "ProjectState_3_42".
        /// </summary>
        private const string PROJECT_STATE = "ProjectState_{0}_{1}";

        private static ProjectInfoCache current;

        private IStateProvider stateProvider;

        private ProjectInfoCache(IStateProvider stateProvider)
        {
            this.stateProvider = stateProvider;
        }

        public static void Initialize(IStateProvider stateProvider)
        {
            current = new ProjectInfoCache(stateProvider);
        }

        public static ProjectInfoCache Current
        {
            get
            {
                if (current == null)
                {
                    throw new InvalidOperationException("ProjectInfoCache is not initialized");
                }

                return current;
            }
        }

        /// <summary>
        /// Reads the value as a nullable SurveyStatus, so a missing entry can come back as null
        /// instead of a default status.
        /// </summary>
        public SurveyStatus? GetProjectState(int clientId, int surveyId)
        {
            return this.stateProvider.GetValue<SurveyStatus?>(
                string.Format(
                    PROJECT_STATE,
                    clientId,
                    surveyId));
        }

        /// <summary>
        /// Writes under the same key GetProjectState reads and replaces any earlier state.
        /// </summary>
        public void CacheProjectState(int clientId, int surveyId, SurveyStatus state)
        {
            this.stateProvider.SetValue(
                string.Format(
                PROJECT_STATE,
                clientId,
                surveyId),
                state);
        }
    }
}
