using Evsano.API.SAT;

namespace Evsano.Data.CacheManager
{
    /// <summary>
    /// Questionnaire cache that takes its unit of work from the data context for the client and
    /// version.
    /// </summary>
    public sealed class QuestionnaireCache : Torrira.SAT.DAL.Caching.EntityCaching.BaseQuestionnaireCache
    {
        public QuestionnaireCache(int clientId, int surveyid, int version = 0) : base(clientId, surveyid, version)
        {

        }

        /// <summary>
        /// Gets the uow.
        /// </summary>
        /// <returns></returns>
        public override IUnitOfWork GetUnitOfWork()
        {
            return Data.DataContext.Config.GetQuestionnaireDataEntities(ClientId, Version);
        }

        /// <summary>
        /// Releases the uow.
        /// </summary>
        /// <param name="_unitOfWork">The _unit of work.</param>
        public override void ReleaseUnitOfWork(IUnitOfWork _unitOfWork)
        {
            // Passes null to the base instead of the given unit of work.
            base.ReleaseUnitOfWork(null);
        }
    }
}
