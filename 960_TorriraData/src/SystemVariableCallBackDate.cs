/*
 * Defines the callback-date system variable, mapped to resCallbackDate in the Respondent table,
 * with field length 10 and dollar name $D.
 */
namespace Torrira.Data {
    public class SystemVariableCallBackDate : SystemInformationVariable {

        #region --- Constructors ---

        public SystemVariableCallBackDate() {
            name = "resCallbackDate";
            shortName = "CallBD";
            displayName = "##Global_CallBackDate##";
            fieldLength = 10;
            dollarName = "$D";
            isSqlBase = true;
            sqlFieldName = "resCallbackDate";
            sqlTableName = "Respondent";
        }

        #endregion

        #region --- Methods ---

        /// <summary>
        /// Returns a new instance built from the constructor values, not a copy of this object's
        /// current fields.
        /// </summary>
        public SystemVariableCallBackDate Clone() {
            return new SystemVariableCallBackDate();
        }

        #endregion

    }
}
