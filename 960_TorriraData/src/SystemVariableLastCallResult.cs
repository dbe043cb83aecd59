/*
 * Defines the last-call-result system variable, mapped to resCodeResult in the Respondent table,
 * with field length 2 and dollar name $R.
 */
namespace Torrira.Data {
    public class SystemVariableLastCallResult : SystemInformationVariable {

        #region --- Constructors ---

        public SystemVariableLastCallResult() {
            name = "resCodeResult";
            shortName = "LtCallR";
            displayName = "##Global_LastCallResult##";
            fieldLength = 2;
            dollarName = "$R";
            isSqlBase = true;
            sqlFieldName = "resCodeResult";
            sqlTableName = "Respondent";
        }

        #endregion

        #region --- Methods ---

        /// <summary>
        /// Returns a new instance built from the constructor values, not a copy of this object's
        /// current fields.
        /// </summary>
        public SystemVariableLastCallResult Clone() {
            return new SystemVariableLastCallResult();
        }

        #endregion

    }
}
