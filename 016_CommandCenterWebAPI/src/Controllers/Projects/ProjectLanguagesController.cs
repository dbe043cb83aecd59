/*
 * Returns the languages set up for a project, each with its id as a string, its code and a name
 * localized into the caller's language, plus a flag for whether the project's questionnaire has a
 * question aliased LANG.
 */
using System.Net;
using System.Net.Http;
using System.Linq;
using CommandCenter.API.Definition.Questionnaires;
using CommandCenter.WebAPI.Filters;
using Torrira.Data;
using Evsano.Framework.Security;

namespace CommandCenter.WebAPI.Controllers.Projects
{
	/// <summary>
	/// Controller Class for Project language
	/// </summary>
	public class ProjectLanguagesController : BaseApiController
	{
		/// <summary>
		///  Get list of languageCode and LanguageId
		/// </summary>
		/// <param name="projectId">Query param of projectId</param>
		/// <returns></returns>
		[HttpResponseContentType(typeof(Languages))]
		[AuthorizeSecurityRole(SecurityRole.Client)]
		public HttpResponseMessage Get(int projectId)
		{
			var  lengList = QuestionnaireManager.GetProjectLanguageCodes(projectId);
			// A null result here means no such question, which sets IsLangQuestionExist to false
			// below.
			var langQuestion= QuestionnaireManager.GetQuestionnaireForProject(projectId).GetQuestionByAlias("LANG");
			// Each row's "text" value is used as the resource key for the language name.
			var resourceManager = Torrira.Service.InternationalService.Instance.RessourceManagerInstance;
			
			var data = new Languages()
            {
				IsLangQuestionExist= langQuestion != null,
				AvailableLanguages = lengList.Rows
					.Cast<System.Data.DataRow>()
					.Select(row => new Language
					{
						Id = row.SafeRead<int>("LangId").ToString(),
						Code = row.SafeRead<string>("LangCode"),
						Name = resourceManager.GetResource(row.SafeRead<string>("text"), CurrentIdentity.Language)
					}).ToArray()
			};
			return Request.CreateResponse(HttpStatusCode.OK,data);
		}
	}
}
