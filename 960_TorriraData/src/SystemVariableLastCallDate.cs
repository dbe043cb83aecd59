/*
 * Defines the last-call-date system variable, mapped to ResLastCallDate in the Respondent table,
 * with field length 10 and no dollar name.
 */
namespace Torrira.Data {
    public class SystemVariableLastCallDate : SystemInformationVariable {

        #region --- Constructors ---

        public SystemVariableLastCallDate() {
            name = "ResLastCallDate";
            shortName = "LtCallDt";
            displayName = "##Global_LastCallDate##";
            fieldLength = 10;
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
        public SystemVariableLastCallDate Clone() {
            return new SystemVariableLastCallDate();
        }

        #endregion

    }
}
