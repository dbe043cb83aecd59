using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.SurveyEngine;
using Evsano.Model.SAT.Enums;
using Torrira.SurveyEngine.BLL.QuestionnaireManagement;

namespace Torrira.SurveyEngine.Web {
	/// <summary>
	/// Enumerate answers set on the page
	/// </summary>
	public class PageAnswers : IEnumerable<Answer> {
		private PageDefinition pageDefinition;
		private ITimeZoneProvider timeZoneProvider;
		private List<Answer> answers;
		private IEnumerable<IControlDataProvider> providerCache;

		/// <summary>
		/// Page answers constructor
		/// </summary>
		/// <param name="pageDefinition"></param>
		/// <param name="timeZoneProvider"></param>
		public PageAnswers(PageDefinition pageDefinition, ITimeZoneProvider timeZoneProvider) {
			this.pageDefinition = pageDefinition;
			this.timeZoneProvider = timeZoneProvider;
		}

		/// <summary>
		/// Get answer enumerator
		/// </summary>
		/// <returns>answer enumerator</returns>
		public IEnumerator<Answer> GetEnumerator() {
			// Answers are extracted once and cached; after an invalid flow execution the page
			// yields no answers.
			if (this.answers == null) {
				if (!BLL.Context.RespondentContext.Current.InvalidFlowExecutionOccured) {
					this.answers = ExtractAnswers();
				} else {
					this.answers = new List<Answer>();
				}
			}
			return this.answers.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator() {
			return this.GetEnumerator();
		}

		/// <summary>
		/// Extract answers.
		/// </summary>
		protected virtual List<Answer> ExtractAnswers() {
			var answers = new Dictionary<int, Answer>();

			if (pageDefinition != null) {
				foreach (PageQuestion question in pageDefinition.Questions) {
					IControlDataProvider provider = ControlDataProviderFactory.Get(this.pageDefinition, question, this.timeZoneProvider);
					ISurveyControl control = BLL.Context.RenderingProvider.Instance.Engine.GetSurveyControl(provider);

					foreach (Evsano.API.Entities.IVariable variable in question.DataQuestion.Variables) {
						#region exclude open end textbox answers
						// Secured temporary variables are always skipped; open ends are kept only
						// for Specify Other questions with an open end and a posted answer.
						if (variable.VariableTypeEnum == Evsano.API.Enums.VariableType.OpenEnd || variable.IsSecuredTemporaryVariable) {
							if (variable.VariableTypeEnum != Evsano.API.Enums.VariableType.OpenEnd) {
								continue;
							}

							if (variable.Question?.Type?.Name != "SpecifyOther" || !variable.HasOpenEnd || GetAnswer(control, variable) is null) {
								continue;
							}
						}
						#endregion

						// A variable with no posted answer gets an empty answer so every variable
						// id gets an entry.
						var answer = GetAnswer(control, variable) ?? new Answer(variable.Id, variable.Name, this.pageDefinition.Matrix, false);
						answer.HasValueChanged = this.HasValueChanged(answer);
						answer.QuestionType = variable.Question.Type.Id;
						answer.MaxMention = variable.MaxMention;
						SurveyHttpContext.Current.RespondentDataProvider.SetAnswer(answer, false);

						// Add throws if a variable id occurs twice on the page.
						answers.Add(variable.Id, answer);
					}
				}

				foreach (PageQuestion pageQuestion in pageDefinition.Questions) {
					if (pageQuestion.IsSkipped) {
						foreach (var variable in pageQuestion.DataQuestion.Variables.Where(x => x.VariableTypeEnum != Evsano.API.Enums.VariableType.OpenEnd)) {
							// Skipped questions have their non open-end answers cleared,
							// overriding whatever the form posted.
							var answer = answers[variable.Id];
							answer.MaxMention = variable.MaxMention;
							answer.ClearMentions();
							BLL.Context.RespondentContext.Current.ClientSideTrackedAnswers.AddOrUpdate(answer, false);
							SurveyHttpContext.Current.RespondentDataProvider.SetAnswer(answer, false);
						}
					}
				}

				AutoAnswersManager.ExtractAnswers();
			}

			return answers.Values.ToList();
		}

		/// <summary>
		/// Check if answer value has changed
		/// </summary>
		/// <param name="answer">answer to check</param>
		/// <returns>true if value is different from value stored in session</returns>
		protected virtual Boolean HasValueChanged(Answer answer) {
			Answer storeAnswer = SurveyHttpContext.Current.RespondentDataProvider.GetAnswer(answer.VariableName, answer.Matrix);
			// A change flag already set in the store stays set, so a value changed earlier in the
			// session is still reported as changed.
			return (storeAnswer?.HasValueChanged ?? false) || !answer.Equals(storeAnswer);
		}

		/// <summary>
		/// Extract answer of the control for the variable passed in argument
		/// </summary>
		/// <param name="control"></param>
		/// <param name="variable"></param>
		/// <returns></returns>
		protected virtual Answer GetAnswer(ISurveyControl control, IVariable variable) {
			return control.GetAnswer(variable);
		}

		/// <summary>
		/// Get all providers for page question.
		/// </summary>
		/// <returns></returns>
		public IEnumerable<IControlDataProvider> GetQuestionProviders() {
			if (providerCache == null) {
				// The query is deferred, so each enumeration creates fresh providers even though
				// the query itself is cached.
				providerCache = from q in pageDefinition.Questions
								where !q.IsSkipped
								select ControlDataProviderFactory.Get(pageDefinition, q, timeZoneProvider);
			}
			return providerCache;
		}
	}
}
