/*
 * Builds the display-order record for one survey page: the block and question randomization
 * positions, and the on-screen positions of variables and randomized choices. The constructor only
 * stores the project, data manager, session, page and page questions, and CalcutatePositions does
 * all the work. It seeds a running display position and a randomization counter from the last
 * displayed page when that page continues the current one. It then walks the page's questions in
 * order, and finally stores the running position on the context's current page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evsano.API.SurveyEngine;
using Torrira.SurveyEngine.BLL.Context;
using Torrira.SurveyEngine.BLL.SessionManagement;

namespace Torrira.SurveyEngine.BLL.QuestionnaireManagement
{
	public class QuestionDisplayOrderCalculator
	{
		private readonly IProject project;
		private readonly IRespondentDataManager dataManager;
		private readonly IRespondentSession respondentSession;
		private readonly PageDefinition currentPage;
		private readonly IEnumerable<Evsano.API.IControlDataProvider> currentPageQuestions;

		public QuestionDisplayOrderCalculator(IProject project, IRespondentDataManager dataManager, IRespondentSession respondentSession, PageDefinition currentPage, IEnumerable<Evsano.API.IControlDataProvider> currentPageQuestions)
		{
			this.currentPage = currentPage;
			this.dataManager = dataManager;
			this.respondentSession = respondentSession;
			this.project = project;
			this.currentPageQuestions = currentPageQuestions;
		}

		public RespondentDisplayOrder CalcutatePositions()
		{
			var result = new RespondentDisplayOrder(this.currentPage.Matrix);
			var flow = this.project.QuestionnaireFlow.QuestionnaireSequence;

			RespondentPage lastDisplayedPage = this.respondentSession.DisplayedPages.GetLastPage();
			var currentBlock = flow.GetSequenceBlock(this.currentPage.BlockId);
			var currentPageIsRandomized = this.IsRandomized(currentBlock);

			SequenceElement previousParent = null;
			Int32 relativePosition = 0;
			Int32 relativeRandomizationPosition = 0;

			if (lastDisplayedPage != null)
			{
				var isSameBlock = lastDisplayedPage.BlockId == this.currentPage.BlockId;
				var isSameParent = flow.GetSequenceBlock(lastDisplayedPage.BlockId).Parent == currentBlock.Parent;

				// Numbering carries on from the last page only when that page used the same matrix
				// and was in the same block or under the same parent; otherwise both counters
				// start at 0.
				if (lastDisplayedPage.Matrix == currentPage.Matrix && (isSameBlock || isSameParent))
				{
					var lastQuestionId = lastDisplayedPage.QuestionIds.Last();
					var lastQuestion = flow.GetSequenceQuestion(lastQuestionId);

					// When the last page ended inside a randomized group, that group is
					// remembered, so questions of the same group here keep counting from the
					// stored randomization position.
					if (this.IsRandomized(lastQuestion))
					{
						previousParent = lastQuestion.Parent;

						if (this.project.Settings.SaveRespondentRandomizationPosition)
						{
							relativeRandomizationPosition = this.dataManager.GetRespondentQuestionRandomizationPosition(this.respondentSession.RespondentId, lastQuestionId, this.currentPage.Matrix);
						}
					}

					// The in-session LastDisplayOrder is preferred, and the stored position is
					// fetched from the data manager only when the page carries none.
					if (lastDisplayedPage.LastDisplayOrder.HasValue)
					{
						relativePosition = lastDisplayedPage.LastDisplayOrder.Value;
					}
					else
					{
						relativePosition = this.dataManager.GetRespondentQuestionDisplayOrderPosition(this.respondentSession.RespondentId, lastQuestionId, this.currentPage.Matrix);
					}
				}

				// A randomized block entered from another block follows the last block when they
				// share a parent, so a stored position 2 gives 3. Under a different parent it
				// starts again at 1.
				if (this.project.Settings.SaveRespondentRandomizationPosition & currentPageIsRandomized && !isSameBlock)
				{
					if (isSameParent)
					{
						var relativeBlockRandomizationPosition = this.dataManager.GetRespondentBlockRandomizationPosition(this.respondentSession.RespondentId, lastDisplayedPage.BlockId, this.currentPage.Matrix);

						result.BlockRandomization = new BlockRandomization(this.currentPage.BlockId, relativeBlockRandomizationPosition + 1);
					}
					else
					{
						result.BlockRandomization = new BlockRandomization(this.currentPage.BlockId, 1);
					}
				}
			}
			else
			{
				// No page has been shown yet, so a randomized block starts at position 1 and both
				// counters stay at 0.
				if (this.project.Settings.SaveRespondentRandomizationPosition)
				{
					if (currentPageIsRandomized)
					{
						result.BlockRandomization = new BlockRandomization(this.currentPage.BlockId, 1);
					}
				}
			}

			foreach (var question in this.currentPageQuestions)
			{
				var questionId = question.GetQuestionId();
				var sequenceQuestion = flow.GetSequenceQuestion(questionId);

				// Check if Randomized Question.
				var isQuestionRandomized = this.IsRandomized(sequenceQuestion);
				if (isQuestionRandomized)
				{
					// New group
					if (previousParent == null || previousParent != sequenceQuestion.Parent)
					{
						// A question from a group other than the last one seen restarts the
						// randomization count, which becomes 1 after the increment below. The
						// running position also restarts unless the whole page is randomized.
						if (this.project.Settings.SaveRespondentRandomizationPosition)
						{
							relativeRandomizationPosition = 0;
						}

						if (!currentPageIsRandomized)
						{
							relativePosition = 0;
						}

						previousParent = sequenceQuestion.Parent;
					}

					if (this.project.Settings.SaveRespondentRandomizationPosition)
					{
						++relativeRandomizationPosition;

						result.QuestionRandomizations.Add(new QuestionRandomization(questionId, relativeRandomizationPosition));
					}
				}

				// Save Variables Positions
				var variables = question.GetVariables().ToArray();
				if (variables.Length > 0)
				{
					var areVariablesRandomized = this.AreVariablesRandomized(question);
					// Variables with their own randomization are numbered from 1 when neither the
					// page nor the question is randomized.
					if (!currentPageIsRandomized && !isQuestionRandomized && areVariablesRandomized)
					{
						relativePosition = 0;
					}

					for (var index = 0; index < variables.Length; index++)
					{
						var variable = variables[index];
						// A variable's order is recorded only under some randomization, but the
						// running position still advances for every variable.
						if (currentPageIsRandomized | isQuestionRandomized | areVariablesRandomized)
						{
							result.Variables.Add(new VariableDisplayedOrder
							{
								VariableName = variable.Name,
								Position = RespondentContext.Current.Project.QuestionnaireFlow.QuestionnaireSequence.GetVariablePosition(variable.Name),
								RelativePosition = relativePosition + index + 1
							});
						}

						// Variable randomization positions are 1-based within the question and
						// ignore the running position.
						if (this.project.Settings.SaveRespondentRandomizationPosition & areVariablesRandomized)
						{
							result.VariableRandomizations.Add(new VariableRandomization(variable.Name, (index + 1)));
						}

						// Save Choices Positions
						if (variable.ChoiceListId.HasValue && question.IsChoicesRandomized(variable))
						{
							// Choices are numbered 1 upward in the order GetChoices returns them,
							// and each choice's own Position is kept beside that number.
							var choices = question.GetChoices(variable.ChoiceListId.Value).ToArray();
							for (var i = 1; i <= choices.Length; i++)
							{
								var choice = choices[i - 1];
								result.Choices.Add(new ChoiceDisplayedOrder
								{
									VariableName = variable.Name,
									ChoiceCode = choice.Value,
									Position = choice.Position,
									RelativePosition = i,
								});
							}
						}
					}

					// For example, starting from 5, a question with 3 variables takes 6 to 8 and
					// leaves 8, so a following question with 2 variables takes 9 and 10.
					relativePosition += variables.Length;
				}
			}

			// The final running position goes into LastDisplayOrder, the same kind of value read
			// from the last displayed page at the start of this method.
			RespondentContext.Current.CurrentPage.LastDisplayOrder = relativePosition;

			return result;
		}

		/// <summary>
		/// This returns true only when the element's direct parent is a group that has a
		/// Randomization.
		/// </summary>
		private Boolean IsRandomized(SequenceElement sequenceElement)
		{
			var group = sequenceElement.Parent as SequenceElementGroup;

			return group != null && group.Randomization != null;
		}

		/// <summary>
		/// A non-zero row, column or variable pattern means the variables are randomized, and a
		/// missing setting reads as 0.
		/// </summary>
		private Boolean AreVariablesRandomized(Evsano.API.IControlDataProvider provider)
		{
			// ROW
			if (provider.GetSetting<Byte?>("RowRandomizationPattern").GetValueOrDefault() == 0)
			{
				// COLUMN
				if (provider.GetSetting<Byte?>("ColumnRandomizationPattern").GetValueOrDefault() == 0)
				{
					// VARIABLE
					if (provider.GetSetting<Byte?>("VariableRandomizationPattern").GetValueOrDefault() == 0)
					{
						// No Randomisation
						return false;
					}
				}
			}

			// Randomisation present
			return true;
		}
	}
}
