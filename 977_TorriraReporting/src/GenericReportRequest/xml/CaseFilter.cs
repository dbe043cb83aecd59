/*
 * Holds the CaseFilter part of a report request in XmlSerializer form. The public
 * double-underscore fields carry the XML mapping, and the same-named properties are marked
 * XmlIgnore and only wrap those fields, so each value is written once. The caseStatus attribute is
 * paired with a Specified flag that its setter raises, and the two child elements are created the
 * first time their properties are read.
 */
namespace Torrira.Reporting.GenericReportRequest.xml {
    using System.Xml.Serialization;

    #pragma warning disable 1591

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="CaseFilter", Namespace="http://www.torrira.com/ReportRequest.xsd")]
    public class CaseFilter {
        
        /// <summary>
        /// An enum can't be null, so __caseStatusSpecified decides whether caseStatus is written;
        /// the attribute text comes from the caseFilterStatus enum's XML mapping.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="caseStatus")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public caseFilterStatus __caseStatus;
        
        /// <summary>
        /// XmlSerializer ties this flag to __caseStatus by name plus Specified: false omits the
        /// attribute on writing, and reading a document that has it sets the flag to true.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __caseStatusSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="equationFilter", DataType="string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __equationFilter;
        
        /// <summary>
        /// With IsNullable=false, a null field writes no Languages element at all rather than a nil
        /// one.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(Languages), ElementName="Languages", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.torrira.com/ReportRequest.xsd")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Languages __Languages;
        
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(LastCallFilter), ElementName="LastCallFilter", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.torrira.com/ReportRequest.xsd")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public LastCallFilter __LastCallFilter;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public caseFilterStatus caseStatus {
            get {
                return this.__caseStatus;
            }
            // Raises the flag even for the enum's default value; assigning __caseStatus directly
            // leaves the flag alone.
            set {
                this.__caseStatus = value;
                this.__caseStatusSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string equationFilter {
            get {
                return this.__equationFilter;
            }
            set {
                this.__equationFilter = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public Languages Languages {
            // Creates an empty Languages if none exists, so after reading it can't tell an absent
            // element from an empty one, and once created the element is written; test __Languages
            // for null instead.
            get {
                if ((this.__Languages == null)) {
                    this.__Languages = new Languages();
                }
                return this.__Languages;
            }
            set {
                this.__Languages = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public LastCallFilter LastCallFilter {
            get {
                if ((this.__LastCallFilter == null)) {
                    this.__LastCallFilter = new LastCallFilter();
                }
                return this.__LastCallFilter;
            }
            set {
                this.__LastCallFilter = value;
            }
        }
    }
}
