/*
 * Defines the last-call-start-time system variable with field length 8. It reads the same
 * Respondent column, ResLastCallDate, as the last-call-date variable.
 */
namespace Torrira.Data {
    public class SystemVariableLastCallStartTime : SystemInformationVariable {

        #region --- Constructors ---

        public SystemVariableLastCallStartTime() {
            name = "LastCallStartTime";
            shortName = "LtCallST";
            displayName = "##Global_LastCallStartTime##";
            fieldLength = 8;
            dollarName = "";
            isSqlBase = true;
            sqlFieldName = "ResLastCallDate";
            sqlTableName = "Respondent";
        }

        #endregion

        #region --- Methods ---

        /// <summary>
        /// Returns a new instance built from the constructor values, not a copy of this object's
        /// current fields.
        /// </summary>
        public SystemVariableLastCallStartTime Clone() {
            return new SystemVariableLastCallStartTime();
        }

        #endregion

    }
}
