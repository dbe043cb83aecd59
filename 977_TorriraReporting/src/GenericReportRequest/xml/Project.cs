/*
 * Maps a Project element with id and name attributes, using the same pattern of mapped public
 * fields behind properties the serializer ignores.
 */
namespace Torrira.Reporting.GenericReportRequest.xml {
    using System.Xml.Serialization;

    #pragma warning disable 1591

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Project", Namespace="http://www.torrira.com/ReportRequest.xsd")]
    public class Project {
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="id", DataType="int")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int __id;
        
        /// <summary>
        /// A new Project has id 0 and this flag false, so no id attribute is written; after id = 0
        /// through the property the flag is true and id="0" appears.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __idSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="name", DataType="string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __name;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int id {
            get {
                return this.__id;
            }
            // The setter is the only code in this class that raises the flag.
            set {
                this.__id = value;
                this.__idSpecified = true;
            }
        }
        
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
