/*
 * Export variable whose name, short name, display name, field length, SQL-base flag and dollar
 * name are copied from a new SystemVariableRecordNo.
 */
using Evsano.API.Enums;
using Evsano.Data;
using System;

namespace Torrira.Business.DataProcessing.Adaptor
{
    [Serializable]
    public class DTSExportVariableRecordNo : DTSExportSystemInformationVariable
    {
        public DTSExportVariableRecordNo()
        {
            SystemVariableRecordNo sv = new SystemVariableRecordNo();
            this.name = sv.Name;
            this.shortName = sv.ShortName;
            this.displayName = sv.DisplayName;
            this.fieldLength = sv.FieldLength;
            this.isSqlBase = sv.IsSqlBase;
            this.dollarName = sv.DollarName;
            // Replaces the Text type set by the base constructor.
            this.VariableDataType = VariableDataType.Number;
        }
    }
}
