using System;

namespace CommandCenter.API.Attributes
{
    /// <summary>
    /// Applies datatable specific attributes
    /// </summary>
    public class DataTableSearchable : System.Attribute
    {
        //If this attribute is present, the datatable fields will be marked as key's
        public bool IsKey { get; set; }
        /// <summary>
        /// Raw SQL text supplied for searching this field; it is copied into queries as is.
        /// </summary>
        public string SQLSearchCondition { get; set; }
        public string SQLFieldPrefix { get; set; }
        /// <summary>
        /// Marks the field as holding personal data about a respondent.
        /// </summary>
        public bool IsPersonalInformation { get; set; }
    }

    /// <summary>
    /// Applies installation specific attributes
    /// </summary>
    public class InstalationItem : System.Attribute
    {
        /// <summary>
        /// Section and Ident name where the installation setting lives.
        /// </summary>
        public string Section { get; set; }
        public string Ident { get; set; }
    }

    /// <summary>
    /// Marks as obfuscatable (confidential information) and used to build the error description for client.
    /// </summary>
    public class Obfuscatable : System.Attribute { }
}
