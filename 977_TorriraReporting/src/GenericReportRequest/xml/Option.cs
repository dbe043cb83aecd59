/*
 * Maps an Option element with one name attribute; the name property only wraps __name, and a null
 * name leaves the attribute out of the output.
 */
namespace Torrira.Reporting.GenericReportRequest.xml {
    using System.Xml.Serialization;

    #pragma warning disable 1591

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Option", Namespace="http://www.torrira.com/ReportRequest.xsd")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class Option {
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="name", DataType="string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __name;
        
        /// <summary>
        /// Marked XmlIgnore so the value is written only once, through __name.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string name {
            get {
                return this.__name;
            }
            set {
                this.__name = value;
            }
        }
    }
}
