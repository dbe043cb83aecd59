/*
 * Maps the layout settings of a report request, and a list of result-code groups, to and from XML
 * through XmlSerializer. In both classes the serializer reads and writes the public
 * double-underscore fields. The properties with the same plain names are marked XmlIgnore, so each
 * value appears only once in the XML. For value-typed Layout members, a companion Specified flag
 * decides whether the value is written at all, and every such property setter raises that flag. As
 * a result, only values assigned through a property or read in from XML reach the output.
 * ResultCodeGroups wraps a collection that it creates lazily on first access and offers list-style
 * helpers over it.
 */
namespace Torrira.Reporting.GenericReportRequest.xml {
    using System.Xml.Serialization;
    /// <summary>
    /// Serialized as the Layout type of the report-request namespace. The fields up to
    /// __DisplayCallStatisticsInterviewerSpecified become XML attributes, and the fields from
    /// __hasTablePerCrossing onward become qualified child elements. No constructor is declared, so
    /// a new instance has every flag false, every number 0, every string null and every Specified
    /// flag false. It therefore serializes as an empty Layout element until something is assigned.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Layout", Namespace="http://www.torrira.com/ReportRequest.xsd")]
    public class Layout {
        
        /// <summary>
        /// Backing field for the title attribute. As a string it needs no Specified companion:
        /// XmlSerializer leaves the attribute out when the field is null and writes title="" for an
        /// empty string.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "title", DataType = "string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __title;
        
        /// <summary>
        /// Written as hasVerticalTotal="true" or "false" in XSD boolean form, but only while
        /// __hasVerticalTotalSpecified is true. When the incoming XML lacks the attribute, this
        /// stays false.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="hasVerticalTotal", DataType="boolean")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __hasVerticalTotal;
        
        /// <summary>
        /// XmlSerializer pairs this with __hasVerticalTotal by the Specified suffix. False
        /// suppresses the attribute on writing, and reading sets it true when the attribute is
        /// present. Being XmlIgnore itself, it never appears in the XML.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __hasVerticalTotalSpecified;
        
        /// <summary>
        /// Same attribute-plus-Specified pattern as __hasVerticalTotal, so a false here is written
        /// only once the flag below has been raised.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="hasHorizontalTotal", DataType="boolean")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __hasHorizontalTotal;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __hasHorizontalTotalSpecified;
        
        /// <summary>
        /// Attribute hasGrandTotalFilter. As with every boolean in this class, the false default
        /// and an explicitly assigned false can only be told apart by the matching Specified flag.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="hasGrandTotalFilter", DataType="boolean")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __hasGrandTotalFilter;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __hasGrandTotalFilterSpecified;
        
        /// <summary>
        /// hasDateFilter attribute, emitted only while __hasDateFilterSpecified is true.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="hasDateFilter", DataType="boolean")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __hasDateFilter;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __hasDateFilterSpecified;
        
        /// <summary>
        /// hasEmptyLines attribute, under the same Specified rule.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="hasEmptyLines", DataType="boolean")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __hasEmptyLines;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __hasEmptyLinesSpecified;
        
        /// <summary>
        /// hasTimeFilter attribute. If the XML omits it, the field reads back as false with its
        /// flag still false, so a later write omits it again; absence survives a round trip.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="hasTimeFilter", DataType="boolean")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __hasTimeFilter;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __hasTimeFilterSpecified;
        
        /// <summary>
        /// hasRespondentsFilter attribute, paired with the flag declared just below it.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="hasRespondentsFilter", DataType="boolean")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __hasRespondentsFilter;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __hasRespondentsFilterSpecified;
        
        /// <summary>
        /// timeFormat is held as free text. No format is checked here, and null leaves the
        /// attribute out.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "timeFormat", DataType = "string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __timeFormat;
        
        /// <summary>
        /// roundOption is likewise a plain string attribute, with no Specified flag and no check on
        /// its content.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "roundOption", DataType = "string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __roundOption;
        
        /// <summary>
        /// numberOfDecimal is written in XSD int form. Emission depends on
        /// __numberOfDecimalSpecified, not on the value: an assigned 0 is written as
        /// numberOfDecimal="0", while a 0 that was never assigned is omitted. Negative values pass
        /// through unchecked.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="numberOfDecimal", DataType="int")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int __numberOfDecimal;
        
        /// <summary>
        /// Raised by the numberOfDecimal setter and by the serializer on reading. No property
        /// lowers it again, so removing the attribute after an assignment means setting this field
        /// to false directly, and the same holds for every Specified flag here.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __numberOfDecimalSpecified;
        
        /// <summary>
        /// description attribute, a string with no Specified flag; null omits it.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "description", DataType = "string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __description;
        
        /// <summary>
        /// hideQuotasDefinition attribute, a boolean paired with the flag below.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="hideQuotasDefinition", DataType="boolean")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __hideQuotasDefinition;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __hideQuotasDefinitionSpecified;
        
        /// <summary>
        /// Attribute typed by displayStatus and given no DataType, so XmlSerializer derives its
        /// text from that type. Until the flag below is raised, the field keeps that type's default
        /// and is not written.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "filterDefinitionDisplay")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public displayStatus __filterDefinitionDisplay;
        
        /// <summary>
        /// Without this flag, the default held in __filterDefinitionDisplay is never written, so a
        /// reader of the XML cannot tell it from a setting that was left out.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __filterDefinitionDisplaySpecified;
        
        /// <summary>
        /// hasEmptyColumns attribute, following the same boolean-plus-flag pattern.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="hasEmptyColumns", DataType="boolean")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __hasEmptyColumns;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __hasEmptyColumnsSpecified;
        
        /// <summary>
        /// hasVerticalPercentage is an attribute, whereas hasHorizontalPercentage further down is a
        /// child element, so code reading the raw XML must look for them in different places.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="hasVerticalPercentage", DataType="boolean")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __hasVerticalPercentage;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __hasVerticalPercentageSpecified;
        
        /// <summary>
        /// dataLanguage is an unchecked string attribute; any text, including an empty string, is
        /// written as given.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "dataLanguage", DataType = "string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __dataLanguage;
        
        /// <summary>
        /// variableChoiceDisplay is a string rather than a typed value, so any text is accepted and
        /// round-tripped unchanged.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "variableChoiceDisplay", DataType = "string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __variableChoiceDisplay;
        
        /// <summary>
        /// replaceZeroValuesByBlanks attribute, a boolean written only when its flag is set.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="replaceZeroValuesByBlanks", DataType="boolean")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __replaceZeroValuesByBlanks;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __replaceZeroValuesByBlanksSpecified;
        
        /// <summary>
        /// The XML attribute is named groupByType while its type is groupBy. The Specified flag
        /// below governs whether it is emitted.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="groupByType")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public groupBy __groupByType;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __groupByTypeSpecified;
        
        /// <summary>
        /// From here, the attribute names start with a capital letter. XML names are
        /// case-sensitive, so incoming documents must use exactly DisplayDailyTracking for it to be
        /// read.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="DisplayDailyTracking", DataType="boolean")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __DisplayDailyTracking;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __DisplayDailyTrackingSpecified;
        
        /// <summary>
        /// DisplayTop5ResultCode attribute, a boolean with its own Specified flag.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="DisplayTop5ResultCode", DataType="boolean")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __DisplayTop5ResultCode;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __DisplayTop5ResultCodeSpecified;
        
        /// <summary>
        /// DisplayTop5Interviewer attribute, under the same rule.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="DisplayTop5Interviewer", DataType="boolean")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __DisplayTop5Interviewer;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __DisplayTop5InterviewerSpecified;
        
        /// <summary>
        /// DisplayBot5Interviewer attribute, paired with the flag below.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="DisplayBot5Interviewer", DataType="boolean")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __DisplayBot5Interviewer;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __DisplayBot5InterviewerSpecified;
        
        /// <summary>
        /// resultCodeLanguage is a separate string attribute from dataLanguage. Both are stored
        /// unchecked, and null omits it.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "resultCodeLanguage", DataType = "string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __resultCodeLanguage;
        
        /// <summary>
        /// DisplayRTFFormat attribute, a boolean emitted only once specified.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="DisplayRTFFormat", DataType="boolean")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __DisplayRTFFormat;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __DisplayRTFFormatSpecified;
        
        /// <summary>
        /// DisplayCallStatisticsDateTime attribute, boolean plus flag.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="DisplayCallStatisticsDateTime", DataType="boolean")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __DisplayCallStatisticsDateTime;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __DisplayCallStatisticsDateTimeSpecified;
        
        /// <summary>
        /// Last member mapped as an attribute. Everything after it is written as a child element.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="DisplayCallStatisticsInterviewer", DataType="boolean")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __DisplayCallStatisticsInterviewer;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __DisplayCallStatisticsInterviewerSpecified;
        
        /// <summary>
        /// First member mapped as a child element. Form Qualified places the element in the
        /// report-request namespace, and IsNullable=false means no xsi:nil is ever written, so
        /// omission is controlled only by __hasTablePerCrossingSpecified.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName="hasTablePerCrossing", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="boolean", Namespace="http://www.torrira.com/ReportRequest.xsd")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __hasTablePerCrossing;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __hasTablePerCrossingSpecified;
        
        /// <summary>
        /// hasHorizontalPercentage element, written as true or false inside its own tags and paired
        /// with the flag below.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName="hasHorizontalPercentage", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="boolean", Namespace="http://www.torrira.com/ReportRequest.xsd")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __hasHorizontalPercentage;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __hasHorizontalPercentageSpecified;
        
        /// <summary>
        /// Element holding a variableLabelOption value. Since no DataType is given, its text form
        /// comes from that type.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName="crossTabLabelOption", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.torrira.com/ReportRequest.xsd")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public variableLabelOption __crossTabLabelOption;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __crossTabLabelOptionSpecified;
        
        /// <summary>
        /// Element holding an HTMLOption value. It is written only while __htmlOptionSpecified is
        /// true, even when a value has been stored in this field directly.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName="htmlOption", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.torrira.com/ReportRequest.xsd")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public HTMLOption __htmlOption;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __htmlOptionSpecified;
        
        /// <summary>
        /// logoImageUrl is a string element with no Specified flag. Null omits the element, and any
        /// other value, including an empty string, is written. Nothing here checks that the text is
        /// a URL.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "logoImageUrl", IsNullable = false, Form = System.Xml.Schema.XmlSchemaForm.Qualified, DataType = "string", Namespace = "http://www.torrira.com/ReportRequest.xsd")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __logoImageUrl;
        
        /// <summary>
        /// tableBannerOrientation element, typed by orientation and emitted once its flag is
        /// raised.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName="tableBannerOrientation", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.torrira.com/ReportRequest.xsd")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public orientation __tableBannerOrientation;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __tableBannerOrientationSpecified;
        
        /// <summary>
        /// pageSize element in XSD int form. Like the other numbers here, it has no range check,
        /// and an assigned 0 is still written.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName="pageSize", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="int", Namespace="http://www.torrira.com/ReportRequest.xsd")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int __pageSize;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __pageSizeSpecified;
        
        /// <summary>
        /// minimumSecondsPause element, an int with no range check, written only once specified.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName="minimumSecondsPause", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="int", Namespace="http://www.torrira.com/ReportRequest.xsd")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int __minimumSecondsPause;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __minimumSecondsPauseSpecified;
        
        /// <summary>
        /// DisplayAnswersWithNoOpenEnd element, a boolean paired with the flag below.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName="DisplayAnswersWithNoOpenEnd", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="boolean", Namespace="http://www.torrira.com/ReportRequest.xsd")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __DisplayAnswersWithNoOpenEnd;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __DisplayAnswersWithNoOpenEndSpecified;
        
        /// <summary>
        /// ExcludeRecodedCases element, a boolean under the same rule.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName="ExcludeRecodedCases", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="boolean", Namespace="http://www.torrira.com/ReportRequest.xsd")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __ExcludeRecodedCases;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __ExcludeRecodedCasesSpecified;
        
        /// <summary>
        /// AcceptableWaitTime element, the last member of Layout, an int emitted only once
        /// specified.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName="AcceptableWaitTime", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="int", Namespace="http://www.torrira.com/ReportRequest.xsd")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int __AcceptableWaitTime;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __AcceptableWaitTimeSpecified;
        
        /// <summary>
        /// String properties such as this one are plain pass-throughs. There is no flag to raise,
        /// and null in turn removes the attribute.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string title {
            get {
                return this.__title;
            }
            set {
                this.__title = value;
            }
        }
        
        /// <summary>
        /// Assigning any value, false included, marks the member as specified. After
        /// hasVerticalTotal = false, the XML carries hasVerticalTotal="false". The getter returns
        /// false in that case and also when nothing was ever assigned.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool hasVerticalTotal {
            get {
                return this.__hasVerticalTotal;
            }
            set {
                this.__hasVerticalTotal = value;
                this.__hasVerticalTotalSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool hasHorizontalTotal {
            get {
                return this.__hasHorizontalTotal;
            }
            set {
                this.__hasHorizontalTotal = value;
                this.__hasHorizontalTotalSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool hasGrandTotalFilter {
            get {
                return this.__hasGrandTotalFilter;
            }
            set {
                this.__hasGrandTotalFilter = value;
                this.__hasGrandTotalFilterSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool hasDateFilter {
            get {
                return this.__hasDateFilter;
            }
            set {
                this.__hasDateFilter = value;
                this.__hasDateFilterSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool hasEmptyLines {
            get {
                return this.__hasEmptyLines;
            }
            set {
                this.__hasEmptyLines = value;
                this.__hasEmptyLinesSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool hasTimeFilter {
            get {
                return this.__hasTimeFilter;
            }
            set {
                this.__hasTimeFilter = value;
                this.__hasTimeFilterSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool hasRespondentsFilter {
            get {
                return this.__hasRespondentsFilter;
            }
            set {
                this.__hasRespondentsFilter = value;
                this.__hasRespondentsFilterSpecified = true;
            }
        }

        /// <summary>
        /// Pass-through with no validation: whatever string is stored becomes the attribute text.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string timeFormat {
            get {
                return this.__timeFormat;
            }
            set {
                this.__timeFormat = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string roundOption {
            get {
                return this.__roundOption;
            }
            set {
                this.__roundOption = value;
            }
        }
        
        /// <summary>
        /// For example, numberOfDecimal = 2 stores 2, raises the flag, and yields
        /// numberOfDecimal="2". A value of -1 is stored and written just the same.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int numberOfDecimal {
            get {
                return this.__numberOfDecimal;
            }
            set {
                this.__numberOfDecimal = value;
                this.__numberOfDecimalSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string description {
            get {
                return this.__description;
            }
            set {
                this.__description = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool hideQuotasDefinition {
            get {
                return this.__hideQuotasDefinition;
            }
            set {
                this.__hideQuotasDefinition = value;
                this.__hideQuotasDefinitionSpecified = true;
            }
        }
        
        /// <summary>
        /// Assigning the type's default value still raises the flag, so that default is then
        /// written explicitly instead of being left out.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public displayStatus filterDefinitionDisplay {
            get {
                return this.__filterDefinitionDisplay;
            }
            set {
                this.__filterDefinitionDisplay = value;
                this.__filterDefinitionDisplaySpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool hasEmptyColumns {
            get {
                return this.__hasEmptyColumns;
            }
            set {
                this.__hasEmptyColumns = value;
                this.__hasEmptyColumnsSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool hasVerticalPercentage {
            get {
                return this.__hasVerticalPercentage;
            }
            set {
                this.__hasVerticalPercentage = value;
                this.__hasVerticalPercentageSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string dataLanguage {
            get {
                return this.__dataLanguage;
            }
            set {
                this.__dataLanguage = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string variableChoiceDisplay {
            get {
                return this.__variableChoiceDisplay;
            }
            set {
                this.__variableChoiceDisplay = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool replaceZeroValuesByBlanks {
            get {
                return this.__replaceZeroValuesByBlanks;
            }
            set {
                this.__replaceZeroValuesByBlanks = value;
                this.__replaceZeroValuesByBlanksSpecified = true;
            }
        }
        
        /// <summary>
        /// The property keeps the attribute's name groupByType rather than the type name groupBy.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public groupBy groupByType {
            get {
                return this.__groupByType;
            }
            set {
                this.__groupByType = value;
                this.__groupByTypeSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DisplayDailyTracking {
            get {
                return this.__DisplayDailyTracking;
            }
            set {
                this.__DisplayDailyTracking = value;
                this.__DisplayDailyTrackingSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DisplayTop5ResultCode {
            get {
                return this.__DisplayTop5ResultCode;
            }
            set {
                this.__DisplayTop5ResultCode = value;
                this.__DisplayTop5ResultCodeSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DisplayTop5Interviewer {
            get {
                return this.__DisplayTop5Interviewer;
            }
            set {
                this.__DisplayTop5Interviewer = value;
                this.__DisplayTop5InterviewerSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DisplayBot5Interviewer {
            get {
                return this.__DisplayBot5Interviewer;
            }
            set {
                this.__DisplayBot5Interviewer = value;
                this.__DisplayBot5InterviewerSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string resultCodeLanguage {
            get {
                return this.__resultCodeLanguage;
            }
            set {
                this.__resultCodeLanguage = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DisplayRTFFormat {
            get {
                return this.__DisplayRTFFormat;
            }
            set {
                this.__DisplayRTFFormat = value;
                this.__DisplayRTFFormatSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DisplayCallStatisticsDateTime {
            get {
                return this.__DisplayCallStatisticsDateTime;
            }
            set {
                this.__DisplayCallStatisticsDateTime = value;
                this.__DisplayCallStatisticsDateTimeSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DisplayCallStatisticsInterviewer {
            get {
                return this.__DisplayCallStatisticsInterviewer;
            }
            set {
                this.__DisplayCallStatisticsInterviewer = value;
                this.__DisplayCallStatisticsInterviewerSpecified = true;
            }
        }
        
        /// <summary>
        /// The setter pattern is the same whether the member maps to an attribute or an element, so
        /// nothing in the property shows which XML form is used.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool hasTablePerCrossing {
            get {
                return this.__hasTablePerCrossing;
            }
            set {
                this.__hasTablePerCrossing = value;
                this.__hasTablePerCrossingSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool hasHorizontalPercentage {
            get {
                return this.__hasHorizontalPercentage;
            }
            set {
                this.__hasHorizontalPercentage = value;
                this.__hasHorizontalPercentageSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public variableLabelOption crossTabLabelOption {
            get {
                return this.__crossTabLabelOption;
            }
            set {
                this.__crossTabLabelOption = value;
                this.__crossTabLabelOptionSpecified = true;
            }
        }
        
        /// <summary>
        /// Every assignment through this setter marks htmlOption as specified, whatever value is
        /// passed.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public HTMLOption htmlOption {
            get {
                return this.__htmlOption;
            }
            set {
                this.__htmlOption = value;
                this.__htmlOptionSpecified = true;
            }
        }

        /// <summary>
        /// Pass-through for the element text. Assigning null drops the element from the output.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string logoImageUrl {
            get {
                return this.__logoImageUrl;
            }
            set {
                this.__logoImageUrl = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public orientation tableBannerOrientation {
            get {
                return this.__tableBannerOrientation;
            }
            set {
                this.__tableBannerOrientation = value;
                this.__tableBannerOrientationSpecified = true;
            }
        }
        
        /// <summary>
        /// No bounds are applied. Any int assigned here, 0 or negative included, is written once
        /// set.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int pageSize {
            get {
                return this.__pageSize;
            }
            set {
                this.__pageSize = value;
                this.__pageSizeSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int minimumSecondsPause {
            get {
                return this.__minimumSecondsPause;
            }
            set {
                this.__minimumSecondsPause = value;
                this.__minimumSecondsPauseSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DisplayAnswersWithNoOpenEnd {
            get {
                return this.__DisplayAnswersWithNoOpenEnd;
            }
            set {
                this.__DisplayAnswersWithNoOpenEnd = value;
                this.__DisplayAnswersWithNoOpenEndSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ExcludeRecodedCases {
            get {
                return this.__ExcludeRecodedCases;
            }
            set {
                this.__ExcludeRecodedCases = value;
                this.__ExcludeRecodedCasesSpecified = true;
            }
        }
        
        /// <summary>
        /// Same setter pattern as the other ints: store the value, then raise the flag.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int AcceptableWaitTime {
            get {
                return this.__AcceptableWaitTime;
            }
            set {
                this.__AcceptableWaitTime = value;
                this.__AcceptableWaitTimeSpecified = true;
            }
        }
    }
    
    /// <summary>
    /// Serialized as the ResultCodeGroups type of the report-request namespace. It holds one
    /// collection and forwards its list operations to it, always through the lazily creating
    /// property, so none of them sees a null collection.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="ResultCodeGroups", Namespace="http://www.torrira.com/ReportRequest.xsd")]
    public class ResultCodeGroups {
        
        /// <summary>
        /// XmlElement on a collection field makes each item a ResultCodeGroup element directly
        /// under ResultCodeGroups, with no extra wrapper element. Type=typeof(ObjectGroup) tells
        /// the serializer what each item is.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Type = typeof(ObjectGroup), ElementName = "ResultCodeGroup", IsNullable = false, Form = System.Xml.Schema.XmlSchemaForm.Qualified, Namespace = "http://www.torrira.com/ReportRequest.xsd")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ObjectGroupCollection __ResultCodeGroupCollection;
        
        /// <summary>
        /// DispId -4 is the COM identifier for a new enumerator, letting automation clients
        /// enumerate this object. The public GetEnumerator also lets C# foreach run over
        /// ResultCodeGroups directly.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(-4)]
        public System.Collections.IEnumerator GetEnumerator() {
            return this.ResultCodeGroupCollection.GetEnumerator();
        }
        /// <summary>
        /// Adds to the wrapped collection and returns whatever that collection's Add returns.
        /// </summary>
        public ObjectGroup Add(ObjectGroup obj) {
            return this.ResultCodeGroupCollection.Add(obj);
        }
        
        /// <summary>
        /// The indexer is read-only. Replacing an item at a position requires going through
        /// ResultCodeGroupCollection.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ObjectGroup this[int index] {
            get {
                return this.ResultCodeGroupCollection[index];
            }
        }
        
        /// <summary>
        /// Returns 0 on a fresh instance. Reading it also creates the empty collection as a side
        /// effect of the property getter.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int Count {
            get {
                return this.ResultCodeGroupCollection.Count;
            }
        }
        
        /// <summary>
        /// Empties the collection in place, so code still holding a reference to that collection
        /// sees it empty too.
        /// </summary>
        public void Clear() {
            this.ResultCodeGroupCollection.Clear();
        }
        /// <summary>
        /// Reads the item at index first, then removes it by value and returns it. A call with an
        /// int argument binds to this overload, not to Remove(object).
        /// </summary>
        public ObjectGroup Remove(int index) {
            ObjectGroup result = this.ResultCodeGroupCollection[index];
            this.ResultCodeGroupCollection.Remove(result);
            return result;
        }
        
        /// <summary>
        /// Casting to ArrayList calls ArrayList.Remove, which removes the first element equal to
        /// obj and does nothing if none matches. The cast only succeeds if the collection is an
        /// ArrayList at run time.
        /// </summary>
        public void Remove(object obj) {
            ((System.Collections.ArrayList)this.ResultCodeGroupCollection).Remove(obj);
        }
        
        /// <summary>
        /// Shared entry point for every helper above. It guarantees a non-null collection on read,
        /// while the setter accepts any value.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ObjectGroupCollection ResultCodeGroupCollection {
            get {
                // Creating on demand means that merely reading Count or enumerating replaces a
                // null field with an empty collection. That empty collection still writes no
                // ResultCodeGroup elements.
                if ((this.__ResultCodeGroupCollection == null)) {
                    this.__ResultCodeGroupCollection = new global::Torrira.Reporting.GenericReportRequest.xml.ObjectGroupCollection();
                }
                return this.__ResultCodeGroupCollection;
            }
            // Null is accepted here, and the next get replaces it with a new empty collection. A
            // collection held elsewhere from before the assignment is no longer the one
            // serialized.
            set {
                this.__ResultCodeGroupCollection = value;
            }
        }
    }
}
