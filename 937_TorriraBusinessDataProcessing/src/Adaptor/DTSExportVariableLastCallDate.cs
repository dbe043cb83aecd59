/*
 * Export variable whose name, short name, display name, field length, SQL-base flag and dollar
 * name come from a new SystemVariableLastCallDate; its type stays Text.
 */
using Evsano.Data;
using Evsano.Resources;
using System;

namespace Torrira.Business.DataProcessing.Adaptor
{
    [Serializable]
    public class DTSExportVariableLastCallDate : DTSExportSystemInformationVariable
    {
        public DTSExportVariableLastCallDate()
        {
            SystemVariableLastCallDate sv = new SystemVariableLastCallDate();
            this.name = sv.Name;
            this.shortName = sv.ShortName;
            this.displayName = sv.DisplayName;
            this.fieldLength = sv.FieldLength;
            this.isSqlBase = sv.IsSqlBase;
            this.dollarName = sv.DollarName;
        }
    }
}
