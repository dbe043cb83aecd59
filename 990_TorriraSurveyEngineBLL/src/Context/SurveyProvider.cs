/*
 * Static entry point that routes project requests to the Client held by ClientManager and creates
 * units of work. SetTestEnvironment swaps in supplied units of work. Once a survey unit of work is
 * set, IsTestEnvironment is true, and Client then chooses in-memory and read-only parts instead of
 * database-backed ones.
 */
using Evsano.API;
using Evsano.API.Enums;
using Evsano.Data;
using Torrira.Diagnostic;
using Torrira.SAT.DAL.UnitOfWork;
using Torrira.SurveyEngine.BLL.ClientManagement;
using Torrira.SurveyEngine.DAL;
using IUnitOfWork = Evsano.API.SAT.IUnitOfWork;

namespace Torrira.SurveyEngine.BLL.Context
{
    public class SurveyProvider
    {
        public static object contextSync = new object();

        /// <summary>
        /// Version 0 makes Client.GetProject resolve the latest published version; non-Live modes
        /// take the test path with the default "nokey" request key.
        /// </summary>
        public static IProject GetLatestProject(int clientId, int surveyId)
        {
            if (RespondentContext.Current.ProjectMode == ProjectMode.Live)
                return GetProject(clientId, surveyId, 0);
            return GetTestProject(clientId, surveyId, "nokey", 0);
        }

        public static IProject GetProject(int clientId, int surveyId, int version)
        {
            Logger.Trace("GetProject version={0}", version);
            return ClientManager.Current.GetClient(clientId).GetProject(surveyId, version);
        }

        public static void CacheSurvey(int clientId, int surveyId, int version)
        {
            ClientManager.Current.GetClient(clientId).LoadSurveyIntoCache(surveyId, version);
        }

        /// <summary>
        /// Passes isTest as true, so in Test mode the requested version is replaced by the latest
        /// published one.
        /// </summary>
        public static IProject GetTestProject(int clientId, int surveyId, string requestUniqueIdentifier, int version)
        {
            return ClientManager.Current.GetClient(clientId).GetProject(surveyId, version, true, requestUniqueIdentifier);
        }

        /// <summary>
        /// Returns the test unit of work, if one is set, in place of a new EF unit of work for the
        /// client's A4S database.
        /// </summary>
        public static IUnitOfWork GetUnitOfWork(int clientId, int version)
        {
            string connectionString = DataContext.Config.GetClientDBConnectionString(clientId, AcuityDbTypes.A4S);
            return testEnvironment ?? new EFUnitOfWork(connectionString, clientId, version);
        }

        public static bool IsTestEnvironment
        {
            get { return testEnvironment != null; }
        }

        public static Evsano.Model.Client.IUnitOfWork GetClientUnitOfWork(int clientId)
        {
            return testEnvironmentClient ?? new Evsano.Model.Client.EFUnitOfWork(DataContext.Config
                .GetClientDBConnectionString(clientId, AcuityDbTypes.A4S));
        }

        private static SessionDataSource sessionDataSource = null;
        private static object sessionDataSourceSyncObj = new object();

        /// <summary>
        /// Created lazily with double-checked locking, so only one SessionDataSource is built.
        /// </summary>
        public static SessionDataSource SessionDataSource
        {
            get
            {
                if (sessionDataSource == null)
                {
                    lock (sessionDataSourceSyncObj)
                    {
                        if (sessionDataSource == null)
                        {
                            sessionDataSource = new SessionDataSource();
                        }
                    }
                }

                return sessionDataSource;
            }
        }

        private static IUnitOfWork testEnvironment = null;
        private static Evsano.Model.Client.IUnitOfWork testEnvironmentClient = null;

        /// <summary>
        /// Passing null as the first unit of work turns test mode off, because IsTestEnvironment
        /// checks only that one.
        /// </summary>
        public static void SetTestEnvironment(IUnitOfWork _unitOfWork, Evsano.Model.Client.IUnitOfWork clientUoW)
        {
            testEnvironment = _unitOfWork;
            testEnvironmentClient = clientUoW;
        }
    }
}
