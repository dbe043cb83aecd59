/*
 * Defines the call-duration-in-seconds system variable with field length 5. It is flagged as SQL
 * based, but no dollar name, SQL field or table is set.
 */
namespace Torrira.Data {
    public class SystemVariableCallDurationInSeconds : SystemInformationVariable {

        #region --- Constructors ---

        public SystemVariableCallDurationInSeconds() {
            name = "CallDurationInSeconds";
            shortName = "CallDurS";
            displayName = "##Global_CallDurationInSeconds##";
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
        public SystemVariableCallDurationInSeconds Clone() {
            return new SystemVariableCallDurationInSeconds();
        }

        #endregion

    }
}
