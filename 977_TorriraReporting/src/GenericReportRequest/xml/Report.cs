/*
 * Maps the Report element, the body of a report request. It has five attributes (id, name, output,
 * reportGroupId, Version), a reportType string element, and optional child elements, one per
 * filter, grouping or layout section. Each value lives in a double-underscore field that carries
 * the XmlSerializer mapping, and each property wraps one field and is marked XmlIgnore so nothing
 * is written twice. Value-type attributes pair with Specified flags that their setters raise.
 * Every child-object property creates its object on first read, so reading a section is enough to
 * make it appear, empty, in the serialized request.
 */
namespace Torrira.Reporting.GenericReportRequest.xml {
    using System.Xml.Serialization;

    #pragma warning disable 1591

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Report", Namespace="http://www.torrira.com/ReportRequest.xsd")]
    public class Report {
        
        /// <summary>
        /// id, reportGroupId and Version are ints and output is an enum; none can be null, so each
        /// is written only while its Specified flag is true.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="id", DataType="int")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int __id;
        
        /// <summary>
        /// XmlSerializer binds this flag to __id by name; it is false on a new Report, so id is
        /// omitted, and becomes true when id is set through the property or read from a document.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __idSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="name", DataType="string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __name;
        
        /// <summary>
        /// No DataType is given, so the attribute text comes from the outputType enum's members and
        /// their XML mapping; a value that matches no member makes deserialization fail.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="output")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public outputType __output;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __outputSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="reportGroupId", DataType="int")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int __reportGroupId;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __reportGroupIdSpecified;
        
        /// <summary>
        /// The XML name is Version with a capital V, unlike the other attributes; matching is
        /// case-sensitive, so a document with version would leave this unset.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="Version", DataType="int")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int __Version;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __VersionSpecified;
        
        /// <summary>
        /// The child elements from here on are in the ReportRequest.xsd namespace with
        /// IsNullable=false: a null field writes no element, and a non-null one writes the element
        /// even when everything inside it is empty.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(Projects), ElementName="Projects", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.torrira.com/ReportRequest.xsd")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Projects __Projects;
        
        /// <summary>
        /// reportType is a plain string element, not an attribute; null leaves it out, while an
        /// empty string writes an empty reportType element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName="reportType", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="string", Namespace="http://www.torrira.com/ReportRequest.xsd")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __reportType;
        
        /// <summary>
        /// The ProjectFilters wrapper writes each filter as a ProjectFilter child, so the document
        /// nests Report, ProjectFilters, then ProjectFilter.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(ProjectFilters), ElementName="ProjectFilters", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.torrira.com/ReportRequest.xsd")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ProjectFilters __ProjectFilters;
        
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(CaseFilter), ElementName="CaseFilter", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.torrira.com/ReportRequest.xsd")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CaseFilter __CaseFilter;
        
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(InterviewersFilter), ElementName="InterviewersFilter", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.torrira.com/ReportRequest.xsd")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public InterviewersFilter __InterviewersFilter;
        
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(Layout), ElementName="Layout", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.torrira.com/ReportRequest.xsd")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Layout __Layout;
        
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(ResultCodeGroups), ElementName="ResultCodeGroups", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.torrira.com/ReportRequest.xsd")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ResultCodeGroups __ResultCodeGroups;
        
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(ResultCodeFilter), ElementName="ResultCodeFilter", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.torrira.com/ReportRequest.xsd")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ResultCodeFilter __ResultCodeFilter;
        
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(CrossTable), ElementName="CrossTable", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.torrira.com/ReportRequest.xsd")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CrossTable __CrossTable;
        
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(QPrintRequest), ElementName="QPrintRequest", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.torrira.com/ReportRequest.xsd")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public QPrintRequest __QPrintRequest;
        
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(MonitoringRptSettings), ElementName="MonitoringRptSettings", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.torrira.com/ReportRequest.xsd")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public MonitoringRptSettings __MonitoringRptSettings;
        
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(OpenEnds), ElementName="OpenEnds", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.torrira.com/ReportRequest.xsd")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public OpenEnds __OpenEnds;
        
        /// <summary>
        /// Three fields share the ReportGroups type, and only the ElementName tells them apart;
        /// changing one ElementName changes which XML element fills that field.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(ReportGroups), ElementName="InterviewersGroups", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.torrira.com/ReportRequest.xsd")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ReportGroups __InterviewersGroups;
        
        /// <summary>
        /// Same type as __InterviewersGroups, but read from and written to a TimeSliceGroups
        /// element only.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(ReportGroups), ElementName="TimeSliceGroups", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.torrira.com/ReportRequest.xsd")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ReportGroups __TimeSliceGroups;
        
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(DateFilter), ElementName="DateFilter", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.torrira.com/ReportRequest.xsd")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DateFilter __DateFilter;
        
        /// <summary>
        /// The third ReportGroups field, bound to the DateGroups element name.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(ReportGroups), ElementName="DateGroups", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.torrira.com/ReportRequest.xsd")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ReportGroups __DateGroups;
        
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(TimeFilter), ElementName="TimeFilter", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.torrira.com/ReportRequest.xsd")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public TimeFilter __TimeFilter;
        
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(InterviewersAlphanumericFilter), ElementName="InterviewersAlphanumericFilter", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.torrira.com/ReportRequest.xsd")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public InterviewersAlphanumericFilter __InterviewersAlphanumericFilter;
        
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(DnisFilter), ElementName="DnisFilter", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.torrira.com/ReportRequest.xsd")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DnisFilter __DnisFilter;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int id {
            get {
                return this.__id;
            }
            // Raises __idSpecified, so id="0" is written after id = 0 but not on a Report whose id
            // was never set.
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
            // Strings need no flag: a null name omits the attribute.
            set {
                this.__name = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public outputType output {
            get {
                return this.__output;
            }
            // Raises the flag too, so even the enum's default value is written once assigned.
            set {
                this.__output = value;
                this.__outputSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int reportGroupId {
            get {
                return this.__reportGroupId;
            }
            // Same pattern as id: the flag, not the value, decides whether reportGroupId is
            // written, so 0 can be sent as a group id once it is set.
            set {
                this.__reportGroupId = value;
                this.__reportGroupIdSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int Version {
            get {
                return this.__Version;
            }
            // Raises __VersionSpecified; a request built without touching Version has no Version
            // attribute.
            set {
                this.__Version = value;
                this.__VersionSpecified = true;
            }
        }

        /// <summary>
        /// Returns the existing Projects or creates an empty one on first read; after
        /// deserialization this hides whether a Projects element was present, so test __Projects
        /// for null when that matters.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public Projects Projects {
            get {
                if ((this.__Projects == null)) {
                    this.__Projects = new Projects();
                }
                return this.__Projects;
            }
            // Assigning null removes the section, so no Projects element is written until the
            // getter runs again and recreates it.
            set {
                this.__Projects = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public string reportType {
            get {
                return this.__reportType;
            }
            set {
                this.__reportType = value;
            }
        }

        /// <summary>
        /// Same on-demand creation; reading ProjectFilters.Count on a new Report already creates
        /// the wrapper, and the serialized request then contains an empty ProjectFilters element.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public ProjectFilters ProjectFilters {
            get {
                if ((this.__ProjectFilters == null)) {
                    this.__ProjectFilters = new ProjectFilters();
                }
                return this.__ProjectFilters;
            }
            set {
                this.__ProjectFilters = value;
            }
        }
        
        /// <summary>
        /// Reading any CaseFilter value, for example CaseFilter.equationFilter, creates an empty
        /// CaseFilter and makes a CaseFilter element appear in the output.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public CaseFilter CaseFilter {
            get {
                if ((this.__CaseFilter == null)) {
                    this.__CaseFilter = new CaseFilter();
                }
                return this.__CaseFilter;
            }
            set {
                this.__CaseFilter = value;
            }
        }
        
        /// <summary>
        /// Creates an InterviewersFilter on first read; what an empty one writes depends on that
        /// type's own mapping.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public InterviewersFilter InterviewersFilter {
            get {
                if ((this.__InterviewersFilter == null)) {
                    this.__InterviewersFilter = new InterviewersFilter();
                }
                return this.__InterviewersFilter;
            }
            set {
                this.__InterviewersFilter = value;
            }
        }
        
        /// <summary>
        /// Created on demand like the other sections; to leave Layout out of a request, set it to
        /// null after any reads.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public Layout Layout {
            get {
                if ((this.__Layout == null)) {
                    this.__Layout = new Layout();
                }
                return this.__Layout;
            }
            set {
                this.__Layout = value;
            }
        }
        
        /// <summary>
        /// ResultCodeGroups and ResultCodeFilter are separate elements with separate fields;
        /// filling one does not create the other.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ResultCodeGroups ResultCodeGroups {
            get {
                if ((this.__ResultCodeGroups == null)) {
                    this.__ResultCodeGroups = new ResultCodeGroups();
                }
                return this.__ResultCodeGroups;
            }
            set {
                this.__ResultCodeGroups = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ResultCodeFilter ResultCodeFilter {
            get {
                if ((this.__ResultCodeFilter == null)) {
                    this.__ResultCodeFilter = new ResultCodeFilter();
                }
                return this.__ResultCodeFilter;
            }
            set {
                this.__ResultCodeFilter = value;
            }
        }
        
        /// <summary>
        /// The getter never returns null, so a null check on CrossTable is always false; use
        /// __CrossTable to learn whether the request had a CrossTable element.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public CrossTable CrossTable {
            get {
                if ((this.__CrossTable == null)) {
                    this.__CrossTable = new CrossTable();
                }
                return this.__CrossTable;
            }
            set {
                this.__CrossTable = value;
            }
        }
        
        /// <summary>
        /// The setter stores the reference as given, so assigning the QPrintRequest of another
        /// Report makes both reports share one object.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public QPrintRequest QPrintRequest {
            get {
                if ((this.__QPrintRequest == null)) {
                    this.__QPrintRequest = new QPrintRequest();
                }
                return this.__QPrintRequest;
            }
            set {
                this.__QPrintRequest = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public MonitoringRptSettings MonitoringRptSettings {
            get {
                if ((this.__MonitoringRptSettings == null)) {
                    this.__MonitoringRptSettings = new MonitoringRptSettings();
                }
                return this.__MonitoringRptSettings;
            }
            set {
                this.__MonitoringRptSettings = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public OpenEnds OpenEnds {
            get {
                if ((this.__OpenEnds == null)) {
                    this.__OpenEnds = new OpenEnds();
                }
                return this.__OpenEnds;
            }
            set {
                this.__OpenEnds = value;
            }
        }
        
        /// <summary>
        /// Each of the three ReportGroups properties keeps its own instance, so filling
        /// InterviewersGroups leaves TimeSliceGroups and DateGroups untouched; assigning one
        /// instance to two properties would write the same groups under both element names.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ReportGroups InterviewersGroups {
            get {
                if ((this.__InterviewersGroups == null)) {
                    this.__InterviewersGroups = new ReportGroups();
                }
                return this.__InterviewersGroups;
            }
            set {
                this.__InterviewersGroups = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ReportGroups TimeSliceGroups {
            get {
                if ((this.__TimeSliceGroups == null)) {
                    this.__TimeSliceGroups = new ReportGroups();
                }
                return this.__TimeSliceGroups;
            }
            set {
                this.__TimeSliceGroups = value;
            }
        }
        
        /// <summary>
        /// Created on demand; a DateFilter element and a DateGroups element can both be present,
        /// each from its own field.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public DateFilter DateFilter {
            get {
                if ((this.__DateFilter == null)) {
                    this.__DateFilter = new DateFilter();
                }
                return this.__DateFilter;
            }
            set {
                this.__DateFilter = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ReportGroups DateGroups {
            get {
                if ((this.__DateGroups == null)) {
                    this.__DateGroups = new ReportGroups();
                }
                return this.__DateGroups;
            }
            set {
                this.__DateGroups = value;
            }
        }
        
        /// <summary>
        /// Created on demand like DateFilter; the two are independent fields.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public TimeFilter TimeFilter {
            get {
                if ((this.__TimeFilter == null)) {
                    this.__TimeFilter = new TimeFilter();
                }
                return this.__TimeFilter;
            }
            set {
                this.__TimeFilter = value;
            }
        }
        
        /// <summary>
        /// Kept apart from __InterviewersFilter: each has its own element name and instance, so
        /// both filters can appear in one request.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public InterviewersAlphanumericFilter InterviewersAlphanumericFilter {
            get {
                if ((this.__InterviewersAlphanumericFilter == null)) {
                    this.__InterviewersAlphanumericFilter = new InterviewersAlphanumericFilter();
                }
                return this.__InterviewersAlphanumericFilter;
            }
            set {
                this.__InterviewersAlphanumericFilter = value;
            }
        }
        
        /// <summary>
        /// The last section created on demand; as with the others, null assigned through the setter
        /// omits the element until the next read.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public DnisFilter DnisFilter {
            get {
                if ((this.__DnisFilter == null)) {
                    this.__DnisFilter = new DnisFilter();
                }
                return this.__DnisFilter;
            }
            set {
                this.__DnisFilter = value;
            }
        }
    }
}
