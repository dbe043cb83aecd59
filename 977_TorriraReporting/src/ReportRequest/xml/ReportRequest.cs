/*
 * Maps a report request XML document onto plain objects for XmlSerializer. A Report root carries
 * its options as XML attributes and nests DataSource, Projects, ReportLayout, grouping, filter and
 * statistic child elements, and ReportLayout in turn nests ColumnTypes and RowTypes. Each value is
 * stored in a public double-underscore field, which the serializer reads and writes, and a
 * same-named public property marked XmlIgnore gives code access to it. For int, bool and output
 * attributes, a companion ...Specified flag, set by the property setter, decides whether the
 * attribute is written at all, so an untouched 0 or false is left out. Child-element getters
 * create an empty instance on first read, and Projects and ColumnTypes wrap a typed collection
 * with list-style members.
 */
namespace Torrira.Reporting.ReportRequest.xml {
    /// <summary>
    /// Root of a request. Serializable only enables runtime field serialization; the XML shape
    /// comes from the Xml attributes on each field. Attribute-mapped fields end up on the start tag
    /// of the Report element no matter where they sit among the members, while element-mapped
    /// fields become child elements.
    /// </summary>
    [global::System.SerializableAttribute()]
    [global::System.Xml.Serialization.XmlTypeAttribute(TypeName = "Report", Namespace = "http://www.torrira.com/ReportRequest.xsd")]
    public class Report {
        /// <summary>
        /// Holds the id attribute value. It is public because XmlSerializer maps only public
        /// members. The id property is XmlIgnore so the value is not emitted twice, and
        /// EditorBrowsable Advanced hides the field from ordinary IntelliSense lists. Writing this
        /// field directly skips the setter, so __idSpecified stays as it was.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "id", DataType = "int")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public int __id;
        /// <summary>
        /// XmlSerializer pairs a member with a bool member of the same name plus Specified. While
        /// this flag is false, the id attribute is omitted on write, and on read the serializer
        /// sets it true when the attribute is present. XmlIgnore stops the flag itself from
        /// becoming an attribute. Example: a new Report serializes with no id, but after id = 0 it
        /// writes id="0".
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __idSpecified;
        /// <summary>
        /// Typed access to the id attribute; the serializer bypasses this property and works on the
        /// field and flag directly.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public int id {
            get {
                return this.__id;
            }
            set {
                this.__id = value;
                // Any assignment, including 0, marks the attribute as present so it will be
                // written. No setter path clears the flag again; to omit the attribute after
                // assigning it, set __idSpecified back to false.
                this.__idSpecified = true;
            }
        }
        /// <summary>
        /// String attributes have no Specified flag. The serializer leaves the attribute out while
        /// the field is null and writes it for any non-null value.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "name", DataType = "string")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __name;
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public string name {
            get {
                return this.__name;
            }
            set {
                this.__name = value;
            }
        }
        [global::System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "title", DataType = "string")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __title;
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public string title {
            get {
                return this.__title;
            }
            set {
                this.__title = value;
            }
        }
        /// <summary>
        /// No DataType is given here, so the serializer takes the attribute's text form from the
        /// outputType type itself.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "output")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public outputType __output;
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public outputType output {
            get {
                return this.__output;
            }
            set {
                this.__output = value;
                // As with id, assigning output marks it for writing. An untouched Report writes no
                // output attribute even though the field holds outputType's default value.
                this.__outputSpecified = true;
            }
        }
        /// <summary>
        /// This flag is declared after its property, which does not matter: the serializer matches
        /// the flag by name, not by position.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __outputSpecified;
        /// <summary>
        /// The group id travels as an xs:int attribute. Text that is not a valid int makes
        /// deserialization throw rather than leaving 0.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "reportGroupId", DataType = "int")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public int __reportGroupId;
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public int reportGroupId {
            get {
                return this.__reportGroupId;
            }
            set {
                this.__reportGroupId = value;
                this.__reportGroupIdSpecified = true;
            }
        }
        /// <summary>
        /// Tells a request with no reportGroupId attribute apart from one that explicitly sends 0.
        /// After reading XML, both cases leave __reportGroupId at 0, and only this flag differs.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __reportGroupIdSpecified;
        /// <summary>
        /// The filter is kept as opaque text. This class neither parses nor checks it, so its
        /// format is whatever the code producing and consuming the request agrees on. Null omits
        /// the attribute.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "interviewerFilter", DataType = "string")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __interviewerFilter;
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public string interviewerFilter {
            get {
                return this.__interviewerFilter;
            }
            set {
                this.__interviewerFilter = value;
            }
        }
        /// <summary>
        /// Handled the same way as interviewerFilter: opaque text that is omitted while null and
        /// otherwise passed through unchanged.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "resultCodeFilter", DataType = "string")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __resultCodeFilter;
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public string resultCodeFilter {
            get {
                return this.__resultCodeFilter;
            }
            set {
                this.__resultCodeFilter = value;
            }
        }
        /// <summary>
        /// DataType boolean writes the value as true or false. On read, the serializer's XmlConvert
        /// rules also accept 1 and 0.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "hasTotalFilterHorizontal", DataType = "boolean")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __hasTotalFilterHorizontal;
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool hasTotalFilterHorizontal {
            get {
                return this.__hasTotalFilterHorizontal;
            }
            set {
                this.__hasTotalFilterHorizontal = value;
                // Setting false still sets the flag, so hasTotalFilterHorizontal = false writes
                // the attribute as false, whereas never setting it writes nothing at all.
                this.__hasTotalFilterHorizontalSpecified = true;
            }
        }
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __hasTotalFilterHorizontalSpecified;
        /// <summary>
        /// Independent of the horizontal flag; nothing in this class requires the two total
        /// settings to agree or to appear together.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "hasTotalFilterVertical", DataType = "boolean")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __hasTotalFilterVertical;
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool hasTotalFilterVertical {
            get {
                return this.__hasTotalFilterVertical;
            }
            set {
                this.__hasTotalFilterVertical = value;
                this.__hasTotalFilterVerticalSpecified = true;
            }
        }
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __hasTotalFilterVerticalSpecified;
        /// <summary>
        /// Follows the same written-only-once-assigned rule as the other bool attributes; reading
        /// XML without it leaves false and an unset flag.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "hasEmptyLines", DataType = "boolean")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __hasEmptyLines;
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool hasEmptyLines {
            get {
                return this.__hasEmptyLines;
            }
            set {
                this.__hasEmptyLines = value;
                this.__hasEmptyLinesSpecified = true;
            }
        }
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __hasEmptyLinesSpecified;
        /// <summary>
        /// A text filter kept separate from the hasRespondentsFilter switch. The class does not
        /// link the two, so setting one leaves the other untouched.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "respondentFilter", DataType = "string")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __respondentFilter;
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public string respondentFilter {
            get {
                return this.__respondentFilter;
            }
            set {
                this.__respondentFilter = value;
            }
        }
        /// <summary>
        /// This switch attribute is separate from the DateFilter element. Setting it does not
        /// create DateFilter, and filling DateFilter neither sets this value nor its Specified
        /// flag.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "hasDateFilter", DataType = "boolean")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __hasDateFilter;
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool hasDateFilter {
            get {
                return this.__hasDateFilter;
            }
            set {
                this.__hasDateFilter = value;
                this.__hasDateFilterSpecified = true;
            }
        }
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __hasDateFilterSpecified;
        /// <summary>
        /// Likewise unrelated in code to the TimeFilter element: the switch and the element are
        /// read and written independently.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "hasTimeFilter", DataType = "boolean")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __hasTimeFilter;
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool hasTimeFilter {
            get {
                return this.__hasTimeFilter;
            }
            set {
                this.__hasTimeFilter = value;
                this.__hasTimeFilterSpecified = true;
            }
        }
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __hasTimeFilterSpecified;
        /// <summary>
        /// Unrelated in code to respondentFilter: this bool and that string are set, written and
        /// read independently.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "hasRespondentsFilter", DataType = "boolean")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __hasRespondentsFilter;
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool hasRespondentsFilter {
            get {
                return this.__hasRespondentsFilter;
            }
            set {
                this.__hasRespondentsFilter = value;
                this.__hasRespondentsFilterSpecified = true;
            }
        }
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __hasRespondentsFilterSpecified;
        /// <summary>
        /// Free text with no Specified flag; omitted while null.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "description", DataType = "string")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __description;
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public string description {
            get {
                return this.__description;
            }
            set {
                this.__description = value;
            }
        }
        /// <summary>
        /// Not tied in code to the QuestionStatisticGroup element; a caller has to set both when
        /// both are wanted.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "hasVerticalStatistics", DataType = "boolean")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __hasVerticalStatistics;
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool hasVerticalStatistics {
            get {
                return this.__hasVerticalStatistics;
            }
            set {
                this.__hasVerticalStatistics = value;
                this.__hasVerticalStatisticsSpecified = true;
            }
        }
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __hasVerticalStatisticsSpecified;
        /// <summary>
        /// Like the other bool switches, this is written only after assignment, and an absent
        /// attribute reads back as false with the flag unset.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "hasGroupByInterviewer", DataType = "boolean")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __hasGroupByInterviewer;
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool hasGroupByInterviewer {
            get {
                return this.__hasGroupByInterviewer;
            }
            set {
                this.__hasGroupByInterviewer = value;
                this.__hasGroupByInterviewerSpecified = true;
            }
        }
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __hasGroupByInterviewerSpecified;
        /// <summary>
        /// Another independent switch; nothing here checks it against hasGroupByInterviewer or
        /// InterviewerGroups.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "displayAllInterviewers", DataType = "boolean")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __displayAllInterviewers;
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool displayAllInterviewers {
            get {
                return this.__displayAllInterviewers;
            }
            set {
                this.__displayAllInterviewers = value;
                this.__displayAllInterviewersSpecified = true;
            }
        }
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __displayAllInterviewersSpecified;
        /// <summary>
        /// Written only once assigned; it has no link in this class to the Projects element.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "hasGroupByProject", DataType = "boolean")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __hasGroupByProject;
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool hasGroupByProject {
            get {
                return this.__hasGroupByProject;
            }
            set {
                this.__hasGroupByProject = value;
                this.__hasGroupByProjectSpecified = true;
            }
        }
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __hasGroupByProjectSpecified;
        /// <summary>
        /// Format text passed through unchanged; nothing here validates it.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "timeFormat", DataType = "string")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __timeFormat;
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public string timeFormat {
            get {
                return this.__timeFormat;
            }
            set {
                this.__timeFormat = value;
            }
        }
        /// <summary>
        /// Follows the same Specified pattern as the other bool attributes.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "hasGrandTotalFilter", DataType = "boolean")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __hasGrandTotalFilter;
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool hasGrandTotalFilter {
            get {
                return this.__hasGrandTotalFilter;
            }
            set {
                this.__hasGrandTotalFilter = value;
                this.__hasGrandTotalFilterSpecified = true;
            }
        }
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __hasGrandTotalFilterSpecified;
        /// <summary>
        /// The attribute name is capitalised, and XML names are case-sensitive, so an attribute
        /// spelled numberOfDecimal is not matched. In that case this value stays 0 with its flag
        /// false. Any int is accepted, including negatives; no range is enforced here.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "NumberOfDecimal", DataType = "int")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public int __NumberOfDecimal;
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public int NumberOfDecimal {
            get {
                return this.__NumberOfDecimal;
            }
            set {
                this.__NumberOfDecimal = value;
                this.__NumberOfDecimalSpecified = true;
            }
        }
        /// <summary>
        /// Lets a consumer tell an explicit NumberOfDecimal="0" from an absent attribute, since
        /// both leave the value at 0.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __NumberOfDecimalSpecified;
        /// <summary>
        /// Also capitalised on the wire. It is opaque text with no Specified flag and is omitted
        /// while null.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "RoundOption", DataType = "string")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __RoundOption;
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public string RoundOption {
            get {
                return this.__RoundOption;
            }
            set {
                this.__RoundOption = value;
            }
        }
        /// <summary>
        /// Opaque text, omitted while null.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "displayFilterOptions", DataType = "string")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __displayFilterOptions;
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public string displayFilterOptions {
            get {
                return this.__displayFilterOptions;
            }
            set {
                this.__displayFilterOptions = value;
            }
        }
        /// <summary>
        /// Kept as plain text. resultCodeLanguage below is a separate attribute, so the two values
        /// can differ in one request.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "labelLanguage", DataType = "string")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __labelLanguage;
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public string labelLanguage {
            get {
                return this.__labelLanguage;
            }
            set {
                this.__labelLanguage = value;
            }
        }
        [global::System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "resultCodeLanguage", DataType = "string")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __resultCodeLanguage;
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public string resultCodeLanguage {
            get {
                return this.__resultCodeLanguage;
            }
            set {
                this.__resultCodeLanguage = value;
            }
        }
        /// <summary>
        /// Child element written as a namespace-qualified DataSource element. While the field is
        /// null, the serializer leaves the element out entirely.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute(ElementName = "DataSource", Form = global::System.Xml.Schema.XmlSchemaForm.Qualified, Namespace = "http://www.torrira.com/ReportRequest.xsd", Type = typeof(DataSource))]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public DataSource __DataSource;
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public DataSource DataSource {
            get {
                // Creating the object on first read lets code write
                // report.DataSource.initialCatalog = x without a null check. It also means that
                // merely reading the property turns an absent element into an empty DataSource
                // element on the next serialize.
                if ((this.__DataSource == null)) {
                    this.__DataSource = new DataSource();
                }
                return this.__DataSource;
            }
            set {
                // Assigning null is accepted and removes the element from output; the next get
                // then replaces it with a fresh empty instance.
                this.__DataSource = value;
            }
        }
        /// <summary>
        /// Wrapper element around the project list. Its own getter below creates it on first read,
        /// the same as DataSource.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute(ElementName = "Projects", Form = global::System.Xml.Schema.XmlSchemaForm.Qualified, Namespace = "http://www.torrira.com/ReportRequest.xsd", Type = typeof(Projects))]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public Projects __Projects;
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public Projects Projects {
            get {
                // Because Projects creates its collection lazily too, an instance created here
                // still writes as an empty Projects element until items are added.
                if ((this.__Projects == null)) {
                    this.__Projects = new Projects();
                }
                return this.__Projects;
            }
            set {
                this.__Projects = value;
            }
        }
        /// <summary>
        /// Layout settings are nested as an element rather than attributes, so the layout's own id
        /// and name sit on that child element.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute(ElementName = "ReportLayout", Form = global::System.Xml.Schema.XmlSchemaForm.Qualified, Namespace = "http://www.torrira.com/ReportRequest.xsd", Type = typeof(ReportLayout))]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public ReportLayout __ReportLayout;
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public ReportLayout ReportLayout {
            get {
                if ((this.__ReportLayout == null)) {
                    this.__ReportLayout = new ReportLayout();
                }
                return this.__ReportLayout;
            }
            set {
                this.__ReportLayout = value;
            }
        }
        /// <summary>
        /// Four members share the ReportGroups type: this one and ResultCodeGroups, DateGroups and
        /// TimeSliceGroups below. Only the element name tells them apart in the XML, so changing an
        /// ElementName moves data into a different grouping on read.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute(ElementName = "InterviewerGroups", Form = global::System.Xml.Schema.XmlSchemaForm.Qualified, Namespace = "http://www.torrira.com/ReportRequest.xsd", Type = typeof(ReportGroups))]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public ReportGroups __InterviewerGroups;
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public ReportGroups InterviewerGroups {
            get {
                // Same create-on-read rule; reading InterviewerGroups just to inspect it makes the
                // element appear, empty, in later output.
                if ((this.__InterviewerGroups == null)) {
                    this.__InterviewerGroups = new ReportGroups();
                }
                return this.__InterviewerGroups;
            }
            set {
                this.__InterviewerGroups = value;
            }
        }
        /// <summary>
        /// Same ReportGroups type as InterviewerGroups, distinguished only by the ResultCodeGroups
        /// element name.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute(ElementName = "ResultCodeGroups", Form = global::System.Xml.Schema.XmlSchemaForm.Qualified, Namespace = "http://www.torrira.com/ReportRequest.xsd", Type = typeof(ReportGroups))]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public ReportGroups __ResultCodeGroups;
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public ReportGroups ResultCodeGroups {
            get {
                if ((this.__ResultCodeGroups == null)) {
                    this.__ResultCodeGroups = new ReportGroups();
                }
                return this.__ResultCodeGroups;
            }
            set {
                this.__ResultCodeGroups = value;
            }
        }
        /// <summary>
        /// Grouping by date, stored as its own ReportGroups instance under the DateGroups element
        /// name.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute(ElementName = "DateGroups", Form = global::System.Xml.Schema.XmlSchemaForm.Qualified, Namespace = "http://www.torrira.com/ReportRequest.xsd", Type = typeof(ReportGroups))]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public ReportGroups __DateGroups;
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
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
        /// Grouping under the TimeSliceGroups element name; it is a separate instance from
        /// DateGroups, so changes to one never show in the other.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute(ElementName = "TimeSliceGroups", Form = global::System.Xml.Schema.XmlSchemaForm.Qualified, Namespace = "http://www.torrira.com/ReportRequest.xsd", Type = typeof(ReportGroups))]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public ReportGroups __TimeSliceGroups;
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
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
        /// Element read and written independently of the hasDateFilter switch attribute above.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute(ElementName = "DateFilter", Form = global::System.Xml.Schema.XmlSchemaForm.Qualified, Namespace = "http://www.torrira.com/ReportRequest.xsd", Type = typeof(DateFilter))]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public DateFilter __DateFilter;
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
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
        /// <summary>
        /// Element read and written independently of the hasTimeFilter switch attribute above.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute(ElementName = "TimeFilter", Form = global::System.Xml.Schema.XmlSchemaForm.Qualified, Namespace = "http://www.torrira.com/ReportRequest.xsd", Type = typeof(TimeFilter))]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public TimeFilter __TimeFilter;
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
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
        /// Has no matching switch attribute on Report; whether it applies is not decided by
        /// anything in this class.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute(ElementName = "VariableFilter", Form = global::System.Xml.Schema.XmlSchemaForm.Qualified, Namespace = "http://www.torrira.com/ReportRequest.xsd", Type = typeof(VariableFilter))]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public VariableFilter __VariableFilter;
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public VariableFilter VariableFilter {
            get {
                if ((this.__VariableFilter == null)) {
                    this.__VariableFilter = new VariableFilter();
                }
                return this.__VariableFilter;
            }
            set {
                this.__VariableFilter = value;
            }
        }
        /// <summary>
        /// Singular element, not a list: one QuestionStatisticGroup per request at most in this
        /// mapping.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute(ElementName = "QuestionStatisticGroup", Form = global::System.Xml.Schema.XmlSchemaForm.Qualified, Namespace = "http://www.torrira.com/ReportRequest.xsd", Type = typeof(QuestionStatisticGroup))]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public QuestionStatisticGroup __QuestionStatisticGroup;
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public QuestionStatisticGroup QuestionStatisticGroup {
            get {
                // As with every child getter here, the first read allocates an empty group, which
                // is then written as an empty element.
                if ((this.__QuestionStatisticGroup == null)) {
                    this.__QuestionStatisticGroup = new QuestionStatisticGroup();
                }
                return this.__QuestionStatisticGroup;
            }
            set {
                this.__QuestionStatisticGroup = value;
            }
        }
    }
    /// <summary>
    /// Two string attributes that say where report data comes from. Both are omitted while null,
    /// and nothing in this class builds or checks a connection from them.
    /// </summary>
    [global::System.SerializableAttribute()]
    [global::System.Xml.Serialization.XmlTypeAttribute(TypeName = "DataSource", Namespace = "http://www.torrira.com/ReportRequest.xsd")]
    public class DataSource {
        /// <summary>
        /// The attribute keeps a lower-case name, matching the property, on the DataSource element.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "dataSource", DataType = "string")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __dataSource;
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public string dataSource {
            get {
                return this.__dataSource;
            }
            set {
                this.__dataSource = value;
            }
        }
        /// <summary>
        /// Stored as given; no trimming or validation happens here.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "initialCatalog", DataType = "string")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __initialCatalog;
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public string initialCatalog {
            get {
                return this.__initialCatalog;
            }
            set {
                this.__initialCatalog = value;
            }
        }
    }
    /// <summary>
    /// Container element whose content is a flat run of Project elements with no extra wrapper,
    /// because the collection field carries XmlElement rather than XmlArray. The members below go
    /// through the lazy ProjectCollection getter, so calling any of them on a fresh Projects
    /// creates the collection first.
    /// </summary>
    [global::System.SerializableAttribute()]
    [global::System.Xml.Serialization.XmlTypeAttribute(TypeName = "Projects", Namespace = "http://www.torrira.com/ReportRequest.xsd")]
    public class Projects {
        /// <summary>
        /// ElementName Project together with Type typeof(Project) makes each collection item a
        /// Project element in the request namespace, read back as a Project.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute(ElementName = "Project", Form = global::System.Xml.Schema.XmlSchemaForm.Qualified, Namespace = "http://www.torrira.com/ReportRequest.xsd", Type = typeof(Project))]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public ProjectCollection __ProjectCollection;
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public ProjectCollection ProjectCollection {
            get {
                // Creating an empty collection adds nothing to the XML: with XmlElement mapping
                // each item is one element, so zero items write zero elements.
                if ((this.__ProjectCollection == null)) {
                    this.__ProjectCollection = new ProjectCollection();
                }
                return this.__ProjectCollection;
            }
            set {
                this.__ProjectCollection = value;
            }
        }
        /// <summary>
        /// DispId -4 is the COM new-enum dispatch id, so COM clients can enumerate the projects. In
        /// C#, foreach also works because the class exposes a public GetEnumerator.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(-4)]
        public global::System.Collections.IEnumerator GetEnumerator() {
            return this.ProjectCollection.GetEnumerator();
        }

        /// <summary>
        /// Passes the argument straight to the collection and returns whatever the collection's Add
        /// returns; no checks happen here.
        /// </summary>
        public Project Add(Project obj) {
            return this.ProjectCollection.Add(obj);
        }

        /// <summary>
        /// Read-only positional access. Bounds are handled by the collection's indexer, not here.
        /// XmlIgnore on these helper members keeps them out of the XML mapping.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public Project this[int index] {
            get {
                return this.ProjectCollection[index];
            }
        }

        /// <summary>
        /// Reflects the live collection, so it changes right away after Add, Clear or Remove.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public int Count {
            get {
                return this.ProjectCollection.Count;
            }
        }

        /// <summary>
        /// Empties the list but keeps the same collection object, so the next serialize writes an
        /// empty Projects element with no Project children.
        /// </summary>
        public void Clear() {
            this.ProjectCollection.Clear();
        }

        /// <summary>
        /// Fetches the item by position first so it can be returned, then removes it by value
        /// through the collection's own Remove. The return value lets a caller reuse the removed
        /// Project.
        /// </summary>
        public Project Remove(int index) {
            Project projectObject = this.ProjectCollection[index];
            this.ProjectCollection.Remove(projectObject);
            return projectObject;
        }

        /// <summary>
        /// Goes through the collection cast to ArrayList, so any object can be passed.
        /// ArrayList.Remove drops the first element equal to it and does nothing when none matches.
        /// </summary>
        public void Remove(object obj) {
            ((global::System.Collections.ArrayList)(this.ProjectCollection)).Remove(obj);
        }
    }
    /// <summary>
    /// One project entry inside Projects: an id with a Specified flag, and a name.
    /// </summary>
    [global::System.SerializableAttribute()]
    [global::System.Xml.Serialization.XmlTypeAttribute(TypeName = "Project", Namespace = "http://www.torrira.com/ReportRequest.xsd")]
    public class Project {
        /// <summary>
        /// A project id is written once assigned, even when it is 0. A Project built by the
        /// serializer from XML that lacks an id keeps __idSpecified false.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "id", DataType = "int")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public int __id;
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public int id {
            get {
                return this.__id;
            }
            set {
                this.__id = value;
                this.__idSpecified = true;
            }
        }
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __idSpecified;
        /// <summary>
        /// Omitted while null, like the other string attributes.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "name", DataType = "string")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __name;
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public string name {
            get {
                return this.__name;
            }
            set {
                this.__name = value;
            }
        }
    }
    /// <summary>
    /// Layout reference by id and name, with ColumnTypes and RowTypes child elements that follow
    /// the same create-on-read rule as the children of Report.
    /// </summary>
    [global::System.SerializableAttribute()]
    [global::System.Xml.Serialization.XmlTypeAttribute(TypeName = "ReportLayout", Namespace = "http://www.torrira.com/ReportRequest.xsd")]
    public class ReportLayout {
        /// <summary>
        /// Same Specified pairing as Report.id: assigning any value, 0 included, causes the id
        /// attribute to be written.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "id", DataType = "int")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public int __id;
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public int id {
            get {
                return this.__id;
            }
            set {
                this.__id = value;
                this.__idSpecified = true;
            }
        }
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __idSpecified;
        [global::System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "name", DataType = "string")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __name;
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public string name {
            get {
                return this.__name;
            }
            set {
                this.__name = value;
            }
        }
        /// <summary>
        /// Column definitions are nested as a ColumnTypes element that holds a flat run of
        /// ObjectType elements.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute(ElementName = "ColumnTypes", Form = global::System.Xml.Schema.XmlSchemaForm.Qualified, Namespace = "http://www.torrira.com/ReportRequest.xsd", Type = typeof(ColumnTypes))]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public ColumnTypes __ColumnTypes;
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public ColumnTypes ColumnTypes {
            get {
                // Reading ColumnTypes to add items is enough; the instance created here is the one
                // that gets serialized.
                if ((this.__ColumnTypes == null)) {
                    this.__ColumnTypes = new ColumnTypes();
                }
                return this.__ColumnTypes;
            }
            set {
                this.__ColumnTypes = value;
            }
        }
        /// <summary>
        /// Row definitions live in a separate RowTypes element, so rows and columns are never mixed
        /// in one list.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute(ElementName = "RowTypes", Form = global::System.Xml.Schema.XmlSchemaForm.Qualified, Namespace = "http://www.torrira.com/ReportRequest.xsd", Type = typeof(RowTypes))]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public RowTypes __RowTypes;
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public RowTypes RowTypes {
            get {
                if ((this.__RowTypes == null)) {
                    this.__RowTypes = new RowTypes();
                }
                return this.__RowTypes;
            }
            set {
                this.__RowTypes = value;
            }
        }
    }
    /// <summary>
    /// Same wrapper shape as Projects, holding ObjectType items written as a flat run of ObjectType
    /// elements. Its members forward to ObjectTypeCollection in the same way.
    /// </summary>
    [global::System.SerializableAttribute()]
    [global::System.Xml.Serialization.XmlTypeAttribute(TypeName = "ColumnTypes", Namespace = "http://www.torrira.com/ReportRequest.xsd")]
    public class ColumnTypes {
        /// <summary>
        /// Each item becomes an ObjectType element directly inside ColumnTypes, with no extra
        /// wrapper element.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute(ElementName = "ObjectType", Form = global::System.Xml.Schema.XmlSchemaForm.Qualified, Namespace = "http://www.torrira.com/ReportRequest.xsd", Type = typeof(ObjectType))]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public ObjectTypeCollection __ObjectTypeCollection;
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public ObjectTypeCollection ObjectTypeCollection {
            get {
                if ((this.__ObjectTypeCollection == null)) {
                    this.__ObjectTypeCollection = new ObjectTypeCollection();
                }
                return this.__ObjectTypeCollection;
            }
            set {
                this.__ObjectTypeCollection = value;
            }
        }
        /// <summary>
        /// Same COM new-enum id as Projects.GetEnumerator; it also enables foreach over the column
        /// types.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(-4)]
        public global::System.Collections.IEnumerator GetEnumerator() {
            return this.ObjectTypeCollection.GetEnumerator();
        }

        /// <summary>
        /// Returns the collection's own result for Add without any checks in this class.
        /// </summary>
        public ObjectType Add(ObjectType obj) {
            return this.ObjectTypeCollection.Add(obj);
        }

        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public ObjectType this[int index] {
            get {
                return this.ObjectTypeCollection[index];
            }
        }

        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public int Count {
            get {
                return this.ObjectTypeCollection.Count;
            }
        }

        /// <summary>
        /// Keeps the same collection object, so later Add calls refill it in place.
        /// </summary>
        public void Clear() {
            this.ObjectTypeCollection.Clear();
        }

        /// <summary>
        /// Looks the item up by index, removes that object by value, and returns it to the caller.
        /// </summary>
        public ObjectType Remove(int index) {
            ObjectType objecttypeObject = this.ObjectTypeCollection[index];
            this.ObjectTypeCollection.Remove(objecttypeObject);
            return objecttypeObject;
        }

        /// <summary>
        /// Goes through the ArrayList cast, so any object is accepted. A value with no equal
        /// element is simply not removed.
        /// </summary>
        public void Remove(object obj) {
            ((global::System.Collections.ArrayList)(this.ObjectTypeCollection)).Remove(obj);
        }
    }
}
