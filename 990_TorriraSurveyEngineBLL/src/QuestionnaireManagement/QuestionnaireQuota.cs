/*
 * Places the current respondent into quota strata and keeps the quota counters in step with those
 * memberships. Strata and the enabled flag are read once from the IQuotaDataManager at
 * construction. ParseStrataExpressions must run before InitializeQuotas, which evaluates only
 * strata that have a parsed expression; otherwise no stratum is matched. InitializeQuotas
 * evaluates every stratum the session is not yet in and raises the online counters. UpdateStrata
 * re-evaluates the strata tied to one answered variable and passes only the differences to the
 * counters. Session state comes from RespondentContext.Current, so these calls need an active
 * respondent context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evsano.API.Entities;
using Evsano.API.SurveyEngine;
using Evsano.Data;
using Evsano.Model.SAT.Converters;
using Newtonsoft.Json;
using Torrira.Diagnostic;
using Torrira.SurveyEngine.BLL.Context;
using Torrira.SurveyEngine.BLL.Parser;
using Torrira.SurveyEngine.BLL.SessionManagement;
using ParserRespondentProvider = Torrira.SurveyEngine.BLL.Parser.ParserRespondentProvider;
using ParserQuotasProvider = Torrira.SurveyEngine.BLL.Parser.ParserQuotasProvider;
using Torrira.SurveyEngine.DAL;
using Torrira.SurveyEngine.Parser;

namespace Torrira.SurveyEngine.BLL.QuestionnaireManagement
{
	public class QuestionnaireQuota : IQuestionnaireQuota
	{
		private readonly IQuotaDataManager quotaDataManager;
		private readonly IProject project;
		private readonly StrataCollection strata;
		/// <summary>
		/// Read once in the constructor; when false, AreQuotasMetOrClosed always returns false.
		/// </summary>
		private readonly bool quotasActives;
		private readonly IParserQuotasProvider quotasProvider;

		/// <summary>
		/// Parsed stratum expressions keyed by stratum id. ParseStrataExpressions fills it and
		/// InitializeQuotas reads it.
		/// </summary>
		private Dictionary<int, ParserExpression> parserExpressions;

		public QuestionnaireQuota(IQuotaDataManager quotaDataManager, IProject project)
		{
			Logger.Debug("Initializing Quota for ProjectID:{0}", project.Settings.Id);
			this.quotaDataManager = quotaDataManager;
			this.project = project;
			strata = quotaDataManager.GetStrata();
			quotasActives = quotaDataManager.AreQuotasEnabled();
			quotasProvider = new ParserQuotasProvider(this);
			parserExpressions = new Dictionary<int, ParserExpression>();
		}

		/// <summary>
		/// Goes through all Strata and parses their expression to temp parser expressions
		/// </summary>
		/// <param name="questionnaireDataProvider"></param>
		public void ParseStrataExpressions(IQuestionnaireDataProvider questionnaireDataProvider)
		{
			var UseLegacyExpressionParser = DataContext.Current.Configuration.GetClientSetting("UseLegacyExpressionParser", true);
			var parser = new ExpressionParser(questionnaireDataProvider, UseLegacyExpressionParser);
			// Cleared first so re-parsing replaces earlier entries. Add throws ArgumentException
			// if two strata share an id.
			parserExpressions.Clear();
			foreach (var stratum in strata)
			{
				parserExpressions.Add(stratum.Id, parser.CreateExpression(stratum.Expression));
			}
		}
		public void InitializeQuotas(bool clearSessionStrata = true)
		{
			var respondentSession = RespondentContext.Current.Session;
			var parserRespondentProvider = new ParserRespondentProvider(project, respondentSession, null);
			// The session's current strata are first removed from the online counters, so the
			// re-evaluation below does not count this respondent twice.
			if (clearSessionStrata)
			{
				quotaDataManager.DecrementOnlineCounters(respondentSession.Strata);
				respondentSession.Strata.Clear();
			}

			// Except skips strata the session already belongs to. With clearSessionStrata false,
			// those memberships are kept and only the rest are evaluated. Example: strata 1, 2, 3
			// with session {2} evaluates 1 and 3.
			foreach (var strataId in strata.Select(s => s.Id).Except(respondentSession.Strata))
			{
				ParserExpression parserExpression;
				// A stratum with no parsed expression is skipped and never added.
				if (parserExpressions.TryGetValue(strataId, out parserExpression))
				{
					if (parserExpression.Execute(parserRespondentProvider, quotasProvider))
					{
						respondentSession.Strata.Add(strataId);
					}
				}
			}

			// Counters are raised for every stratum in the session, including memberships kept
			// when clearSessionStrata is false.
			quotaDataManager.IncrementOnlineCounters(respondentSession.Strata, respondentSession.Respondent.IsNew);
		}

		public List<int> GetStratumIds()
		{
			return strata.GetStratumIds();
		}

		public Stratum GetStratum(int id)
		{
			return strata.GetStratum(id);
		}

		public IEnumerable<Stratum> GetStratums(IEnumerable<int> ids)
		{
			// Deferred: each id is looked up only when the result is enumerated.
			return ids.Select(id => strata.GetStratum(id));
		}

		public int GetStrataCount()
		{
			return strata.GetStrataCount();
		}

		public int GetStrataCount(string variableName)
		{
			return strata.GetStrataCount(variableName);
		}

		/// <summary>
		/// Checks the number of strata counts for the input variable
		/// </summary>
		/// <param name="variableName"></param>
		/// <returns>Return true if the variable has Strata associated with it</returns>
		public bool HasStrataAssociation(string variableName)
		{
			return strata.HasStrata(variableName);
		}

		public bool UpdateStrata(string variableName)
		{
			var rs = RespondentContext.Current.Session;
			// The variable is looked up before the association check, so an unknown variable name
			// throws from GetVariable even when it has no strata.
			var question = project.GetQuestionnaireDataProvider().GetVariable(variableName).Question;
			if (!HasStrataAssociation(variableName)) return false;

			var increment = new RespondentStrataData();
			var decrement = new RespondentStrataData();
			bool isStratumMet = false;

			// Only strata linked to this variable are re-evaluated. A stratum newly met is added
			// to the session and to increment, one no longer met is removed and added to
			// decrement, and unchanged memberships go to neither.
			foreach (var stratum in strata[variableName])
			{
				try
				{
					bool isCriteriaMet = IsStratumCriteriaMet(stratum, question);

					if (isCriteriaMet && !rs.Strata.BelongsToStratum(stratum.Id))
					{
						rs.Strata.Add(stratum.Id);
						increment.Add(stratum.Id);
					}
					else if (!isCriteriaMet && rs.Strata.BelongsToStratum(stratum.Id))
					{
						rs.Strata.Remove(stratum.Id);
						decrement.Add(stratum.Id);
					}
				}
				catch (Exception ex)
				{
					// isStratumMet is set only when an evaluation throws. The loop stops there,
					// and membership changes made earlier in the loop stay in the session but are
					// not sent to the counters.
					isStratumMet = true;
					Logger.Error(ex, string.Format("Error while updating strata for variable {0} and stratum {1}", variableName, stratum.Id));
					break;
				}
			}
			if (isStratumMet)
			{
				// After a failure the counters are not updated directly; instead a quota
				// calculation task is queued for the respondent, configured with the question's
				// name.
				DataContext.Current.Quota[RespondentContext.Current.Session.SurveyId].CreateTaskForQuotaCalculation(rs.RespondentId, new Evsano.API.Survey.QuotasCalculationConfigDTO(question.Name));
			}
			else
			{
				// Counters receive only the differences collected above, along with the
				// quotas-enabled flag.
				quotaDataManager.UpdateStrataCounters(rs.Respondent, increment, decrement, quotasActives);
			}
			// The result reflects the session's whole strata set after the update, not just the
			// strata that changed.
			return AreQuotasMetOrClosed(rs.Strata);
		}

		private bool IsStratumCriteriaMet(Stratum stratum, IQuestion question)
		{
			var s = DataContext.Current.Quota[RespondentContext.Current.Session.SurveyId].GetStratum(stratum.Id);
			// A stratum with a criterion expression in the survey's quota data is evaluated as
			// JSON skip logic. Otherwise its Expression string goes to ExecuteAdvanced.
			if (s != null && s.CriterionExpression != null)
			{
				var skiplogicConverter = new JsonSkipLogicConverter();
				ISkipLogic l = skiplogicConverter.Create(s.CriterionExpression);
				return RespondentContext.Current.Project.LogicProvider.Execute(l, question);

			}
			return RespondentContext.Current.Project.LogicProvider.ExecuteAdvanced(stratum.Expression, question);
		}

		public bool AreQuotasMetOrClosed(IRespondentStrata respondentStrata)
		{
			// While quotas are disabled, they are never reported as met or closed.
			if (!quotasActives) return false;
			return quotaDataManager.AreQuotasMetOrClosed(respondentStrata);
		}

		public void CalculateQuotas()
		{
			// Passing false keeps existing session memberships and only adds newly matching strata
			// before the calculation.
			InitializeQuotas(false);
			var rs = RespondentContext.Current.Session;
			quotaDataManager.CalculateQuotas(rs.Respondent, rs.Strata);
		}

		public void DecrementOnlineCounters()
		{
			var rs = RespondentContext.Current.Session;
			quotaDataManager.DecrementOnlineCounters(rs.Strata);
		}
	}
}
