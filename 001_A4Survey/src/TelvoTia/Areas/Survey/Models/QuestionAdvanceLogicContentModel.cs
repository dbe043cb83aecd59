/*
 * Wraps one list of question actions, pre-load or post-answer, with the context, an edit-data
 * flag, a row index and advanced-logic access for rendering.
 */
using System.Linq;
using Evsano.API.Entities;
using Evsano.API.SAT;
using System.Collections.Generic;

namespace TelvoTia.Areas.Survey.Models
{
    public class QuestionAdvanceLogicContentModel
    {
        public QuestionAdvanceLogicContentModel() { }

        public QuestionAdvanceLogicContentModel(IQuestionnaireContext context, IEnumerable<IQuestionAction> actions, bool editData, int rowIndex, bool advanceLogicAccess)
        {
            QuestionnaireContext = context;
            // A null list stays null. Otherwise the actions are sorted by Position lazily, when
            // enumerated, and ties keep their incoming order.
            Actions = actions == null ? actions : actions.OrderBy(x => x.Position);
            EditData = editData;
            RowIndex = rowIndex;
            HasAdvanceLogicAccess = advanceLogicAccess;
        }

        public IQuestionnaireContext QuestionnaireContext { get; set; }

        public IEnumerable<IQuestionAction> Actions { get; set; }

        public bool EditData { get; set; }

        public int RowIndex { get; set; }

        public bool HasAdvanceLogicAccess { get; set; }
    }
}
