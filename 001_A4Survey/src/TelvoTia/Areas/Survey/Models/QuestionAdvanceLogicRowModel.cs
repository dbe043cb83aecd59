/*
 * Prepares one action row for display: the action, its localized type name, a summary from the
 * context, and the row index.
 */
using Evsano.API.Entities;
using Evsano.API.SAT;
using Resources;

namespace TelvoTia.Areas.Survey.Models
{
    public class QuestionAdvanceLogicRowModel
    {
        public QuestionAdvanceLogicRowModel() { }

        public QuestionAdvanceLogicRowModel(IQuestionnaireContext context, IQuestionAction action, int rowIndex, bool addEditData = false, bool templateRow = false)
        {
            Action = action;
            // A template row leaves the text and summary empty. Otherwise the text is looked up in
            // the Types resources by the action type's enum name, and a missing entry gives null.
            ActionText = templateRow ? string.Empty : Types.ResourceManager.GetString(action.Action.ToString());

            Summary = templateRow ? string.Empty : context.QuestionActions.GetActionSummary(action);

            RowIndex = rowIndex;

            AddEditData = addEditData;
        }

        public IQuestionAction Action { get; set; }

        public string ActionText { get; set; }

        public string Summary { get; set; }

        public bool AddEditData { get; set; }

        public int RowIndex { get; set; }
    }
}
