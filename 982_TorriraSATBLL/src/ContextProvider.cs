using Evsano.API.Entities;
using Evsano.API.SAT;
using Evsano.API.Survey;
using Evsano.Data;
using Torrira.SAT.BLL.Context;
using Torrira.SAT.DAL.Entities;
using Torrira.SAT.DAL.Entities.Builders;
using Torrira.SAT.DAL.UnitOfWork;

namespace Torrira.SAT.BLL
{
    /// <summary>
    /// Creates the authoring contexts over a unit of work of the client's survey database, or of the
    /// public content database that holds the survey templates. A test environment's unit of work,
    /// once set, is handed out instead of a new one.
    /// </summary>
    public static class ContextProvider
    {
        private static IUnitOfWork testEnvironment;

        public static Evsano.API.Facades.ISurveyContext SurveyContext { get; } = new SurveyContext();

        /// <summary>Null turns the test environment off again.</summary>
        public static void SetTestEnvironment(IUnitOfWork unitOfWork)
        {
            testEnvironment = unitOfWork;
        }

        public static IUnitOfWork CreateUnitOfWork(int clientId, int version = 0, bool usePublicContent = false)
        {
            if (testEnvironment != null)
                return testEnvironment;
            string connectionString = usePublicContent
                ? DataContext.Config.EvsanoPublicContentDBConnectionString
                : DataContext.Config.GetClientDBConnectionString(clientId, AcuityDbTypes.A4S);
            return new EFUnitOfWork(connectionString, clientId, version);
        }

        public static IQuestionnaireContext GetQuestionnaireContext(int clientId, int questionnaireId, int userId, bool usePublicContent = false)
        {
            return GetQuestionnaireContext(clientId, questionnaireId, 0, userId, usePublicContent);
        }

        public static IQuestionnaireContext GetQuestionnaireContext(int clientId, int questionnaireId, int version, int userId, bool usePublicContent)
        {
            return new QuestionnaireContext(CreateUnitOfWork(clientId, version, usePublicContent), questionnaireId, userId);
        }

        /// <summary>The questionnaire context with the long operation timeout of publishing and restoring.</summary>
        public static IQuestionnaireContext GetQuestionnaireContextWithExtendedTimeout(int clientId, int questionnaireId)
        {
            IUnitOfWork unitOfWork = CreateUnitOfWork(clientId);
            unitOfWork.EnableLongOperationTimeout();
            return new QuestionnaireContext(unitOfWork, questionnaireId, 0);
        }

        public static IQuestionnaireManagementContext GetQuestionnaireManagementContext(int clientId, bool usePublicContent = false)
        {
            IUnitOfWork unitOfWork = CreateUnitOfWork(clientId, 0, usePublicContent);
            return new QuestionnaireManagementContext(unitOfWork,
                new EntityBuilder<IQuestionnaire, Questionnaire>(unitOfWork),
                new EntityBuilder<IQuestionnaireVersion, QuestionnaireVersion>(unitOfWork));
        }

        public static IQuestionnairePublicContentContext GetPublicContentContext()
        {
            return new QuestionnairePublicContentContext(CreateUnitOfWork(0, 0, true));
        }
    }
}
