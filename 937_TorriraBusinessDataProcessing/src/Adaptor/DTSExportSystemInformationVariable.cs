/*
 * Export variable for system information: the constructor marks it as a system variable of text
 * type, and the subclasses below copy in their names and DollarName.
 */
using System;
using Evsano.API.Enums;

namespace Torrira.Business.DataProcessing.Adaptor
{
    /// <summary>
    /// Déclaration d'une classe pour gérer les variables
    /// </summary>
    [Serializable]
    public class DTSExportSystemInformationVariable : DTSExportVariable
    {
        protected string dollarName = string.Empty;
        public DTSExportSystemInformationVariable()
        {
            VariableType = VariableType.System;
            VariableDataType = VariableDataType.Text;
            IsSystemInfoVariable = true;
        }

        public string DollarName { get => dollarName; set => dollarName = value; }
    }
}
