/*
 * Provides the root object that XmlSerializer reads and writes for a whole report request, holding
 * one Report child.
 */
namespace Torrira.Reporting.GenericReportRequest.xml {
    using System.Xml.Serialization;

    #pragma warning disable 1591

    /// <summary>
    /// Root of the request document. The root element must be named ReportRequest in the torrira
    /// ReportRequest.xsd namespace or deserialization rejects it.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(ElementName="ReportRequest", Namespace="http://www.torrira.com/ReportRequest.xsd", IsNullable=false)]
    public class ReportRequest {
        
        /// <summary>
        /// With IsNullable=false, a null __Report writes a root that has no Report element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(Report), ElementName="Report", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.torrira.com/ReportRequest.xsd")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Report __Report;
        
        /// <summary>
        /// Creates a Report on first read, so callers can fill request.Report.name without a null
        /// check; after reading a document, test __Report to see whether a Report element was
        /// there.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public Report Report {
            get {
                if ((this.__Report == null)) {
                    this.__Report = new Report();
                }
                return this.__Report;
            }
            set {
                this.__Report = value;
            }
        }
    }
}
