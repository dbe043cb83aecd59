/*
 * Holds the process-wide quota logic factory, which stays null until Initialize is called and is
 * replaced by each later call. The legacy factory ignores its inputs and always returns an empty
 * QuotaLogic.
 */
using Evsano.API.Entities;
using System.Collections.Generic;
using Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic.Action;

namespace Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic.Quota
{
	public static class QuotaLogicProvider
	{
		public static IQuotaLogicFactory Factory { get; private set; }

		public static void Initialize(IQuotaLogicFactory factory)
		{
			QuotaLogicProvider.Factory = factory;
		}
	}

	public class LegacyQuotaLogicFactory : QuotaLogicFactory
	{
		public override QuotaLogic Extract(IQuestion question, IEnumerable<QuestionAction> questionActions)
		{
			return new QuotaLogic();
		}
	}
}
