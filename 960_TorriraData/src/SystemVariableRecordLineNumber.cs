/*
 * Defines the record-line-number system variable with field length 3. It is the only one here not
 * flagged as SQL based, and it names no column or table.
 */
namespace Torrira.Data {
    public class SystemVariableRecordLineNumber : SystemInformationVariable {

        #region --- Constructors ---

        public SystemVariableRecordLineNumber() {
            name = "recLineNumber";
            shortName = "RcLineN";
            displayName = "##Global_RecordLineNumber##";
            fieldLength = 3;
            dollarName = "";
            isSqlBase = false;
            sqlFieldName = "";
            sqlTableName = "";
        }

        #endregion

        #region --- Methods ---

        /// <summary>
        /// Returns a new instance built from the constructor values, not a copy of this object's
        /// current fields.
        /// </summary>
        public SystemVariableRecordLineNumber Clone() {
            return new SystemVariableRecordLineNumber();
        }

        #endregion

    }
}
