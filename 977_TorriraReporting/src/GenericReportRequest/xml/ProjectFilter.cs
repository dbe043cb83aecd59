/*
 * Maps one ProjectFilter element whose data are all attributes: filterId, projectId and valid are
 * value types, each paired with a Specified flag, while title, name and path are strings that are
 * left out when null. The properties wrap the fields and are hidden from the serializer. The
 * value-type setters also raise their flags, so only values assigned through the properties, or
 * read from a document, are written.
 */
namespace Torrira.Reporting.GenericReportRequest.xml {
    using System.Xml.Serialization;

    #pragma warning disable 1591

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="ProjectFilter", Namespace="http://www.torrira.com/ReportRequest.xsd")]
    public class ProjectFilter {
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="filterId", DataType="int")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int __filterId;
        
        /// <summary>
        /// False until filterId is set through its property or read from XML; while false the
        /// attribute is omitted, so a filter id of 0 is sent only when set explicitly.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __filterIdSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="projectId", DataType="int")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int __projectId;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __projectIdSpecified;
        
        /// <summary>
        /// DataType boolean maps to xs:boolean, written as true or false; reading also accepts 1
        /// and 0.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="valid", DataType="boolean")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __valid;
        
        /// <summary>
        /// Works like the other flags: after valid = false the output holds valid="false", while a
        /// filter whose valid was never set has no valid attribute.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __validSpecified;
        
        /// <summary>
        /// The three string attributes have no flags: null omits each one, while an empty string
        /// writes it with an empty value.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="title", DataType="string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __title;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="name", DataType="string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __name;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="path", DataType="string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __path;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int filterId {
            get {
                return this.__filterId;
            }
            set {
                this.__filterId = value;
                this.__filterIdSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int projectId {
            get {
                return this.__projectId;
            }
            set {
                this.__projectId = value;
                this.__projectIdSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool valid {
            get {
                return this.__valid;
            }
            set {
                this.__valid = value;
                this.__validSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string title {
            get {
                return this.__title;
            }
            set {
                this.__title = value;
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
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string path {
            get {
                return this.__path;
            }
            set {
                this.__path = value;
            }
        }
    }
}
