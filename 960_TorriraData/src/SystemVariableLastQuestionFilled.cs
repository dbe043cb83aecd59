/*
 * Defines the last-question-filled system variable, mapped to resLastCompQuest in the Respondent
 * table, with field length 4 and no dollar name.
 */
namespace Torrira.Data {
    public class SystemVariableLastQuestionFilled : SystemInformationVariable {

        #region --- Constructors ---

        public SystemVariableLastQuestionFilled() {
            name = "resLastCompQuest";
            shortName = "LtQuestF";
            displayName = "##Global_LastQuestionFilled##";
            fieldLength = 4;
            dollarName = "";
            isSqlBase = true;
            sqlFieldName = "resLastCompQuest";
            sqlTableName = "Respondent";
        }

        #endregion

        #region --- Methods ---

        /// <summary>
        /// Returns a new instance built from the constructor values, not a copy of this object's
        /// current fields.
        /// </summary>
        public SystemVariableLastQuestionFilled Clone() {
            return new SystemVariableLastQuestionFilled();
        }

        #endregion

    }
}
