/*
 * Export variable whose name, short name, display name, field length, SQL-base flag and dollar
 * name come from a new SystemVariableLanguage; its type stays Text.
 */
using Evsano.Data;
using System;

namespace Torrira.Business.DataProcessing.Adaptor
{
    [Serializable]
    public class DTSExportVariableLanguage : DTSExportSystemInformationVariable
    {
        public DTSExportVariableLanguage()
        {
            SystemVariableLanguage sv = new SystemVariableLanguage();
            this.name = sv.Name;
            this.shortName = sv.ShortName;
            this.displayName = sv.DisplayName;
            this.fieldLength = sv.FieldLength;
            this.isSqlBase = sv.IsSqlBase;
            this.dollarName = sv.DollarName;
        }
    }
}
