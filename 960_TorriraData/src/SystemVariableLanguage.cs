/*
 * Defines the language system variable, mapped to ResLanguage in the Respondent table, with field
 * length 2 and dollar name $L.
 */
namespace Torrira.Data {
    public class SystemVariableLanguage : SystemInformationVariable {

        #region --- Constructors ---

        public SystemVariableLanguage() {
            name = "ResLanguage";
            shortName = "Language";
            displayName = "##Global_Language##";
            fieldLength = 2;
            dollarName = "$L";
            isSqlBase = true;
            sqlFieldName = "ResLanguage";
            sqlTableName = "Respondent";
        }

        #endregion

        #region --- Methods ---

        /// <summary>
        /// Returns a new instance built from the constructor values, not a copy of this object's
        /// current fields.
        /// </summary>
        public SystemVariableLanguage Clone() {
            return new SystemVariableLanguage();
        }

        #endregion

    }
}
