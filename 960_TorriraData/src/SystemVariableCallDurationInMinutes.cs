/*
 * Defines the call-duration-in-minutes system variable with field length 5. It is flagged as SQL
 * based, but no dollar name, SQL field or table is set.
 */
namespace Torrira.Data {
    public class SystemVariableCallDurationInMinutes : SystemInformationVariable {

        #region --- Constructors ---

        public SystemVariableCallDurationInMinutes() {
            name = "CallDurationInMinutes";
            shortName = "CallDurM";
            displayName = "##Global_CallDurationInMinutes##";
            fieldLength = 5;
            dollarName = "";
            isSqlBase = true;
            sqlFieldName = "";
            sqlTableName = "";
        }

        #endregion

        #region --- Methods ---

        /// <summary>
        /// Returns a new instance built from the constructor values, not a copy of this object's
        /// current fields.
        /// </summary>
        public SystemVariableCallDurationInMinutes Clone() {
            return new SystemVariableCallDurationInMinutes();
        }

        #endregion

    }
}
