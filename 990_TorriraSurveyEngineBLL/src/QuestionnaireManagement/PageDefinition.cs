using System;
using System.Collections.Generic;
using Torrira.SurveyEngine.BLL.SessionManagement;
using Torrira.SurveyEngine.BLL.Context;
using Evsano.API.Entities;
using Evsano.API.SAT;
using Evsano.API.Enums;
using System.Linq;

namespace Torrira.SurveyEngine.BLL.QuestionnaireManagement {

    /// <summary>
    /// Defines a page to display
    /// </summary>
    public class PageDefinition {

        private ITheme theme;
        private List<PageQuestion> questions;
        private int matrix;

        /// <summary>
        /// Constructor.
        /// </summary>
        public PageDefinition() {
            this.questions = new List<PageQuestion>();
            // The default matrix is 1. PreviousQuestionsAnswered only considers displayed
            // questions whose Matrix equals this value.
            this.matrix = 1;
        }

        /// <summary>
        /// Gets or sets the language Id of the current navigation state.
        /// </summary>
        public string Language { get; set; }

        /// <summary>
        /// Gets or sets the Block Id of the page displayed.
        /// </summary>
        public int BlockId { get; set; }


        public int Matrix {
            get { return this.matrix; }
            set { this.matrix = value; }
        }

        /// <summary>
        /// Gets or sets the page theme.
        /// </summary>
        public ITheme Theme {
            get { return this.theme; }
            set { this.theme = value; }
        }

        /// <summary>
        /// Gets the page's questions.
        /// </summary>
        public IEnumerable<PageQuestion> Questions {
            get { return this.questions; }
        }

        public IEnumerable<IVariable> Variables {
            get {
                foreach(var pq in this.questions) {
                    // Yields the variables of every question on the page, including skipped ones.
                    foreach(var variable in pq.DataQuestion.Variables) {
                        yield return variable;
                    }
                }
            }
        }

        /// <summary>
        /// Adds a <see cref="PageQuestion"/> to the <see cref="PageDefinition"/>.
        /// </summary>
        /// <param name="question">A <see cref="PageQuestion"/></param>
        public void AddQuestion(PageQuestion question) {
            this.questions.Add(question);
        }

        /// <summary>
        /// Adds multiple <see cref="PageQuestion"/> to the <see cref="PageDefinition"/>.
        /// </summary>
        /// <param name="questions">An enumerable of <see cref="PageQuestion"/></param>
        public void AddQuestions(IEnumerable<PageQuestion> questions) {
            this.questions.AddRange(questions);
        }

        /// <summary>
        /// Removes a <see cref="PageQuestion"/> from the page.
        /// </summary>
        /// <param name="questionId">A question ID</param>
        /// <returns>
        /// True if the <see cref="PageQuestion"/> was removed from the collection, 
        /// false if it could not be found.
        /// </returns>
        public bool RemoveQuestion(int questionId) {
            // Removes every entry with this id, not only the first, and returns true if any entry
            // was removed.
            return RemoveQuestions(question => question.Question.Id == questionId).Count > 0;
        }

        /// <summary>
        /// Removes <see cref="PageQuestion"/> from the page.
        /// </summary>
        /// <param name="predicate">The conditions used to removed the questions</param>
        /// <returns>
        /// A list of <see cref="PageQuestion" order=""/> of the remove questions 
        /// </returns>
        public List<PageQuestion> RemoveQuestions(Func<PageQuestion, bool> predicate) {
            List<PageQuestion> removedQuestions = new List<PageQuestion>();

            // The matches are copied first with ToArray, because removing from the list while
            // enumerating it would throw.
            foreach(var q in this.questions.Where(predicate).ToArray()) {
                this.questions.Remove(q);
                removedQuestions.Add(q);
            }

            return removedQuestions;
        }

        /// <summary>
        /// Gets a value indicating whether the page has questions to display or not.
        /// </summary>
        public bool IsEmpty {
            // The page counts as empty when every question on it is skipped, not only when it has
            // no questions.
            get { return this.questions.Where(question => !question.IsSkipped).Count() == 0; }
        }

        /// <summary>
        /// Verifies if the page display the question.
        /// </summary>
        /// <param name="questionId">The id of the question to verify.</param>
        public bool HasQuestion(int questionId) {
            return this.Questions.FirstOrDefault(q => q.Question.Id == questionId) != null;
        }

        /// <summary>
        /// Returns a list of question Id
        /// </summary>
        /// <returns></returns>
        public List<int> ToQuestionsIds() {
            List<int> ids = new List<int>();

            foreach(var q in this.Questions) {
                ids.Add(q.Question.Id);
            }
            return ids;
        }

        /// <summary>
        /// Define if the current page is a virtual page (mostly for computed question)
        /// </summary>
        public bool IsVolatilePage {
            get; set;
        }


        /// <summary>
        /// Defines whether the current page is the first page of the questionnaire or not.
        /// </summary>
        public bool IsFirstPage {
            get; set;
        }

        /// <summary>
        /// Defines whether the current page is the last page of the questionnaire or not.
        /// </summary>
        public bool IsLastPage {
            get; set;
        }

        /// <summary>
        /// Whether any question of the page has a quota logic or not.
        /// </summary>
        public bool HasQuotaLogic {
            // Assumes every page question has a non-null QuotaLogic, whereas QuotaLogic is left
            // null when no quota factory is set.
            get { return this.Questions.Any(q => q.Question.QuotaLogic.HasQuotaLogic); }
        }

        /// <summary>
        /// The client provided stratum Ids required to apply the quota logic of the page's question(s) (does not includes crosstabs), if any.
        /// </summary>
        public IEnumerable<int> RequiredClientStratumIds() {
            return this.Questions.SelectMany(q => q.Question.QuotaLogic.Strata).Distinct();
        }

        public bool PreviousQuestionsAnswered() {
            var displayedQuestions = RespondentContext.Current.Project.Respondents.GetDisplayedQuestions();

            var dataProvider = RespondentContext.Current.Project.GetQuestionnaireDataProvider();

            // Only considers displayed questions of this page and matrix. With none, the method
            // returns true.
            return displayedQuestions.Where(dq => dq.Matrix == this.Matrix && HasQuestion(dq.Id))
                                     .All(dq => {
                                         var q = dataProvider.GetQuestion(dq.Id);

                                         // Questions that do not require an answer pass without
                                         // any check of their variables.
                                         return q.AnswerRequired == AnswerRequired.No || RespondentContext.Current.Project.Respondents.AllVariablesHaveAnswer(this, q.Variables);
                                     });
        }
    }
}
