/*
 * Builds a JSON summary of the current respondent's stored answers, nested as question, variable,
 * answer and mention. GetJson reads answers through the current RespondentContext data provider
 * and resolves each requested variable through the project's questionnaire data provider. It fills
 * the private Summary classes, which serve only as the serialization shape. Question text,
 * variable labels and choice text are taken in the respondent's language with HTML tags stripped.
 * The result is an empty string when there is no data provider or no answer collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evsano.Data;
using Evsano.Framework;
using Torrira.SurveyEngine.BLL;
using Torrira.SurveyEngine.BLL.QuestionnaireManagement;
using Torrira.SurveyEngine.BLL.Context;
using Newtonsoft.Json;
using Evsano.API.Entities;
using Evsano.API.SurveyEngine;
using Evsano.Utilities;
using Evsano.API;
using Evsano.API.Enums;

namespace Torrira.SurveyEngine.BLL.Recalls
{
	public class RespondentResponses
	{
		/// <summary>
		/// Used for the questionnaire data provider; it must be set before GetJson.
		/// </summary>
		public IProject Project { get; set; }
		/// <summary>
		/// Its Language selects every text in the summary, so it must be set before GetJson.
		/// </summary>
		public ISurveyRespondent Respondent { get; set; }

		#region Summary classes
		private class Summary
		{
			public IEnumerable<SummaryQuestion> Questions { get; set; }
		}
		private class SummaryQuestion
		{
			public string Name { get; set; }
			public string Text { get; set; }
			public string Type { get; set; }
			public bool IsSingleVariable { get; set; }
			public IList<SummaryVariable> Variables { get; set; }

			public SummaryQuestion() { Variables = new List<SummaryVariable>(); }
		}
		private class SummaryVariable
		{
			public string Name { get; set; }
			public string Text { get; set; }
			public string Type { get; set; }
			public string DataType { get; set; }
			public int MaxMention { get; set; }
			public IList<SummaryAnswer> Answers { get; set; }

			public SummaryVariable() { Answers = new List<SummaryAnswer>(); }
		}
		private class SummaryAnswer
		{
			public int Matrix { get; set; }
			public IList<SummaryMention> Mentions { get; set; }

			public SummaryAnswer() { Mentions = new List<SummaryMention>(); }
		}
		private class SummaryMention
		{
			public int Mention { get; set; }
			public string ChoiceText { get; set; }
			public string ChoiceImage { get; set; }
			public string Value { get; set; }
			public string OpenEnd { get; set; }
		}
		#endregion

		public RespondentResponses(IProject project, ISurveyRespondent respondent)
		{
			// Init the project
			this.Project = project;

			// Init the respondent
			this.Respondent = respondent;
		}

		public string GetJson(IEnumerable<string> variableNames)
		{
			string json = string.Empty;

			// Retrieve answer from interview
			if (RespondentContext.Current.RespondentDataProvider != null)
			{
				AnswerCollection answers = RespondentContext.Current.RespondentDataProvider.GetAnswers(0);
				// A null collection leaves the result empty. A null or empty name list selects
				// every answered variable.
				if (answers != null)
				{
					// Retrieve all variable from answer collection. If there is a variable id selection, we just retrieve it
					if (variableNames == null || variableNames.Count() == 0)
						variableNames = answers.Keys.ToArray();

					// Retrieve the questionnaire data provider
					IQuestionnaireDataProvider provider = this.Project.GetQuestionnaireDataProvider();

					// Question summary buffer
					IDictionary<string, SummaryQuestion> questions = new Dictionary<string, SummaryQuestion>();

					// Foreach variable to read
					foreach (string variableName in variableNames.Distinct().Select(v => v.ToUpper()))
					{
						// Get the variable
						IVariable variable = provider.GetVariable(variableName);
						// Unknown names and helper variables are left out of the summary.
						if (variable != null && variable.VariableTypeEnum != VariableType.Helper)
						{
							// Get the question of the variable
							IQuestion question = variable.Question;
							if (question != null)
							{
								// Get the question summary
								SummaryQuestion currentQuestion;
								// Keyed by question name, so several variables of one question
								// share one question summary.
								if (!questions.TryGetValue(question.Name, out currentQuestion))
								{
									// Create the question summary
									currentQuestion = new SummaryQuestion()
									{
										Name = question.Name,
										Text = Html.StripHtmlTags(question.GetText(Respondent.Language), true, false),
										Type = question.Type.Name,
										IsSingleVariable = question.Type.IsSingleVariable
									};

									// Add the question summary
									questions.Add(question.Name, currentQuestion);
								}

								// Create the summary for the variable
								SummaryVariable currentVariable = new SummaryVariable()
								{
									Name = variableName,
									Text = Html.StripHtmlTags(DataContext.Current.Analyze.GetVariableAdditionalLabel(variable, Respondent.Language), true, false),
									Type = variable.VariableTypeEnum.ToString(),
									DataType = variable.DataTypeEnum.ToString(),
									MaxMention = variable.MaxMention
								};

								// Extract the values of the variable
								if (answers.ContainsKey(variableName))
								{
									// The entry is cast to a SortedList keyed by int, so answers
									// are listed in key order; any other stored type throws.
									foreach (Answer answer in ((SortedList<int, Answer>)answers[variableName]).Values)
									{
										SummaryAnswer currentAnswer = new SummaryAnswer() { Matrix = answer.Matrix };

										// Extract the values
										for (int m = 1; m <= answer.Mentions.Count; m++)
										{
											// Mentions are read by index from 1 to Count, and m is
											// stored as the 1-based mention number.
											Mention mention = answer.Mentions[m];

											// Extract the mention choice text
											string text = null;
											string image = null;
											if (variable.ChoiceList != null)
											{
												// When no choice matches, text and image stay null
												// before being passed to StripHtmlTags.
												IChoice choice = variable.ChoiceList.GetByValue(mention.Value);
												if (choice != null)
												{
													text = choice.GetText(Respondent.Language);
													image = choice.GetTranslatableSetting("ImageUrl", Respondent.Language);
												}
											}

											// Create the summary
											SummaryMention currentMention = new SummaryMention()
											{
												Mention = m,
												ChoiceText = Html.StripHtmlTags(text, true, false),
												ChoiceImage = Html.StripHtmlTags(image, true, false),
												Value = mention.Value,
												OpenEnd = mention.OpenEnd
											};

											// Add the summary mention
											currentAnswer.Mentions.Add(currentMention);
										}

										// Add the answer
										currentVariable.Answers.Add(currentAnswer);
									}
								}

								// Add the variable 
								currentQuestion.Variables.Add(currentVariable);
							}
						}
					}

					//Create the summary
					Summary summary = new Summary();
					// Only questions that gained at least one variable were added, so skipped
					// variables leave no empty question entries.
					summary.Questions = questions.Values;

					// Generate the json
					JsonSerializerSettings settings = new JsonSerializerSettings() { StringEscapeHandling = StringEscapeHandling.EscapeNonAscii };
					json = JsonConvert.SerializeObject(summary, settings);
				}
			}

			return json;
		}
	}
}
