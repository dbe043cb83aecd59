namespace Evsano.Model.SAT.Enums
{
    /// <summary>
    /// Byte-backed, with values grouped by tens by the part of a question they refer to: 10s
    /// randomization, 20s skip and ask logic, 30s preload, 40s post answer, 50s elimination, 60 to
    /// 75 hide conditions, 80s column choices, 90s column limits.
    /// </summary>
    public enum ReferenceObjectType : byte
    {
        ///<summary> A reference to a randomization set or synchronized with choices in a question. </summary>
        QuestionRandomizationSynchronizedWith = 10,

        ///<summary> A reference to a randomization set or synchronized with rows in a grid question. </summary>
        QuestionRowRandomizationSynchronizedWith = 11,

        ///<summary> A reference to a randomization set or synchronized with columns in a grid question.</summary>
        QuestionColumnRandomizationSynchronizedWith = 12,

        ///<summary> A reference to a logic condition for skipping a question.</summary>
        QuestionSkipLogicCondition = 20,

        ///<summary> A reference to a logic condition for asking a question.</summary>
        QuestionAskLogicCondition = 21,

        ///<summary> A reference to a logic condition for to determining if the preLoad should apply.</summary>
        QuestionPreloadLogicExecutionCondition = 30,

        ///<summary> A reference to a a block for which to branch to as part of the preLoad logic.</summary>
        QuestionPreloadLogicBranchToReference = 31,

        ///<summary> A reference to a row variable to loop on.</summary>
        QuestionPreloadLogicSetLoopRowVariable = 32,

        ///<summary> A reference to a variable to where a text string is to be stored.</summary>
        QuestionPreloadLogicSetVariableValue = 33,

        ///<summary> A reference to a logic condition for to determining if the post answer logic should apply.</summary>
        QuestionPostAnswerLogicExecutionCondition = 40,

        ///<summary> A reference to a a block for which to branch to as part of the post answer logic.</summary>
        QuestionPostAnswerLogicBranchToReference = 41,

        ///<summary> A reference to a row variable to loop on.</summary>
        QuestionPostAnswerLogicSetLoopRowVariable = 42,

        ///<summary> A reference to a variable to where a text string is to be stored.</summary>
        QuestionPostAnswerLogicSetVariableValue = 43,

        ///<summary>A reference to a answer being checked under the eliminate if answer is set.</summary>
        QuestionEliminateChoicesIfAnswered = 50,

        ///<summary>A reference to an answer being cheched under the eliminate if the answer is not set.</summary>
        QuestionEliminateChoicesIfNotAnswered = 51,

        ///<summary>A reference to a row being checked under the eliminate if answer is set.</summary>
        QuestionEliminateRowsIfAnswered = 52,

        ///<summary>A reference to a row being checked under the eliminate if the answer is not set.</summary>
        QuestionEliminateRowsIfNotAnswered = 53,

        ///<summary>A reference to a column being checked under the eliminate if answer is set.</summary>
        QuestionEliminateColumnsIfAnswered = 54,

        ///<summary>A reference to a column being checked under the eliminate if the answer is not set.</summary>
        QuestionEliminateColumnsIfNotAnswered = 55,

        ///<summary>A reference to a logic condition for to determining if the columns should be hidden.</summary>
        QuestionColumnsHideIf = 60,

        ///<summary>A reference to a logic condition for to determining if the rows should be hidden.</summary>
        QuestionRowsHideIf = 70,

        /// <summary>
        /// Hide condition for a question variable, placed between the row (70) and column choice
        /// (80) groups.
        /// </summary>
        QuestionVariableHideIf = 75,

        ///<summary> A reference to a the block in which a choice belongs to.</summary>
        QuestionColumnChoicesEliminateIfAnswered = 80,

        ///<summary> A reference to a the block in which a choice belongs to.</summary>
        QuestionColumnChoicesEliminateIfNotAnswered = 81,

        ///<summary>An expression which determines the minimum value.</summary>
        QuestionColumnMinValue = 90,

        ///<summary>An expression which determines the maximum value.</summary>
        QuestionColumnMaxValue = 91,
    }
}
