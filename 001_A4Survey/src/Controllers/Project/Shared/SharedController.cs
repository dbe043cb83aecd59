/*
 * Serves shared project screens. Two actions return views built from their query parameters, and
 * the rest return JSON read through MultiModeContext.Current. Most question endpoints first look
 * up the project by id and then query its DefaultQuestionnaireId, so they depend on that project
 * existing. Question lists are narrowed by flag parameters and, in some endpoints, by the user's
 * PII access or a selection string. Grid endpoints pass their results through DataTableHelper and
 * wrap them in JsonNetGridActionResult, while the other endpoints use JsonNetActionResult. The
 * only per-request state read is the context and Session.Language.
 */
using Evsano.API.DTO;
using Evsano.API.MultiMode.DTO;
using Evsano.API.Projects;
using Evsano.API.Projects.DTO;
using Evsano.Data;
using Evsano.Data.DataGrid;
using A4Survey.Areas.Project.Models;
using A4Survey.Areas.Projects.Models;
using A4Survey.Helpers;
using A4Survey.Results;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace A4Survey.Controllers.Project.Shared
{
	public class SharedController : Controller
	{
		public SharedController()
		{
		}

		#region SelectProject
		/// <summary>
		/// A null, empty or whitespace title falls back to the SelectProject resource title; the
		/// other arguments go into the model unchanged.
		/// </summary>
		public ActionResult SelectProject(string title, int hideProjectId, string confirmDialogResources = "", bool showRoleOnly = false)
		{
			var model = new SelectProjectModel
				{
					Title = string.IsNullOrWhiteSpace(title) ? Resources.Titles.SelectProject : title,
					HideProjectId = hideProjectId,
					ConfirmDialogResources = confirmDialogResources,
					ShowRoleOnly = showRoleOnly
				};

			return View(model);
		}
		#endregion

		#region QuestionsSelector
		public ActionResult QuestionsSelector(
			int projectId,
			string questions = null,
			bool showSystemVariables = false,
			int limitRowCount = 10,
			bool showFilters = false,
			OpenEndQuestionIncludeType openEndsIncludedType = OpenEndQuestionIncludeType.Yes,
			QuestionSelectorType questionSelectorType = QuestionSelectorType.All,
			bool ignorePiiSelectionRestriction = false
			)
		{
			// Copies the selector options into the model without checking them; the view receives
			// the same values the request sent.
			var m = new QuestionsSelectorModel
			{
				ProjectId = projectId,
				Questions = questions,
				ShowSystemVariables = showSystemVariables,
				LimitCount = limitRowCount,
				ShowFilters = showFilters,
				OpenEndsIncludedType = openEndsIncludedType,
				QuestionSelectorType = questionSelectorType,
				IgnorePiiSelectionRestriction = ignorePiiSelectionRestriction
			};

			return View(m);
		}

		public JsonNetActionResult GetLanguages(int projectId)
		{
			// Returns the project's languages as JSON, with no other filtering here.
			var r = MultiModeContext.Current.Project.GetLanguages(projectId);

			return new JsonNetActionResult(r, true, "G");
		}

		public JsonNetActionResult GetMainHeader(string currentController, string currentAction, int projectId)
		{
			// Renders the "_MainHeaderAjax" partial to an HTML string with this controller's
			// context, so the client gets markup inside a JSON response rather than a view.
			var ajaxHeader = AjaxHelpers.RenderRazorViewToString(this.ControllerContext, "_MainHeaderAjax", new MainHeaderModel(currentController, currentAction, projectId));

			return new JsonNetActionResult(ajaxHeader, true, "G");
		}

		public JsonNetActionResult GetQuestionsNames(int projectId, bool includeSystemVariables = false, bool onlyQuestions = false, bool onlySystem = false, bool onlyOpenEnds = false, QuestionSelectorType questionSelectorType = QuestionSelectorType.All, DtsTypes dtsType = DtsTypes.None)
		{
			var project = MultiModeContext.Current.Project.GetProject(projectId);
			// Open ends are included by default. The branches below are checked in priority order:
			// onlySystem wins over onlyOpenEnds, which wins over onlyQuestions. For example,
			// onlySystem=true with onlyQuestions=true forces includeSystemVariables=true, open
			// ends to No and onlyQuestions back to false.
			var includeOpenEnds = OpenEndQuestionIncludeType.Yes;

			// Overwrite the default values based on requested type of data
			if (onlySystem)
			{
				includeOpenEnds = OpenEndQuestionIncludeType.No;
				includeSystemVariables = true;
				onlyQuestions = false;
			}
			else if (onlyOpenEnds)
			{
				includeOpenEnds = OpenEndQuestionIncludeType.Only;
				includeSystemVariables = false;
				onlyQuestions = false;
			}
			else if (onlyQuestions)
			{
				includeOpenEnds = OpenEndQuestionIncludeType.No;
				includeSystemVariables = false;
			}

			// The adjusted flags and the original onlySystem value are all passed on, so the
			// questionnaire query sees the overridden combination.
			var variables = MultiModeContext.Current.Questionnaire.GetVariableNames(project.DefaultQuestionnaireId, includeSystemVariables, includeOpenEnds, questionSelectorType, onlyQuestions, onlySystem, projectId, false, dtsType);

			//Show variable names if respondent has pii access and show only question names if lack of respondent's pii access
			if (!MultiModeContext.Current.Security.CanReadPII())
			{
				// Applied after the query, so users who cannot read PII get the list without
				// personal-information variables; only names are returned.
				variables = variables.Where(n => n.IsPersonalInformation == false);
			}

			var r = variables.Select(x => x.Name);
			return new JsonNetActionResult(r, true, "G");
		}

		/// <summary>
		/// Retrieves the project's questions with their bare-minimum accompanying properties
		/// </summary>
		/// <param name="projectId"></param>
		/// <param name="tableParams"></param>
		/// <returns></returns>
		public JsonNetActionResult GetQuestions(int projectId, DataTableParamsDTO tableParams, bool includeSystemVariables = false, bool onlyQuestions = false, bool onlySystem = false,
														bool onlyOpenEnds = false, QuestionSelectorType questionSelectorType = QuestionSelectorType.All,
														bool ignorePiiSelectionRestriction = false, DtsTypes dtsType = DtsTypes.None)
		{
			/* Parameters of note
			 *	tableParams.selected -> We need to exclude any previously selected questions
			 */
			var project = MultiModeContext.Current.Project.GetProject(projectId);
			// Differs from GetQuestionsNames: onlyQuestions is checked before onlyOpenEnds, and
			// onlySystem is not a branch here but a later IsSystem filter. Both only-flags are
			// passed to GetVariables as false.
			var includeOpenEnds = OpenEndQuestionIncludeType.Yes;

			// Overwrite th default values based on requested type of data
			if (onlyQuestions)
			{
				includeOpenEnds = OpenEndQuestionIncludeType.No;
				includeSystemVariables = false;
			}
			else if (onlyOpenEnds)
			{
				includeOpenEnds = OpenEndQuestionIncludeType.Only;
				includeSystemVariables = false;
			}

			var variables = MultiModeContext.Current.Questionnaire.GetVariables(project.DefaultQuestionnaireId, Session.Language, includeSystemVariables,
																				 includeOpenEnds, questionSelectorType, false, false, projectId, false, dtsType);

			// Filters the already-fetched list, so with includeSystemVariables false this can
			// leave nothing.
			if (onlySystem)
				variables = variables.Where(x => x.IsSystem);

			// Exclude any questions that are already selected/are hidden
			if (!string.IsNullOrWhiteSpace(tableParams.Selected))
			{
				// Selected is a comma-separated list where each entry is wrapped in single quotes,
				// such as "'Q1','Q2'". Entries are compared with the quoted Name or Alias, so an
				// unquoted entry matches nothing.
				var selectedQuestions = tableParams.Selected.Split(',');

				if (selectedQuestions.Any())
				{
					// Used when performing the selection
					if (tableParams.ExcludeSelected)
					{
						// ExcludeSelected=true drops every variable whose name or alias is listed;
						// false keeps only those variables.
						variables = variables.Where(x => !selectedQuestions.Contains($"'{x.Name}'") && !selectedQuestions.Contains($"'{x.Alias}'"));
					}
					// Used when displaying previously selected values
					else
					{
						variables = variables.Where(x => selectedQuestions.Contains($"'{x.Name}'") || selectedQuestions.Contains($"'{x.Alias}'"));
					}
				}
			}

			// Numbers the filtered variables 1, 2, 3… in their current order, so sorting the grid
			// by QuestionNumber keeps the questionnaire order.
			int sortCounter = 1;
			foreach (var variable in variables)
			{
				variable.QuestionNumber = sortCounter;
				sortCounter++;
			}
			return new JsonNetGridActionResult
			(
				DataTableHelper.GetDataTableResult(tableParams, variables.AsQueryable(), true, "QuestionNumber", true),
				true,
				"g"
			);
		}
		public JsonNetActionResult GetQuestionsForAutoComplete(int projectId, bool includeSystemVariables = false, bool mustHaveChoices = false)
		{
			var project = MultiModeContext.Current.Project.GetProject(projectId);
			var variables = MultiModeContext.Current.Questionnaire.GetVariableNames(project.DefaultQuestionnaireId, includeSystemVariables, OpenEndQuestionIncludeType.Yes, QuestionSelectorType.All);

			// When mustHaveChoices is false the condition passes every variable; when true only
			// variables with ChoiceCount above zero stay. Name is used for both value and label.
			var r = variables
				.Where(x => !mustHaveChoices || x.ChoiceCount > 0)
				.Select(x => new ValueLabelDTO<string>(
						x.Name,
						x.Name
				)).ToArray();
			return new JsonNetActionResult(r, true, "G");
		}

		public JsonNetActionResult GetQuestionsCodes(int projectId, string questionsName)
		{
			var codes = new Dictionary<string, IEnumerable<Evsano.API.MultiMode.DTO.MultiModeChoiceDTO>>();
			// A null or blank questionsName returns an empty dictionary without looking up the
			// project.
			if (!string.IsNullOrWhiteSpace(questionsName))
			{
				var project = MultiModeContext.Current.Project.GetProject(projectId);
				// Each comma-separated name becomes a dictionary key. Dictionary.Add throws on a
				// repeated key, so input like "Q1,Q1" fails the request.
				var names = questionsName.Split(',');
				foreach (var questionName in names)
				{
					var choices = MultiModeContext.Current.Questionnaire.GetVariableChoices(project.DefaultQuestionnaireId, questionName, "");
					codes.Add(questionName, choices);
				}
			}
			return new JsonNetActionResult(codes, true, "G");
		}

		public JsonNetGridActionResult GetQuestionCodes(int projectId, string questionName)
		{
			// Delegates to the private overload, passing the session language.
			return new JsonNetGridActionResult(GetQuestionCodes(projectId, questionName, Session.Language), true, "g");
		}


		private IEnumerable<Evsano.API.MultiMode.DTO.MultiModeChoiceDTO> GetQuestionCodes(int projectId, string questionName, string language)
		{
			var project = MultiModeContext.Current.Project.GetProject(projectId);
			IEnumerable<Evsano.API.MultiMode.DTO.MultiModeChoiceDTO> choices = Enumerable.Empty<Evsano.API.MultiMode.DTO.MultiModeChoiceDTO>();
			// Returns an empty sequence instead of querying when the project is not found or the
			// name is blank.
			if (project != null && !string.IsNullOrWhiteSpace(questionName))
			{
				choices = MultiModeContext.Current.Questionnaire.GetVariableChoices(project.DefaultQuestionnaireId, questionName, "");
			}

			return choices;
		}

		public JsonNetGridActionResult GetQuestionnaireQuestions(int projectId, DataTableParamsDTO tableParams)
		{
			var questions = MultiModeContext.Current.Project.GetQuestionnaireQuestions(projectId);

			DataTableResultDTO result;
			// With no questions, the result is built by hand, echoing tableParams.Echo with empty
			// data instead of going through DataTableHelper.
			if (questions.Any())
			{
				result = DataTableHelper.GetDataTableResult(tableParams, questions.AsQueryable(), true, "Id", true);
			}
			else
			{
				result = new DataTableResultDTO
				{
					Echo = tableParams.Echo,
					Data = Enumerable.Empty<Evsano.API.MultiMode.DTO.QuestionDTO>()
				};
			}

			return new JsonNetGridActionResult(result, true, "g");
		}
		#endregion
	}
}
