using System;

namespace Evsano.Data.Respondent
{
    /// <summary>
    /// A condition on a custom column of the exclusion list that narrows a respondent filter's
    /// exclusions: the column (by number and name), the operator as SQL writes it ("=" or "&lt;&gt;")
    /// and the value compared.
    /// </summary>
    [Serializable]
    public class CustomFieldCondition
    {
        public int ColumnNumber { get; set; }
        public string Name { get; set; }
        public string Operator { get; set; }
        public string Value { get; set; }
    }
}
