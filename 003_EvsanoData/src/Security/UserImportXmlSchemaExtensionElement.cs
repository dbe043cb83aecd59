/*
 * Carries one string for XML serialization as the attributes "value" and "crypto", where the
 * constructor keeps the crypto flag only as "1" or null.
 */
using System.Xml.Serialization;

namespace Evsano.Data.Security
{
    public class UserImportXmlSchemaExtensionElement
    {

        string isValueCrypted;
        string elementValue = "";
        /// <summary>
        /// XmlSerializer needs a parameterless constructor; the value then stays "" and the flag
        /// null.
        /// </summary>
        public UserImportXmlSchemaExtensionElement() { }

        /// <summary>
        /// Passing null leaves the value unmarked.
        /// </summary>
        public UserImportXmlSchemaExtensionElement(string _value) : this(_value, null) { }

        public UserImportXmlSchemaExtensionElement(string _value, string _isValueCrypted)
        {
            Value = _value;
            // Only exactly "1" survives; "0", "true" or "yes" become null.
            IsValueCrypted = _isValueCrypted == "1" ? "1" : null;
        }

        [XmlAttribute(AttributeName = "value")]
        public string Value
        {
            get { return elementValue; }
            set { elementValue = value; }
        }

        [XmlAttribute(AttributeName = "crypto")]
        public string IsValueCrypted
        {
            get { return isValueCrypted; }
            set { isValueCrypted = value; }
        }
    }
}
