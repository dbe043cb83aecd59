/*
 * Wraps the quota, role, schedule and interviewer-quota endpoints of the command-center REST
 * service for the current project, building each URL from the inherited ProjectId and sending it
 * with the inherited Token through CommandCenterProxy. Plain GET results are JSON strings
 * deserialized with Newtonsoft.Json, and an empty or null response becomes an empty object or
 * sequence instead of an exception. A few methods do local work: UpdateStrataValues does a
 * read-modify-write per stratum, GenerateQuotaExpression builds a criterion string from structured
 * conditions, and GenerateMultipleStrata parses an expression into candidate strata without any
 * network call.
 */
#pragma warning disable CS1591

using Evsano.API.DTO;
using Evsano.API.Enums;
using Evsano.API.Exceptions;
using Evsano.API.MultiMode.DTO;
using Evsano.API.Projects.DTO;
using Evsano.Data.Facades.Project;
using Evsano.Resources;
using CommandCenter;
using CommandCenter.API.Enums;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using QuotaStatus = Evsano.API.Enums.QuotaStatus;
using RoleDTO = Evsano.API.Projects.DTO.RoleDTO;
namespace Evsano.Data.Facades.Project
{
	/// <summary>
	/// Holds no state of its own; every call reads ProjectId and Token from the base facade, so the
	/// context passed to the constructor decides which project all requests target.
	/// </summary>
	public class QuotaFacade : ProjectDataContextFacade, IQuotaFacade
	{
		public QuotaFacade(MultiModeContext context)
		  : base(context)
		{
		}

		/// <summary>
		/// The status value goes into the query string unchanged, and paging, sorting and filtering
		/// come from tableParams handled by the proxy.
		/// </summary>
		public DataTableResultDTO GetStrata(DataTableParamsDTO tableParams, int status)
		{
			var url = $"projects/{ProjectId}/stratas?status={status}";
			return CommandCenterProxy.ExecuteDataTableRequest<StatisticsQuotaDTO>(url, Token, tableParams);
		}

		public StratumDTO GetStratum(int stratumId)
		{
			var url = $"projects/{ProjectId}/stratas/{stratumId}";
			var resultJson = CommandCenterProxy.ExecuteGetRequest(url, Token);

			// An empty response yields a default StratumDTO, so callers get an object with default
			// field values, not null.
			if (string.IsNullOrEmpty(resultJson))
				return new StratumDTO();

			return JsonConvert.DeserializeObject<StratumDTO>(resultJson);
		}

		public void UpdateStratumStatus(int strataId, QuotaStatus status)
		{
			// Open is the fallback: any status other than Closed or HalfOpen sends the open
			// request, and the PUT carries no body.
			var url = "projects/{0}/stratas/{1}/open";
			if (status == QuotaStatus.Closed)
				url = "projects/{0}/stratas/{1}/close";
			else if (status == QuotaStatus.HalfOpen)
				url = "projects/{0}/stratas/{1}/halfopen";
			var realURL = string.Format(url, ProjectId, strataId);
			CommandCenterProxy.ExecutePutRequest(realURL, Token, null);
		}

		/// <summary>
		/// The outcome is only what the POST itself reports, since nothing is returned here.
		/// </summary>
		public void ValidateCriterion(StratumDTO stratum)
		{
			var url = string.Format("projects/{0}/stratas/validate", ProjectId);

			CommandCenterProxy.ExecutePostRequest(url, Token, stratum);
		}
		public int CreateStratum(StratumDTO stratum)
		{
			var url = string.Format("projects/{0}/stratas", ProjectId);
			// The endpoint takes a collection, so the single stratum is wrapped in a one-element
			// array and the first returned item supplies the new Id; 0 means nothing came back.
			stratum = CommandCenterProxy.ExecutePostRequest(url, Token, new[] { stratum }).FirstOrDefault();
			if (stratum == null)
				return 0;
			return stratum.Id;
		}

		public void CreateStrata(IEnumerable<StratumDTO> strata)
		{
			var url = $"projects/{ProjectId}/stratas";
			CommandCenterProxy.ExecutePostRequest(url, Token, strata);
		}

		public void UpdateStratum(StratumDTO stratum, bool executeCalculate)
		{
			var url = $"projects/{ProjectId}/stratas/{stratum.Id}/?executeCalculate{executeCalculate}";
			CommandCenterProxy.ExecutePutRequest(url, Token, stratum);
		}

		/// <summary>
		/// Makes one GET and one PUT per id, in the given order, and passes false for
		/// executeCalculate on every update. Each id is handled on its own, so a failure part way
		/// leaves earlier strata already updated.
		/// </summary>
		public void UpdateStrataValues(IEnumerable<int> strataIds, int objectiveQuota, QuotaActionStatus sign)
		{
			foreach (var strataId in strataIds)
			{
				var stratum = GetStratum(strataId);
				// The current Quota is the left operand and objectiveQuota the right, so Delete
				// with current 100 and objectiveQuota 30 gives 70.
				stratum.Quota = GetValueFromSign(stratum.Quota, objectiveQuota, sign);
				UpdateStratum(stratum, false);
			}
		}

		/// <summary>
		/// Combines the existing value with the new one according to sign; a sign not listed leaves
		/// result at 0. Examples with 10 and 4: Equal 4, Add 14, Delete 6, Multiply 40, Divide 2,
		/// because integer division truncates. Divide with a zero newObjectiveQuota throws
		/// DivideByZeroException.
		/// </summary>
		private int GetValueFromSign(int objectiveQuota, int newObjectiveQuota, QuotaActionStatus sign)
		{
			int result = 0;

			switch (sign)
			{
				case QuotaActionStatus.Equal:
					result = newObjectiveQuota;
					break;
				case QuotaActionStatus.Add:
					result = objectiveQuota + newObjectiveQuota;
					break;
				case QuotaActionStatus.Delete:
					result = objectiveQuota - newObjectiveQuota;
					break;
				case QuotaActionStatus.Multiply:
					result = objectiveQuota * newObjectiveQuota;
					break;
				case QuotaActionStatus.Divide:
					result = objectiveQuota / newObjectiveQuota;
					break;
			}

			return result;
		}
		public void DeleteStrata(int strataId)
		{
			var url = $"projects/{ProjectId}/stratas/{strataId}";
			CommandCenterProxy.ExecuteDeleteRequest(url, Token);
		}

		/// <summary>
		/// Removes many strata in one PATCH whose body names the Remove action and the ids, unlike
		/// the single-id overload that issues a DELETE.
		/// </summary>
		public void DeleteStrata(IEnumerable<int> strataIds)
		{
			var dto = new StrataChangesDTO { Action = PatchActions.Remove, Ids = strataIds };

			var url = $"projects/{ProjectId}/stratas";
			CommandCenterProxy.ExecutePatchRequest(url, Token, dto);
		}

		public IEnumerable<RoleDTO> GetRoles()
		{
			var url = $"projects/{ProjectId}/quotas/roles";
			var resultJson = CommandCenterProxy.ExecuteGetRequest(url, Token);

			if (string.IsNullOrEmpty(resultJson))
				return Enumerable.Empty<RoleDTO>();

			return JsonConvert.DeserializeObject<IEnumerable<RoleDTO>>(resultJson);
		}

		public DataTableResultDTO GetRoles(DataTableParamsDTO tableParams)
		{
			var url = $"projects/{ProjectId}/quotas/roles";
			return CommandCenterProxy.ExecuteDataTableRequest<RoleDTO>(url, Token, tableParams);
		}

		/// <summary>
		/// Sends the same request as GetRoles and applies the same empty-response rule.
		/// </summary>
		public IEnumerable<RoleDTO> GetRolesForExport()
		{
			var url = $"projects/{ProjectId}/quotas/roles";
			var resultJson = CommandCenterProxy.ExecuteGetRequest(url, Token);

			if (string.IsNullOrEmpty(resultJson))
				return Enumerable.Empty<RoleDTO>();

			return JsonConvert.DeserializeObject<IEnumerable<RoleDTO>>(resultJson);
		}

		public RoleDTO GetRole(int roleId)
		{
			var url = $"projects/{ProjectId}/quotas/roles/{roleId}";
			var resultJson = CommandCenterProxy.ExecuteGetRequest(url, Token);

			if (string.IsNullOrEmpty(resultJson))
				return new RoleDTO();

			return JsonConvert.DeserializeObject<RoleDTO>(resultJson);
		}

		public void CopyRolesFromAnotherProject(CopyRoleDTO copyRoleDto)
		{
			var realURL = string.Format("projects/{0}/quotas/roles/copy?sourceId={1}", ProjectId,  copyRoleDto.SourceId);
			CommandCenterProxy.ExecutePutRequest(realURL, Token);
		}

		public void DeleteRole(int roleId)
		{
			var url = $"projects/{ProjectId}/quotas/roles/{roleId}";
			CommandCenterProxy.ExecuteDeleteRequest(url, Token);
		}

		public int CreateRole(RoleDTO role)
		{
			var url = $"projects/{ProjectId}/quotas/roles/";
			var resultRole = CommandCenterProxy.ExecutePostRequest(url, Token, role);

			return resultRole.Id;
		}

		public void UpdateRole(RoleDTO role)
		{
			var url = $"projects/{ProjectId}/quotas/roles/{role.Id}";
			CommandCenterProxy.ExecutePutRequest(url, Token, role);
		}

		/// <summary>
		/// Asks for strata with status -1 and projects each row to its RoleId. Select is deferred,
		/// so the projection runs when the caller enumerates, and duplicate role ids are kept.
		/// </summary>
		public IEnumerable<int> GetStrataRoleIds()
		{
			var url = $"projects/{ProjectId}/stratas?status={-1}";
			var resultJson = CommandCenterProxy.ExecuteGetRequest(url, Token);
			if (string.IsNullOrEmpty(resultJson))
				return Enumerable.Empty<int>();
			var response = JsonConvert.DeserializeObject<IEnumerable<StatisticsQuotaDTO>>(resultJson);
			return response.Select(s => s.RoleId);
		}

		public void UpdateRules(IEnumerable<RoleDTO> roles)
		{
			var url = $"projects/{ProjectId}/quotas/roles/";
			CommandCenterProxy.ExecutePutRequest(url, Token, roles);
		}

		public string CopyQuotas(int sourceId)
		{
			var url = $"projects/{ProjectId}/stratas/copy";
			// The source project id is sent as the PUT body and the service's reply string is
			// returned as is.
			return CommandCenterProxy.ExecutePutRequest<int, string>(url, Token, sourceId);
		}

		public void ReindexQuotas()
		{
			var url = $"projects/{ProjectId}/stratas/reindex";
			CommandCenterProxy.ExecutePutRequest(url, Token);
		}

		public void CalculateQuotas()
		{
			var url = $"projects/{ProjectId}/stratas/calculate";
			CommandCenterProxy.ExecutePutRequest(url, Token);
		}

		public ProjectQuotaCalculationStatusDTO CalculateQuotaStatus()
		{
			var url = $"projects/{ProjectId}/stratas/calculateStatus";
			var resultJson = CommandCenterProxy.ExecuteGetRequest(url, Token);

			if (string.IsNullOrEmpty(resultJson))
				return new ProjectQuotaCalculationStatusDTO();

			return JsonConvert.DeserializeObject<ProjectQuotaCalculationStatusDTO>(resultJson);
		}

		public void RecomputeCounters()
		{
			var url = $"projects/{ProjectId}/stratas/recomputecounters";
			CommandCenterProxy.ExecutePutRequest(url, Token);
		}

		public void DeleteAllStrata()
		{
			var url = $"projects/{ProjectId}/stratas";
			CommandCenterProxy.ExecuteDeleteRequest(url, Token);
		}

		public string ImportCSV(ImportStratumParamsDTO paramDTO)
		{
			var url = $"projects/{ProjectId}/stratas/import";

			return CommandCenterProxy.ExecutePutRequest<ImportStratumParamsDTO, string>(url, Token, paramDTO, true);
		}

		/// <summary>
		/// Returns an empty string whenever expression or its Conditions is null, or when any
		/// condition yields a blank part.
		/// </summary>
		public string GenerateQuotaExpression(CriterionExpressionCC expression)
		{
			IEnumerable<string> results = null;
			var expressionString = string.Empty;

			if (expression != null && expression.Conditions != null)
			{
				// The expression counts as free text when no condition has a non-blank Value; an
				// empty Conditions list also counts as free text, since Any is false on it.
				bool isFreeTextExpression = !expression.Conditions.Any(x => !string.IsNullOrWhiteSpace(x.Value));

				if (isFreeTextExpression)
				{
					// In free-text mode each part is just the variable name, so operators and
					// values play no part.
					results = expression.Conditions.Select(x => !string.IsNullOrWhiteSpace(x.VariableName) ? x.VariableName : string.Empty);
				}
				else
				{
					// Each part is name, operator symbol and value with no spaces; Age with
					// Greater and 18 gives Age>18. A blank name or value makes the part empty,
					// which the All check below turns into an empty result.
					results = expression.Conditions.Select(x => !string.IsNullOrWhiteSpace(x.VariableName) && !string.IsNullOrWhiteSpace(x.Value) ? string.Format("{0}{1}{2}", x.VariableName, this.TranslateOperator(x.Operator), x.Value) : string.Empty);
				}

				if (results.All(x => !string.IsNullOrWhiteSpace(x)))
				{
					if (expression.ConditionType == ConditionType.Custom)
					{
						if (!string.IsNullOrWhiteSpace(expression.CustomCondition))
						{
							// The custom text can contain the localized and/or words in upper
							// case, and these are rewritten to the AND and OR keywords; the spaces
							// around them keep words that only contain those letters unchanged.
							expressionString = expression.CustomCondition.Replace($" {Labels.And.ToUpper()} ", " AND ").Replace($" {Labels.Or.ToUpper()} ", " OR ");
						}
					}
					else
					{
						// The enum name of ConditionType is the separator, so parts Age>18 and
						// Gender=1 with a type named And give Age>18 And Gender=1, which the
						// upper-casing below turns into AGE>18 AND GENDER=1.
						expressionString = string.Join(string.Format(" {0} ", expression.ConditionType), results.Where(x => !string.IsNullOrWhiteSpace(x)));
					}

					// Upper-casing comes before the free-text rewrite so that a separator in any
					// letter case matches " AND ".
					expressionString = expressionString.ToUpper();

					if (isFreeTextExpression)
					{
						// In free-text mode AND joins become X, so names Age and Gender joined by
						// And end as AGE X GENDER.
						expressionString = expressionString.Replace(" AND ", " X ");
					}
				}
			}

			return expressionString;
		}

		/// <summary>
		/// Any operator not listed falls back to "=".
		/// </summary>
		private string TranslateOperator(QuotaOperatorType operatorType)
		{

			switch (operatorType)
			{
				case QuotaOperatorType.Equals:
					return "=";
				case QuotaOperatorType.NotEqual:
					return "<>";
				case QuotaOperatorType.Greater:
					return ">";
				case QuotaOperatorType.GreaterEqual:
					return ">=";
				case QuotaOperatorType.Less:
					return "<";
				case QuotaOperatorType.LessEqual:
					return "<=";
				default:
					return "=";
			}
		}

		/// <summary>
		/// Returns null, not an empty sequence, when expression is blank. The project's default
		/// language from the questionnaire goes to the parser with the requested language.
		/// </summary>
		public IEnumerable<StratumCriterionDTO> GenerateMultipleStrata(string expression, IList<MultiModeVariableDTO> variables, string language)
		{
			IEnumerable<StratumCriterionDTO> results = null;
			if (!string.IsNullOrWhiteSpace(expression))
			{
				// --- Parse the expression ---
				string resultMessage;

				string defaultLang = DataContext.Current.Questionnaire[ProjectId].GetDefaultLanguage();
				var parser = new ProjectQuotaExpressionParser(expression, variables, language, defaultLang);
				// Syntax is checked first, and a failure becomes an InvalidCriterionException
				// carrying the parser's message.
				if (!parser.ValidateQuotaSyntax(out resultMessage))
				{
					throw new InvalidCriterionException(resultMessage);
				}

				// Each generated row becomes a DTO from its Criterion, Label and Variables
				// columns. Convert.ToString turns a DBNull cell into an empty string, and the
				// Select is deferred until the caller enumerates.
				results = parser.GenerateQuotaStata(out resultMessage).AsEnumerable().Select(s => new StratumCriterionDTO
				{
					Criterion = Convert.ToString(s["Criterion"]),
					Label = Convert.ToString(s["Label"]),
					Variables = Convert.ToString(s["Variables"])
				});
			}

			return results;
		}
		
		public bool IsNeedCalculateQuotas(string questionName)
		{
			var url = $"projects/{ProjectId}/stratas/calculate?questionName={questionName}";
			var resultJson = CommandCenterProxy.ExecuteGetRequest(url, Token);

			if (string.IsNullOrEmpty(resultJson))
				return false;

			// The body must be text that bool.Parse accepts, such as true or false; anything else
			// throws FormatException, while an empty body gives false.
			return bool.Parse(resultJson);
		}

		public IEnumerable<ScheduleDTO> GetSchedules()
		{
			var url = $"projects/{ProjectId}/stratas/schedules";
			var resultJson = CommandCenterProxy.ExecuteGetRequest(url, Token);
			
			if (string.IsNullOrEmpty(resultJson))
				return Enumerable.Empty<ScheduleDTO>();

			return JsonConvert.DeserializeObject<IEnumerable<ScheduleDTO>>(resultJson);
		}

		public DataTableResultDTO GetSchedules(DataTableParamsDTO tableParams)
		{
			var url = $"projects/{ProjectId}/stratas/schedules";
			return CommandCenterProxy.ExecuteDataTableRequest<ScheduleDTO>(url, Token, tableParams);
		}

		public ScheduleDTO GetSchedule(int scheduleId)
		{
			var url = $"projects/{ProjectId}/stratas/schedules/{scheduleId}";
			var resultJson = CommandCenterProxy.ExecuteGetRequest(url, Token);

			if (string.IsNullOrEmpty(resultJson))
				return new ScheduleDTO();

			return JsonConvert.DeserializeObject<ScheduleDTO>(resultJson);
		}

		public void CopySchedules(int sourceId)
		{

			var realURL = string.Format("projects/{0}/stratas/schedules/copy?sourceId={1}", ProjectId,  sourceId);
			CommandCenterProxy.ExecutePutRequest(realURL, Token);
		}
		public void DeleteSchedule(int scheduleId)
		{
			var url = $"projects/{ProjectId}/stratas/schedules/{scheduleId}";
			CommandCenterProxy.ExecuteDeleteRequest(url, Token);
		}

		public int CreateSchedule(ScheduleDTO schedule)
		{
			var url = $"projects/{ProjectId}/stratas/schedules/";
			// The posted schedule is replaced by the one the service returns, and its Id is the
			// result.
			schedule = CommandCenterProxy.ExecutePostRequest(url, Token, schedule);
			return schedule.Id;
		}
		public void UpdateSchedule(ScheduleDTO schedule)
		{
			var url = $"projects/{ProjectId}/stratas/schedules/{schedule.Id}";
			CommandCenterProxy.ExecutePutRequest(url, Token, schedule);
		}

		/// <summary>
		/// The server returns the page for the user or group; a status quick filter is then applied
		/// in memory to that page only.
		/// </summary>
		public DataTableResultDTO GetInterviewersQuotas(DataTableParamsDTO tableParams, string userOrGroup, int userOrGroupId)
		{
			var url = $"projects/{ProjectId}/interviewers/{userOrGroupId}/quotas?userOrGroup={userOrGroup}";
			DataTableResultDTO result = this.CommandCenterProxy.ExecuteDataTableRequest<InterviewerQuotaDTO>(url, Token, tableParams);

			if (tableParams.QuickFilter != null && tableParams.QuickFilter.ContainsKey("status"))
			{
				// The quick-filter value is unboxed straight to int, so it must hold a boxed int
				// and is compared with the numeric value of each row's StatusEnum.
				int status = (int)tableParams.QuickFilter["status"];
				result.Data = result.Data.Cast<InterviewerQuotaDTO>().Where(x => (int)x.StatusEnum == status);
			}

			return result;
		}

		public IEnumerable<UserGroupDTO> GetQuotasInterviewers()
		{
			var url = $"projects/{ProjectId}/quotas/interviewers";
			var resultJson = CommandCenterProxy.ExecuteGetRequest(url, Token);

			if (string.IsNullOrEmpty(resultJson))
				return Enumerable.Empty<UserGroupDTO>();

			return JsonConvert.DeserializeObject<IEnumerable<UserGroupDTO>>(resultJson);
		}
		public InterviewerQuotaDTO GetInterviewerQuota(int interviewerId, int quotaId)
		{
			var url = $"projects/{ProjectId}/interviewers/{interviewerId}/quotas/{quotaId}";
			var resultJson = CommandCenterProxy.ExecuteGetRequest(url, Token);

			if (string.IsNullOrEmpty(resultJson))
				return new InterviewerQuotaDTO();

			return JsonConvert.DeserializeObject<InterviewerQuotaDTO>(resultJson);
		}

		/// <summary>
		/// Sends one PUT per item in order through UpdateInterviewerQuota, so an exception stops
		/// the loop and leaves earlier items already saved.
		/// </summary>
		public void UpdateInterviewerQuotas(IEnumerable<InterviewerQuotaDTO> interviewerQuotas)
		{
			foreach (var interviewerQuota in interviewerQuotas)
				this.UpdateInterviewerQuota(interviewerQuota);
		}

		public void UpdateInterviewerQuota(InterviewerQuotaDTO interviewerQuota)
		{
			// The DTO's Id is used as the interviewer id in the path, next to its QuotaId.
			var url = $"projects/{ProjectId}/interviewers/{interviewerQuota.Id}/quotas/{interviewerQuota.QuotaId}";
			CommandCenterProxy.ExecutePutRequest(url, Token, interviewerQuota);
		}

		public string ImportInterviewersQuotasFromCSV(ImportInterviewerQuotaParamsDTO paramDTO)
		{
			var url = $"projects/{ProjectId}/interviewers/import";

			return CommandCenterProxy.ExecutePutRequest<ImportInterviewerQuotaParamsDTO, string>(url, Token, paramDTO);
		}

		public void CopyInterviewerQuotas(int sourceInterviewerId, int interviewerId)
		{
			// Copies the quotas of sourceInterviewerId onto interviewerId with a body-less PUT.
			var url = $"projects/{ProjectId}/interviewers/{sourceInterviewerId}/quotas/interviewer/{interviewerId}/copy";

			CommandCenterProxy.ExecutePutRequest(url, Token);
		}
	}
}
