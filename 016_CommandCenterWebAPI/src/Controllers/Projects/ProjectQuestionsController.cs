using System.Linq;
using System.Net;
using System.Net.Http;
using CommandCenter.API.Definition;
using CommandCenter.WebAPI.Filters;
using Evsano.Framework.Security;
using Torrira.Data;
using System.Collections.Generic;

namespace CommandCenter.WebAPI.Controllers.Projects
{
	/// <summary>
	/// Controller class for Project Question
	/// </summary>
	public class ProjectQuestionsController : BaseApiController
	{
		/// <summary>
		/// Get list of questions in projects
		/// </summary>
		/// <param name="projectId">Project Id</param>
		/// <returns></returns>
		[HttpResponseContentType(typeof(IEnumerable<Question>))]
		[AuthorizeSecurityRole(SecurityRole.Client)]
		public HttpResponseMessage Get(int projectId)
		{
			// Only questions with at least one choice are listed; every one is returned with
			// parent 1 as a flat list.
			DBQuestionnaire questionnaire = QuestionnaireManager.GetQuestionnaireForProject(projectId);
			// The counter starts at 1 and is pre-incremented, so the first listed question gets Id
			// 2 and the next gets 3.
			var i = 1;
			// The query is deferred, so ids are assigned when the response is serialized, in
			// QuestionList order.
			var data = questionnaire.Questions.Where(q => q.ChoiceCount > 0).Select(q => new Question()
			{
				Name = q.Alias,
				Id = ++i,
				ParentId = 1
			});

			return Request.CreateResponse(HttpStatusCode.OK, data);
		}
	}
}
