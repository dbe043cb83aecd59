/*
 * Defines the quota-status system variable, mapped to the ResBlocked column of the Respondent
 * table, with field length 1 and dollar name $O.
 */
namespace Torrira.Data {
    public class SystemVariableStatusQuota : SystemInformationVariable {

        #region --- Constructors ---

        public SystemVariableStatusQuota() {
            name = "StatusQuota";
            shortName = "StatusQ";
            displayName = "##Global_StatusQuota##";
            fieldLength = 1;
            dollarName = "$O";
            isSqlBase = true;
            sqlFieldName = "ResBlocked";
            sqlTableName = "Respondent";
        }

        #endregion

        #region --- Methods ---

        /// <summary>
        /// Returns a new instance built from the constructor values, not a copy of this object's
        /// current fields.
        /// </summary>
        public SystemVariableStatusQuota Clone() {
            return new SystemVariableStatusQuota();
        }

        #endregion

    }
}
