using System.ComponentModel;
using System.Runtime.Serialization;
using Evsano.API.Enums;

namespace Evsano.API.WebAPI.Definition.Respondent
{
    /// <summary>
    /// A custom respondent column with its value. VariableType and DataType describe how Value is
    /// to be read.
    /// </summary>
    [DataContract]
    public class OfflineRespondentColumn
    {
        /// <summary>
        /// Title of the column
        /// </summary>
        [DataMember]
        [Description("Title of the column")]
        public string Title { get; set; }

        /// <summary>
        /// Variable of the column
        /// </summary>
        [DataMember]
        [Description("Variable of the column")]
        public string Variable { get; set; }

        /// <summary>
        /// Variable Type of the column
        /// </summary>
        [DataMember]
        [Description("Variable Type of the column")]
        public VariableType? VariableType { get; set; }

        /// <summary>
        /// Variable Data Type of the column
        /// </summary>
        [DataMember]
        [Description("Variable Data Type of the column")]
        public VariableDataType? DataType { get; set; }

        /// <summary>
        /// Value of the column
        /// </summary>
        [DataMember]
        [Description("Value of the column")]
        public object Value { get; set; }
    }
}
