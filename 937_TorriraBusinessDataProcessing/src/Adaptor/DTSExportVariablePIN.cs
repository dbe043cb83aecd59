/*
 * Export variable whose name, short name, display name, field length, SQL-base flag and dollar
 * name come from a new SystemVariablePIN; its type stays Text.
 */
using Evsano.Data;
using Evsano.Resources;
using System;

namespace Torrira.Business.DataProcessing.Adaptor
{
    [Serializable]
    public class DTSExportVariablePIN : DTSExportSystemInformationVariable
    {
        public DTSExportVariablePIN()
        {
            SystemVariablePIN sv = new SystemVariablePIN();
            this.name = sv.Name;
            this.shortName = sv.ShortName;
            this.displayName = sv.DisplayName;
            this.fieldLength = sv.FieldLength;
            this.isSqlBase = sv.IsSqlBase;
            this.dollarName = sv.DollarName;
        }
    }
}
