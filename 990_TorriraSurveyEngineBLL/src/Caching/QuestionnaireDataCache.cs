/*
 * Connects a project's questionnaire data provider to BaseQuestionnaireCache. It passes the
 * project's client id, survey id and version to the base, takes metadata from project.Client and
 * routes every unit-of-work call to the provider.
 */
using Evsano.API.SAT;
using System.Collections.Concurrent;
using Torrira.SAT.DAL.Caching.EntityCaching;
using Torrira.SurveyEngine.BLL.QuestionnaireManagement;

namespace Torrira.SurveyEngine.BLL.Caching
{
	public class QuestionnaireDataCache : BaseQuestionnaireCache
	{
		public QuestionnaireDataCache(IProject project, IQuestionnaireDataProvider questionnaireDataProvider) : base(project.Settings.ClientId, project.Settings.Id, project.Settings.Version)
		{
			MetaData = project.Client.MetaData;
			QuestionnaireDataProvider = questionnaireDataProvider;
		}

		/// <summary>
		/// Like GetExclusiveUnitOfWork, this returns the provider's exclusive unit of work.
		/// </summary>
		public override IUnitOfWork GetUnitOfWork()
		{
			return QuestionnaireDataProvider.GetExclusiveUnitOfWork();
		}

		public override IUnitOfWork GetExclusiveUnitOfWork()
		{
			return QuestionnaireDataProvider.GetExclusiveUnitOfWork();
		}

		/// <summary>
		/// Gives the unit of work back to the same provider that handed it out.
		/// </summary>
		public override void ReleaseUnitOfWork(IUnitOfWork _unitOfWork)
		{
			QuestionnaireDataProvider.ReleaseUnitOfWork(_unitOfWork);
		}

		public IQuestionnaireDataProvider QuestionnaireDataProvider { get; private set; }

	}
}
