/*
 * Lists one page of the current user's surveys in a folder or the recycle bin, leaving out those
 * the user cannot view. For each remaining survey it reloads the full survey record, builds an
 * encrypted token and link, its custom properties, its creation time in the user's time zone and a
 * pending-changes flag. Each survey costs several further queries for permissions, deploy info and
 * quotas.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http.Description;
using Evsano.API.DTO;
using Evsano.API.WebAPI.Definition;
using Evsano.API.WebAPI.Definition.Survey;
using Evsano.API.WebAPI.Results;
using Evsano.Data;
using Evsano.Framework.Security;
using Evsano.Utilities;
using Evsano.WebAPI.Converters.Survey;
using Evsano.WebAPI.Filters;
using Torrira.SAT.BLL;
using Evsano.Data.Helpers;

namespace Evsano.WebAPI.Controllers.V2 {
	public class UserSurveyController : BaseApiController {
		[ValidationActionFilter]
		[ResponseType(typeof(UserSurveysResult))]
		[AuthorizeSecurityRole(SecurityRole.SurveyAuthor)]
		public HttpResponseMessage Get(PageFilter pageFilter,  int? parentFolderId = null, bool onlyRecycleBin = false) {
			var surveys = new List<Survey>();
			var context = DataContext.Current.Survey;
			var dataSourceParams = new DataTableParamsDTO {
				PageStart = pageFilter.PageStart,
				PageLength = pageFilter.PageLength
			};
			// Paging happens here, before the View check below, so a returned page can hold fewer
			// surveys than PageLength.
			var surveyList = context.GetSurveys(dataSourceParams, CurrentIdentity.UserId, parentFolderId.GetValueOrDefault(), onlyRecycleBin);

			foreach(var survey in surveyList.TData) {
				var user = DataContext.Current.Security;
				// Surveys the user may not view are left out of the result
				// entirely.
				if (!user.HasPermission(Evsano.API.Enums.Security.Permissions.View, survey.Id, CurrentIdentity.UserId))
					continue;

				var surveyDTO = DataContext.Current.Survey.GetSurvey(survey.Id);

				// The same token is returned as Token and embedded in the survey link.
				var surveyToken = Encrypter.GetEncryptedSurveyToken(CurrentIdentity.ClientId, survey.Id);
				var surveyURL = SurveysHelper.GetSurveyURL(surveyDTO.UseS2, survey.Id, CurrentIdentity.ClientId, surveyToken, true);
				var customPropertiesDTO = DataContext.Current.Survey.GetSurveyCustomProperties(surveyDTO.Id);
				var customPropertie = SurveyConverter.ConvertToCustomPropertiesDefinitions(customPropertiesDTO).ToArray();

				// Pending changes are only computed for users who may both modify the questionnaire and
				// deploy the survey; for anyone else PendingChanges stays false and
				// LastModification stays the survey's ModifiedOn.
				bool hasRight = user.HasPermission(Evsano.API.Enums.Security.Permissions.ModifyQuestionnaire, surveyDTO.Id, CurrentIdentity.UserId) && user.HasPermission(Evsano.API.Enums.Security.Permissions.DeploySurvey, surveyDTO.Id, CurrentIdentity.UserId);
				// Users without both rights get the list's ModifiedOn and no pending flag.
				DateTime? lastModification = survey.ModifiedOn;
				bool pendingChanges = false;
				if (hasRight) {
					var deployInfo = (Evsano.Data.DTO.DeployInfoDTO)ContextProvider.SurveyContext.GetDeployInfo(CurrentIdentity.ClientId, surveyDTO.Id, CurrentIdentity.TimeZone);

					if (deployInfo != null) {
						var lastPublishedDate = deployInfo.PublishedDate.Value;
						// With deploy info present, LastModification becomes the questionnaire
						// date and may be null even when ModifiedOn was not.
						lastModification = deployInfo.QuestionnaireLastModificationDate;
						// Changes are pending when any of the four dates is later than the publish
						// date, with null counting as unchanged, or when any quota stratum is
						// outdated; e.g. published 10:00, questionnaire 09:00, theme 11:00 gives
						// true because of the theme.
						pendingChanges = !((deployInfo.QuestionnaireLastModificationDate == null
										|| deployInfo.QuestionnaireLastModificationDate <= lastPublishedDate)
						&& (deployInfo.ThemeLastModificationDate == null || deployInfo.ThemeLastModificationDate <= lastPublishedDate)
						&& (deployInfo.SurveyLastModificationDate == null || deployInfo.SurveyLastModificationDate <= lastPublishedDate)
						&& (deployInfo.QuotaLastModificationDate == null || deployInfo.QuotaLastModificationDate <= lastPublishedDate))
						|| (DataContext.Current.Quota[surveyDTO.Id].GetOutdatedStrataCount() != 0);
					}

				}

				surveys.Add(new Survey() {
					Id = survey.Id,
					Name = survey.Name,
					LastModification = lastModification,
					CustomProperties = customPropertie,
					FolderId = surveyDTO.FolderId,
					Token = surveyToken,
					Link = surveyURL,
					PendingChanges = pendingChanges,
					CreatedOn = TimeZoneInfo.ConvertTimeFromUtc(surveyDTO.CreatedOn.Value,CurrentIdentity.TimeZone),
					Description = surveyDTO.Description,
					Status = surveyDTO.EvaluatedStatusEnum

				});
			}
			var result = new UserSurveysResult() { Surveys = surveys };
			// Returns 200 even when every survey was filtered out, with an empty list.
			return Request.CreateResponse(HttpStatusCode.OK, result);
		}
	}
}
