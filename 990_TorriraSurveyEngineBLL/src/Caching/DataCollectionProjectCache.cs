/*
 * Keeps live survey projects, test projects, a "loading" flag and per-project lock objects in two
 * IStateProvider stores. Every key is a formatted string built from client id, survey id and
 * version. Live projects, load flags and lock objects share projectProvider, while test projects
 * go to testProjectProvider, whose keys also carry a request identifier and the project mode.
 * Initialize must run before Current is read, and calling it again replaces the shared instance.
 */
using Evsano.API;
using Evsano.API.Enums;
using System;
using Torrira.SurveyEngine.BLL.QuestionnaireManagement;
using Torrira.StateManagement;

namespace Torrira.SurveyEngine.BLL.Caching
{
    /// <summary>
    /// This cache uses the DataCollection cache provider
    /// </summary>
    public class DataCollectionProjectCache
    {
        /// <summary>
        /// Key for a live project, for example client 3, survey 42, version 1 gives
        /// "LiveProject_3_42_1"; GetProject and CacheProject must build it from the same three
        /// values.
        /// </summary>
        private const string DATACOLLECTION_PROJECT = "LiveProject_{0}_{1}_{2}";
        /// <summary>
        /// Adds the request identifier and the ProjectMode, which string.Format writes as the enum
        /// member name, so two requests or modes for the same version get separate entries.
        /// </summary>
        private const string DATACOLLECTION_TESTPROJECT = "TestProject_{0}_{1}_{2}_{3}_{4}";
        /// <summary>
        /// Each prefix here differs from the others, which keeps the load flag and the lock object
        /// from overwriting a project that sits in the same provider.
        /// </summary>
        private const string DATACOLLECTION_PROJECTLOADSTATUS = "ProjectLoadStatus_{0}_{1}_{2}";
        private const string DATACOLLECTION_PROJECTLOCKOBJECT = "ProjectLock_{0}_{1}_{2}";

        private static DataCollectionProjectCache current;

        private IStateProvider projectProvider;
        private IStateProvider testProjectProvider;
        /// <summary>
        /// Serialises the read-then-create step in GetProjectLockObject across threads that use
        /// this instance.
        /// </summary>
        private object projectLockSync = new object();

        /// <summary>
        /// Private, so instances come only from Initialize.
        /// </summary>
        private DataCollectionProjectCache(IStateProvider projectCacheProvider, IStateProvider testProjectCacheProvider)
        {
            this.projectProvider = projectCacheProvider;
            this.testProjectProvider = testProjectCacheProvider;
        }

        public static void Initialize(IStateProvider projectCacheProvider, IStateProvider testProjectCacheProvider)
        {
            current = new DataCollectionProjectCache(projectCacheProvider, testProjectCacheProvider);
        }

        public static DataCollectionProjectCache Current
        {
            get
            {
                if (current == null)
                {
                    throw new InvalidOperationException("DataCollectionProjectCache is not initialized");
                }

                return current;
            }
        }

        /// <summary>
        /// Returns what the provider holds under the live key; the provider decides the result when
        /// nothing is cached.
        /// </summary>
        public IProject GetProject(int clientId, int surveyId, int version)
        {
            // Try to get the project from cache
            return projectProvider.GetValue<IProject>(string.Format(DATACOLLECTION_PROJECT, clientId, surveyId, version));
        }

        /// <summary>
        /// Takes the key parts from project.Settings, so a later GetProject finds it only if called
        /// with the same ClientId, Id and Version.
        /// </summary>
        public void CacheProject(IProject project)
        {
            // Update the project in the cache
            projectProvider.SetValue(string.Format(
                DATACOLLECTION_PROJECT,
                project.Settings.ClientId,
                project.Settings.Id,
                project.Settings.Version),
            project);
        }

        public IProject GetTestProject(int clientId,
            int surveyId,
            int version,
            string requestUniqueIdentifier,
            ProjectMode mode)
        {
            return this.testProjectProvider.GetValue<IProject>(string.Format(
                DATACOLLECTION_TESTPROJECT,
                clientId,
                surveyId,
                version,
                requestUniqueIdentifier,
                mode));
        }

        public void CacheTestProject(IProject project, string requestUniqueIdentifier)
        {
            // The mode comes from project.Settings.Mode, so GetTestProject must be given that same
            // mode and the same request identifier to read the entry back.
            this.testProjectProvider.SetValue(string.Format(
                DATACOLLECTION_TESTPROJECT,
                project.Settings.ClientId,
                project.Settings.Id,
                project.Settings.Version,
                requestUniqueIdentifier,
                project.Settings.Mode),
                project);
        }

        public bool GetProjectIsLoading(int clientId, int surveyId, int version)
        {
            // A flag that was never set comes back as null, and the comparison with true turns
            // that into false.
            return this.projectProvider.GetValue<bool?>(string.Format(
                DATACOLLECTION_PROJECTLOADSTATUS,
                clientId,
                surveyId,
                version)) == true;
        }

        /// <summary>
        /// Hands out one shared object per client, survey and version so callers can lock on it
        /// while they load that project.
        /// </summary>
        public object GetProjectLockObject(int clientId, int surveyId, int version)
        {
            // Without this lock, two threads could both see no entry, each create an object and
            // end up locking on different ones.
            lock (projectLockSync)
            {
                var lockObject = projectProvider.GetValue<object>(string.Format(
                    DATACOLLECTION_PROJECTLOCKOBJECT,
                    clientId,
                    surveyId,
                    version));

                if (lockObject == null)
                {
                    lockObject = new object();
                    projectProvider.SetValue(string.Format(
                        DATACOLLECTION_PROJECTLOCKOBJECT,
                        clientId,
                        surveyId,
                        version),
                        lockObject);
                }

                return lockObject;
            }
        }

        /// <summary>
        /// Writes the flag that GetProjectIsLoading reads, in the same provider and under the same
        /// key format.
        /// </summary>
        public void SetProjectIsLoading(int clientId, int surveyId, int version, bool loading)
        {
            this.projectProvider.SetValue(string.Format(
                DATACOLLECTION_PROJECTLOADSTATUS,
                clientId,
                surveyId,
                version), loading);
        }
    }
}
