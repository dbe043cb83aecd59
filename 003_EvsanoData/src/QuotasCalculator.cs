/*
 * Works out which survey quotas a respondent satisfies and updates the quota counters in the
 * project database. QuotasCalculator loads a survey's quotas with a nonzero stratum on first use
 * and evaluates each quota's criterion with an ExpressionParser, compiling the expression once and
 * keeping it on the CompiledQuota. It passes the parser a ParserRespondentProvider for the
 * respondent's answers and a ParserQuotasProvider for strata. Answers and variable metadata come
 * from VariableDataProvider, which reads the questionnaire's variables once from the client's SAT
 * database. RespondentDataWrapper exposes the respondent entity through the IRespondent interface
 * the parser expects.
 */
using Torrira.Diagnostic;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Torrira.SurveyEngine.Parser;
using Evsano.API;
using Evsano.API.SurveyEngine;
using Evsano.Data.Facades.Survey;
using Torrira.SAT.DAL.Caching.EntityCaching;
using Evsano.Data.CacheManager;
using Torrira.SAT.DAL.UnitOfWork;
using Evsano.API.Entities;
using SurveyDataModel = Evsano.Data.SurveyDataModel;

namespace Evsano.Data
{
	public class QuotasCalculator : ICalculateQuotas
	{
		private VariableDataProvider variableDataProvider;
		private ParserQuotasProvider quotasProvider;
		private ExpressionParser parser;
		/// <summary>
		/// Built once by InitializeQuotas; each entry's Expression starts out null and is compiled
		/// on its first evaluation, then reused.
		/// </summary>
		private List<CompiledQuota> compiledQuotas;
		private int clientId;
		private int surveyId;
		/// <summary>
		/// Set only after loading succeeds, so an exception during loading leaves it false and the
		/// next call tries again.
		/// </summary>
		private bool initialized;

		public QuotasCalculator(int clientId, int surveyId)
		{
			this.clientId = clientId;
			this.surveyId = surveyId;
		}

		/// <summary>
		/// The variable provider and parser are created only when at least one quota exists. Every
		/// caller checks variableDataProvider for null before touching the parser, so a survey
		/// without quotas yields empty results instead of evaluations.
		/// </summary>
		private void InitializeQuotas()
		{
			if (!initialized)
			{
				var quotas = DataContext.Config.GetSurveyDataEntities(clientId, surveyId)
								.Quotas.Where(quota => quota.StratumId != 0).ToArray();

				this.quotasProvider = new ParserQuotasProvider(quotas);

				compiledQuotas = quotas.Select(
				   quota => new CompiledQuota(quota.QuotaId, quota.Criterion, (quota.Variables ?? String.Empty).Split(','))).ToList();

				if (compiledQuotas.Count > 0)
				{
					variableDataProvider = new VariableDataProvider(clientId, surveyId);

					var useLegacyParser = DataContext.Current.Configuration.GetClientSetting<bool>("UseLegacyExpressionParser", true);
					parser = new ExpressionParser(variableDataProvider, useLegacyParser);
				}
				initialized = true;
			}
		}

		public void DecrementQuotaCounters(SurveyDataModel.Respondent respondent, string variableName = null)
		{
			UpdateQuotaCounters(respondent, -1, variableName);
		}

		public void IncrementQuotaCounters(SurveyDataModel.Respondent respondent, string variableName = null)
		{
			UpdateQuotaCounters(respondent, 1, variableName);
		}

		/// <summary>
		/// Each respondent is evaluated with no variable name, so all quotas are tested. Ids are
		/// concatenated without removing duplicates; a quota matched by three respondents appears
		/// three times.
		/// </summary>
		public List<int> GetQuotasDependecies(List<SurveyDataModel.Respondent> respondents)
		{
			List<int> quotaIds = new List<int>();
			foreach (var item in respondents)
			{
				quotaIds.AddRange(GetQuotasDependecies(item));
			}
			return quotaIds;
		}
		/// <summary>
		/// Returns the ids of quotas whose criterion holds for the respondent. Exceptions are
		/// logged, not thrown, and an exception inside the loop returns only the ids gathered
		/// before it.
		/// </summary>
		public List<int> GetQuotasDependecies(SurveyDataModel.Respondent respondent, string variableName = null)
		{
			List<int> quotaIds = new List<int>();
			try
			{
				if (!initialized){
					InitializeQuotas();
				}
				if (variableDataProvider != null)
				{
					var parserRespondentProvider = new ParserRespondentProvider(variableDataProvider, respondent,
						respondent.LanguageCode);

					if (parserRespondentProvider != null)
					{
						try
						{
							// A null, empty or whitespace variableName selects every quota;
							// otherwise only quotas whose Variables contain the upper-cased name
							// are evaluated.
							var quotas = compiledQuotas.Where(q => string.IsNullOrWhiteSpace(variableName) || q.Variables.Contains(variableName.ToUpper()));

							foreach (var quota in quotas)
							{
								if (quota.Expression == null)
								{
									quota.Expression = this.parser.CreateExpression(quota.Criterion);
								}

								if (quota.Expression.Execute(parserRespondentProvider, this.quotasProvider))
								{
									quotaIds.Add(quota.QuotaId);
								}
							}
						}
						catch (Exception e)
						{
							Logger.Error(e, "Exception updating quotas counters");
						}
					}
				}
			}
			catch (Exception exception)
			{
				Logger.Error(exception, null);
			}
			return quotaIds;
		}
		/// <summary>
		/// The surveyId argument picks the quota facade and may differ from the one given to the
		/// constructor, which only drives InitializeQuotas. A failure on one id logs and skips the
		/// rest of the list.
		/// </summary>
		public void UpdateQuotasCounters(List<int> quotaIds, int surveyId, int userId)
		{
			try
			{
				if (!initialized)
				{
					InitializeQuotas();
				}
				QuotaFacade quotaFacade = DataContext.Current.Quota[surveyId];
				foreach (var item in quotaIds)
				{
					quotaFacade.UpdateStratumCounters(item, userId);
				}
			}
			catch (Exception exception)
			{
				Logger.Error(exception, "Exception updating quotas counters");
			}

		}

		private void UpdateQuotaCounters(SurveyDataModel.Respondent respondent, int increment, string variableName = null)
		{
			try
			{
				if (!initialized){
					InitializeQuotas();
				}
				if (variableDataProvider != null)
				{
					var parserRespondentProvider = new ParserRespondentProvider(variableDataProvider, respondent,
						respondent.LanguageCode);

					var quotaIds = GetQuotasDependecies(respondent, variableName);

					if (parserRespondentProvider != null)
					{
						try
						{
							if (quotaIds.Count > 0)
							{
								using (SqlConnection conn = DataContext.Config.GetProjectDatabaseConnection(clientId, surveyId))
								{
									using (var cmd = new SqlCommand("VSE_sp_UpdateStrataCounters", conn))
									{
										cmd.CommandType = System.Data.CommandType.StoredProcedure;

										cmd.Parameters.Add("@RespondentId", SqlDbType.Int).Value = respondent.Id;
										cmd.Parameters.Add("@UpdateOnline", SqlDbType.Bit).Value = 0;
										if (increment > 0)
										{
											// Ids are sent as a comma-separated list, for example
											// quota ids 3 and 7 become "3,7".
											cmd.Parameters.Add("@Increment", SqlDbType.VarChar).Value = string.Join(",", quotaIds);
										}
										else
										{
											cmd.Parameters.Add("@Decrement", SqlDbType.VarChar).Value = string.Join(",", quotaIds);
										}

										conn.Open();
										cmd.ExecuteNonQuery();
									}
								}
							}
						}
						catch (Exception e)
						{
							// If the stored procedure fails, the same quotas are flagged OutOfSync
							// in the QUOTA table, so the counters can be recognised as needing
							// correction. An exception from that update reaches the outer catch
							// and is only logged.
							Logger.Error(e, "Exception updating quotas counters");

							if (quotaIds.Count > 0)
							{
								using (SqlConnection conn = DataContext.Config.GetProjectDatabaseConnection(clientId, surveyId))
								{
									using (var cmd = new SqlCommand($"UPDATE QUOTA SET OutOfSync = 1 WHERE QtQuotaId IN({string.Join(",", quotaIds)})", conn))
									{
										conn.Open();
										cmd.ExecuteNonQuery();
									}
								}
							}
						}
					}
				}
			}
			catch (Exception exception)
			{
				Logger.Error(exception, null);
			}
		}

		/// <summary>
		/// Like GetQuotasDependecies without a variable filter, but any evaluation exception is
		/// discarded silently and the ids matched so far are returned.
		/// </summary>
		public List<int> BelongsToStrata(SurveyDataModel.Respondent respondent)
		{
			if (!initialized) {
				InitializeQuotas();
			}
			List<int> quotaIds = new List<int>();
			if (this.variableDataProvider != null)
			{
				ParserRespondentProvider parserRespondentProvider = new ParserRespondentProvider(variableDataProvider, respondent, respondent.LanguageCode);
				if (parserRespondentProvider != null)
				{
					try
					{
						foreach (var item in this.compiledQuotas)
						{
							if (item.Expression == null)
							{
								item.Expression = this.parser.CreateExpression(item.Criterion);
							}

							if (item.Expression.Execute(parserRespondentProvider, this.quotasProvider))
							{
								quotaIds.Add(item.QuotaId);
							}
						}
					}
					catch (Exception)
					{
					}
				}
			}
			return quotaIds;
		}


	}
	/// <summary>
	/// Gives the expression parser stratum lookups for the quotas loaded by QuotasCalculator, keyed
	/// by stratum id.
	/// </summary>
	public class ParserQuotasProvider : IParserQuotasProvider
    {
        private Dictionary<int, Stratum> strata;

        public ParserQuotasProvider(IEnumerable<SurveyDataModel.Quota> quotas)
        {
            // Null Objective and Frequence become 0. ToDictionary throws ArgumentException if two
            // quotas share a StratumId.
            strata = quotas.Select(o => new Stratum(o.StratumId, o.Criterion, (int)(o.Objective ?? 0), 0, (int)(o.Frequence ?? 0))).ToDictionary(o => o.Id);
        }

        public List<int> GetStratumIds()
        {
            return strata.Keys.ToList();
        }

        public int StrataCount
        {
            get { return strata.Keys.Count; }
        }

        /// <summary>
        /// Returns null for an unknown stratum id instead of throwing.
        /// </summary>
        public Stratum GetStratum(int stratumId)
        {
            Stratum stratum = null;
            strata.TryGetValue(stratumId, out stratum);
            return stratum;
        }
    }
    /// <summary>
    /// Answers the parser's questions about one respondent from the respondent entity's stored
    /// responses, with variable metadata from the shared variable provider.
    /// </summary>
    public class ParserRespondentProvider : IParserRespondentProvider
    {
        private SurveyDataModel.Respondent respondent;
        private RespondentDataWrapper respondentDataWrapper;
        private string language;

        public ParserRespondentProvider(IVariableDataProvider variableProvider, SurveyDataModel.Respondent respondent, string language)
        {
            VariableDataProvider = variableProvider;
            this.respondent = respondent;
            this.language = language;
        }

        public IVariableDataProvider VariableDataProvider { get; private set; }

        /// <summary>
        /// The wrapper is created on first access and the same instance is returned afterwards.
        /// </summary>
        public IRespondent Respondent
        {
            get
            {
                if (respondentDataWrapper == null)
                {
                    respondentDataWrapper = new RespondentDataWrapper(respondent);
                }
                return respondentDataWrapper;
            }
        }

        public IRespondentStrata Strata
        {
            get; set;
        }

        public bool RespondentBelongsToStratum(int stratum)
        {
            return false;
        }

        public bool AreQuotasMetOrClosed()
        {
            return false;
        }

        /// <summary>
        /// Returns the loop size of the variable's block, or 1 when the variable is unknown.
        /// </summary>
        public int GetBlockMatrixCount(string variableName)
        {
            IVariable variable = VariableDataProvider.GetVariable(variableName);

            if (variable != null)
            {
                return variable.Question.Block.MaxLoopSize;
            }
            return 1;
        }

        public int GetBlockMatrix(string variableName)
        {
            return 1;
        }

        public void SetBlockMatrix(string variableName, int value)
        {
        }

        /// <summary>
        /// Collects every stored response for the variable and matrix as mentions. The variable id
        /// is 0 when the name is unknown to the variable provider.
        /// </summary>
        public Answer GetAnswer(string variableName, int matrix)
        {
            var mentions = respondent.Responses.Where(response => response.VariableName == variableName && response.Matrix == matrix)
                .Select(response => new Mention(response.Content, response.Opened));

            return new Answer(GetVariableIdFromName(variableName), variableName, matrix, mentions);
        }

        public void SetAnswer(Answer answer, bool isSecuredTemporaryVariable = false)
        {
        
        }

        /// <summary>
        /// Returns the text of the choice whose value equals the code at answerIndex, in the
        /// provider's language. It returns an empty string when that index has no mention or the
        /// variable has no choice list. SingleOrDefault throws if two choices share the code.
        /// </summary>
        public string GetAnswerTextFromCode(string variableName, int row, int answerIndex)
        {
            Answer currentAnswer = GetAnswer(variableName, row);
            if (currentAnswer != null)
            {
                IVariable variable = VariableDataProvider.GetVariable(variableName);

                if (currentAnswer.Mentions.ContainsKey(answerIndex))
                {
                    string code = currentAnswer.Mentions[answerIndex].Value;
                    if (variable.ChoiceList != null)
                    {
                        return variable.ChoiceList.Choices.SingleOrDefault(c => c.Value == code).GetText(language);
                    }

                }
            }
            return string.Empty;
        }

        public string GetCurrentVariableName()
        {
            return String.Empty;
        }

        public int SurveyId
        {
            get;
        }

        public int GetVariableIdFromName(string variableName)
        {
            IVariable variable = VariableDataProvider.GetVariable(variableName);
            if (variable != null)
            {
                return variable.Id;
            }
            return 0;
        }

        public string GetPhoneNo()
        {
            return "";
        }

        public int GetWorkStationNo()
        {
            return 0;
        }
    }
    /// <summary>
    /// Adapts the respondent entity to IRespondent; nullable entity fields are read with defaults,
    /// and setters write straight through to the entity.
    /// </summary>
    public class RespondentDataWrapper : IRespondent
    {
        private SurveyDataModel.Respondent innerRespondent;

        public RespondentDataWrapper(SurveyDataModel.Respondent respondent)
        {
            innerRespondent = respondent;
        }

        public int Id
        {
            get { return innerRespondent.Id; }
        }

        public string Language
        {
            get
            {
                return innerRespondent.Language.ToString();
            }
            // A value that is not an integer stores 0, since TryParse leaves lang at 0 on failure:
            // "3" stores 3 and "fr" stores 0.
            set
            {
                int lang = 0;
                int.TryParse(value, out lang);
                innerRespondent.Language = lang;
            }
        }

        public string TimeZone
        {
            get
            {
                return innerRespondent.TimeZone;
            }
            set
            {
                innerRespondent.TimeZone = value;
            }
        }

        public bool IsActive
        {
            get { return innerRespondent.IsActive;}
        }

        public bool IsNew
        {
            get { return innerRespondent.IsNew ?? false;}
        }

        public bool IsBlocked
        {
            get { return innerRespondent.IsBlocked;}
        }

        public bool IsCompleted
        {
            get { return innerRespondent.IsCompleted;}
        }

        public int LastCompletedQuestion
        {
            get
            {
                return innerRespondent.LastCompletedQuestionId ?? 0;
            }
            set
            {
                innerRespondent.LastCompletedQuestionId = value;
            }
        }

        public string LastCompletedQuestionName
        {
            get
            {
                return innerRespondent.LastCompletedQuestionName;
            }
            set
            {
                innerRespondent.LastCompletedQuestionName = value;
            }
        }

        public Evsano.API.Enums.DispositionCode DispositionCode
        {
            get
            {
                // A null disposition is read as code 0.
                return (Evsano.API.Enums.DispositionCode)(innerRespondent.Disposition ?? 0);
            }
        }

        public void SetDispositionCode(API.Enums.DispositionCode dispositionCode)
        {
            // The enum value is narrowed to a byte for storage.
            innerRespondent.Disposition = (byte)dispositionCode;
        }

        public string Pin
        {
            get { return innerRespondent.PIN; }
        }

        public void SetPinValue(string newPin)
        {
            innerRespondent.PIN = newPin;
        }

        public string Email
        {
            get { return innerRespondent.Email; }
        }

        public void SetEmailValue(string newEmail)
        {
            innerRespondent.Email = newEmail;
        }

        public string Phone
        {
            get { return innerRespondent.Phone; }
        }

        public void SetPhoneValue(string newPhone)
        {
            innerRespondent.Phone = newPhone;
        }

        public int AccessCount
        {
            get
            {
                return innerRespondent.CallCount ?? 0;
            }
            set
            {
                innerRespondent.CallCount = value;
            }
        }

        public Evsano.API.SurveyEngine.IRespondentHistory Historic
        {
            get;
            set;
        }

        public Evsano.API.SurveyEngine.IRespondentStrata Strata
        {
            get;
        }

        public int? SimulationId 
        {
            get
            {
                return innerRespondent.SimulationId;
            }
            set
            {
                innerRespondent.SimulationId = value;
            }
        }

        public int CommandCenterId 
        { 
            get
            {
                return innerRespondent.CommandCenterId ?? 0;
            }
        }

        public DateTime Appointment
        {
            // A missing appointment date is reported as DateTime.MinValue.
            get { return innerRespondent.AppointmentDate ?? DateTime.MinValue; }
        }

        public DateTime? AccessExpiration
        {
            get
            {
                return innerRespondent.AccessExpirationDate;
            }
            set
            {
                innerRespondent.AccessExpirationDate = value;
            }
        }

        public void SetAppointmentValue(DateTime appointment)
        {
            innerRespondent.AppointmentDate = appointment;
        }
    }
    /// <summary>
    /// Loads all variables of one questionnaire at construction and serves name lookups from memory
    /// afterwards.
    /// </summary>
    public class VariableDataProvider : IVariableDataProvider
    {
        BaseQuestionnaireCache cache;

        Dictionary<string, CachedVariable> variables = null;


        public VariableDataProvider(int clientId, int surveyId)
        {
            cache = new Evsano.Data.CacheManager.QuestionnaireCache(clientId, surveyId, 0);

            using (var model = new EFUnitOfWork(DataContext.Config.GetClientDBConnectionString(clientId, AcuityDbTypes.SAT, null), clientId, 0))
            {
                // ToArray runs the query while the unit of work is still open, before it is
                // disposed. Keys use the default case-sensitive string comparison, and a duplicate
                // variable name makes ToDictionary throw.
                variables = model.Variables.GetQueryable().Where(variable => variable.Question.Block.QuestionnaireId == surveyId).ToArray().ToDictionary(o => o.Name, o => new CachedVariable(cache, o));
            }
        }
        
        public string[] GetVariableNames()
        {
            return variables.Keys.ToArray();
        }

        /// <summary>
        /// Returns null for a name that is not loaded; lookups are case-sensitive.
        /// </summary>
        public Evsano.API.Entities.IVariable GetVariable(string variableName)
        {
            CachedVariable variable = null;
            variables.TryGetValue(variableName, out variable);
            return variable;
        }

    }

}
