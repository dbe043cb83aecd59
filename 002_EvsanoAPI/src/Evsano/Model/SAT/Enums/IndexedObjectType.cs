/*
 * Numbers the kinds of questionnaire text and logic that can be indexed, stored in a byte.
 */
namespace Evsano.Model.SAT.Enums
{
    public enum IndexedObjectType : byte
    {
        VariableName = 0,

        /// <summary>
        /// Values group by tens per owner: 1x question, 2x choice, 3x grid, with unused values
        /// between groups.
        /// </summary>
        QuestionName = 10,
        QuestionText = 11,
        QuestionPreLoadLogic = 12,
        QuestionPostAnswerLogic = 13,
        QuestionSkipLogic = 14,
        QuestionSetting = 15,

        ChoiceText = 20,

        GridColumnText = 30,
        GridColumnLogic = 31,
        GridRowText = 32,
        GridRowLeftText = 33,
        GridRowRightText = 34,
        GridRowLogic = 35,
        GridVariableLogic = 36,
    }
}
