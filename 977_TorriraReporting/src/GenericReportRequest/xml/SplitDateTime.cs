/*
 * Maps an element that carries a date and a time as two separate string attributes. Both are
 * stored and written exactly as given, with no parsing or format check, so their format is decided
 * by whatever code fills or reads them.
 */
namespace Torrira.Reporting.GenericReportRequest.xml {
    using System.Xml.Serialization;

    #pragma warning disable 1591

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="SplitDateTime", Namespace="http://www.torrira.com/ReportRequest.xsd")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class SplitDateTime {
        
        /// <summary>
        /// Being strings, date and time need no Specified flags: a null value omits its attribute,
        /// and either one may be set without the other.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="date", DataType="string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __date;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="time", DataType="string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __time;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string date {
            get {
                return this.__date;
            }
            set {
                this.__date = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string time {
            get {
                return this.__time;
            }
            set {
                this.__time = value;
            }
        }
    }
}
