/*
 * Defines the last-call-weekday system variable with field length 2. It also reads the
 * ResLastCallDate column of the Respondent table.
 */
namespace Torrira.Data {
    public class SystemVariableLastCallWeekDay : SystemInformationVariable {

        #region --- Constructors ---

        public SystemVariableLastCallWeekDay() {
            name = "LastCallWeekDay";
            shortName = "LtCallWd";
            displayName = "##Global_LastCallWeekDay##";
            fieldLength = 2;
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
        public SystemVariableLastCallWeekDay Clone() {
            return new SystemVariableLastCallWeekDay();
        }

        #endregion

    }
}
