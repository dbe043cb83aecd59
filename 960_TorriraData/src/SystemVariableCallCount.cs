/*
 * Defines the call-count system variable, mapped to resCallCount in the Respondent table, with
 * field length 2 and dollar name $A.
 */
namespace Torrira.Data {
    public class SystemVariableCallCount : SystemInformationVariable {

        #region --- Constructors ---

        public SystemVariableCallCount() {
            name = "resCallCount";
            shortName = "CallCnt";
            displayName = "##Global_CallCount##";
            fieldLength = 2;
            dollarName = "$A";
            isSqlBase = true;
            sqlFieldName = "resCallCount";
            sqlTableName = "Respondent";
        }

        #endregion

        #region --- Methods ---

        /// <summary>
        /// Returns a new instance built from the constructor values, not a copy of this object's
        /// current fields.
        /// </summary>
        public SystemVariableCallCount Clone() {
            return new SystemVariableCallCount();
        }

        #endregion

    }
}
