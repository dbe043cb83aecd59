/*
 * Export variable whose name, short name, display name, field length, SQL-base flag and dollar
 * name come from a new SystemVariableEmail; its type stays the base constructor's Text.
 */
using Evsano.Resources;
using Evsano.Data;
using System;

namespace Torrira.Business.DataProcessing.Adaptor
{
    [Serializable]
    public class DTSExportVariableEmail : DTSExportSystemInformationVariable
    {
        public DTSExportVariableEmail()
        {
            SystemVariableEmail sv = new SystemVariableEmail();
            this.name = sv.Name;
            this.shortName = sv.ShortName;
            this.displayName = sv.DisplayName;
            this.fieldLength = sv.FieldLength;            
            this.isSqlBase = sv.IsSqlBase;
            this.dollarName = sv.DollarName;
        }
    }
}
