/*
 * Export variable for the call count; name, short name, display name, field length, SQL-base flag
 * and dollar name are copied from a new SystemVariableCallCount.
 */
using Evsano.API.Enums;
using Evsano.Data;
using Evsano.Resources;
using System;

namespace Torrira.Business.DataProcessing.Adaptor
{
    [Serializable]
    public class DTSExportVariableCallCount : DTSExportSystemInformationVariable
    {
        public DTSExportVariableCallCount()
        {
            SystemVariableCallCount sv = new SystemVariableCallCount();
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
