/*
 * Maps parts of an XML report request onto classes that XmlSerializer reads and writes, all in one
 * target namespace. Each class keeps its data in public double-underscore fields that carry the
 * XML attribute or element mapping, while same-named properties marked XmlIgnore give callers
 * access without changing the wire format. Optional numeric, boolean and other non-string values
 * are paired with a Specified flag that the property setter raises, so such a value appears in
 * output only after it is set through its property or read from input. Repeating children live in
 * collection fields that wrapper properties create on first access, and the container classes
 * forward add, index, count, clear, remove and enumeration calls to those collections.
 */
namespace Torrira.Reporting.GenericReportRequest.xml
{
   
   
   
   
   
   
    /// <summary>
    /// Holds two optional attributes and a flat list of Statistic children; because the collection
    /// field uses XmlElement rather than XmlArray, each Statistic element sits directly inside this
    /// element with no wrapping list element.
    /// </summary>
    [System.Serializable]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Statistics", Namespace="http://www.torrira.com/ReportRequest.xsd")]
    public  class Statistics {
        
        /// <summary>
        /// Written as the respondents attribute only while __respondentsSpecified is true;
        /// assigning this field directly leaves the flag untouched, so a value stored that way is
        /// dropped on output.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="respondents")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public  Respondents __respondents;
        
        /// <summary>
        /// XmlSerializer checks this before writing __respondents and sets it when the attribute is
        /// present in input; the respondents setter also raises it, and nothing here lowers it
        /// again, so a caller wanting the attribute gone must clear it by hand.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public  bool __respondentsSpecified;
        
        /// <summary>
        /// Written as the elements attribute only while __elementsSpecified is true, under the same
        /// rule as __respondents.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="elements")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public  Elements __elements;
        
        /// <summary>
        /// Plays the same role for __elements that __respondentsSpecified plays for __respondents.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public  bool __elementsSpecified;
        
        /// <summary>
        /// Can be null until the StatisticCollection property first runs or after null is assigned;
        /// members of this class always reach it through that property, which substitutes a new
        /// empty collection.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(Statistic), ElementName="Statistic", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.torrira.com/ReportRequest.xsd")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public  StatisticCollection __StatisticCollection;
        
        /// <summary>
        /// DispId -4 marks this as the enumerator for COM clients; in C# a public GetEnumerator
        /// also lets foreach walk a Statistics object directly, yielding the same items as
        /// StatisticCollection.
        /// </summary>
        [System.Runtime.InteropServices.DispId(-4)]
        public  System.Collections.IEnumerator GetEnumerator() {
            return this.StatisticCollection.GetEnumerator();
        }
        
        /// <summary>
        /// Returns whatever the collection's Add returns; going through the property means the
        /// first Add on a fresh object also creates the list.
        /// </summary>
        public  Statistic Add(Statistic obj) {
           return this.StatisticCollection.Add(obj);
        }
        
        /// <summary>
        /// Read-only positional access with no setter, so replacing an item needs
        /// StatisticCollection directly; XmlIgnore keeps the serializer from treating the indexer
        /// as data.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public  Statistic this[int index] {
            get {
                return this.StatisticCollection[index];
            }
        }
        
        /// <summary>
        /// Reading Count on an object whose list was never created allocates an empty one as a side
        /// effect and returns 0.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public  int Count {
           get {
               return this.StatisticCollection.Count;
           }
        }
        
        /// <summary>
        /// Empties the list in place; the collection object itself is kept, so a reference obtained
        /// earlier from StatisticCollection sees the empty state too.
        /// </summary>
        public  void Clear() {
            this.StatisticCollection.Clear();
        }
        
        /// <summary>
        /// Looks up the item at index first, then removes it by value through the collection's
        /// Remove, and returns the looked-up item so the caller keeps a reference to it.
        /// </summary>
        public  Statistic Remove(int index) {
            Statistic d = this.StatisticCollection[index];
            this.StatisticCollection.Remove(d);
            return d;
        }
        
        /// <summary>
        /// Calls the untyped ArrayList Remove, which drops the first element equal to obj and does
        /// nothing when none matches; the caller gets no result telling which case happened.
        /// </summary>
        public  void Remove(object obj) {
            ((System.Collections.ArrayList) this.StatisticCollection).Remove(obj);
        }
        
        /// <summary>
        /// The setter stores the value and raises __respondentsSpecified, so any assignment, even
        /// of the type's default value, makes the attribute appear in output.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public  Respondents respondents {
            get {
                return this.__respondents;
            }
            set {
                this.__respondents = value;
                this.__respondentsSpecified = true;
            }
        }
        
        /// <summary>
        /// Same pattern as respondents: assignment here is what makes the elements attribute appear
        /// in output.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public  Elements elements {
            get {
                return this.__elements;
            }
            set {
                this.__elements = value;
                this.__elementsSpecified = true;
            }
        }
        
        /// <summary>
        /// Creates the backing list on first read, so the getter never returns null; assigning null
        /// is accepted and the next read replaces it with a fresh empty collection.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public  StatisticCollection StatisticCollection {
            get {
                if ((this.__StatisticCollection == null)) {
                    this.__StatisticCollection = new StatisticCollection();
                }
                return this.__StatisticCollection;
            }
            set {
                this.__StatisticCollection = value;
            }
        }
    }
    
    /// <summary>
    /// One Statistic child carrying only a name attribute; with no Specified flag, the attribute is
    /// written whenever __name is non-null and left out when it is null.
    /// </summary>
    [System.Serializable]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Statistic", Namespace="http://www.torrira.com/ReportRequest.xsd")]
    public  class Statistic {
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="name", DataType="string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public  string __name;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public  string name {
            get {
                return this.__name;
            }
            set {
                this.__name = value;
            }
        }
    }
    
    /// <summary>
    /// Two optional integer attributes, each with its own Specified flag, so either one can be
    /// written without the other.
    /// </summary>
    [System.Serializable]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="MonitoringRptSettings", Namespace="http://www.torrira.com/ReportRequest.xsd")]
    public  class MonitoringRptSettings {
        
        /// <summary>
        /// Defaults to 0; because of the flag, an unset field writes nothing, while
        /// monitoringEndQuestion = 0 through the property writes monitoringEndQuestion="0".
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="monitoringEndQuestion", DataType="int")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public  int __monitoringEndQuestion;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public  bool __monitoringEndQuestionSpecified;
        
        /// <summary>
        /// Follows the same rule as __monitoringEndQuestion: written only once its Specified flag
        /// is raised.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="monitoringStartQuestion", DataType="int")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public  int __monitoringStartQuestion;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public  bool __monitoringStartQuestionSpecified;
        
        /// <summary>
        /// Raising the flag in the setter is what separates an explicit value from the int default;
        /// no range or ordering check against monitoringStartQuestion is made.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public  int monitoringEndQuestion {
            get {
                return this.__monitoringEndQuestion;
            }
            set {
                this.__monitoringEndQuestion = value;
                this.__monitoringEndQuestionSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public  int monitoringStartQuestion {
            get {
                return this.__monitoringStartQuestion;
            }
            set {
                this.__monitoringStartQuestion = value;
                this.__monitoringStartQuestionSpecified = true;
            }
        }
    }
    
    /// <summary>
    /// Mixes two attributes, pageIndex and indexValue, with child elements: a flat list of
    /// OpenQuestion elements and a single indexPageIndex element.
    /// </summary>
    [System.Serializable]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="OpenEnds", Namespace="http://www.torrira.com/ReportRequest.xsd")]
    public  class OpenEnds {
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="pageIndex", DataType="int")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public  int __pageIndex;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public  bool __pageIndexSpecified;
        
        /// <summary>
        /// String attribute with no Specified flag: omitted when null and written otherwise.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="indexValue", DataType="string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public  string __indexValue;
        
        /// <summary>
        /// Flattened list, so each OpenQuestion element sits directly inside OpenEnds; reached
        /// through the OpenQuestionCollection property, which creates it on demand.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(OpenQuestion), ElementName="OpenQuestion", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.torrira.com/ReportRequest.xsd")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public  OpenQuestionCollection __OpenQuestionCollection;
        
        /// <summary>
        /// A child element rather than an attribute, holding an int; written only while
        /// __indexPageIndexSpecified is true, so an unset 0 and an explicit 0 are told apart.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName="indexPageIndex", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="int", Namespace="http://www.torrira.com/ReportRequest.xsd")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public  int __indexPageIndex;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public  bool __indexPageIndexSpecified;
        
        /// <summary>
        /// Setting pageIndex = 0 here writes pageIndex="0"; leaving it unset writes no pageIndex
        /// attribute at all.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public  int pageIndex {
            get {
                return this.__pageIndex;
            }
            set {
                this.__pageIndex = value;
                this.__pageIndexSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public  string indexValue {
            get {
                return this.__indexValue;
            }
            set {
                this.__indexValue = value;
            }
        }
        
        /// <summary>
        /// Creates the list on first read, so callers never get null; assigning null makes the next
        /// read start a new empty list.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public  OpenQuestionCollection OpenQuestionCollection {
            get {
                if ((this.__OpenQuestionCollection == null)) {
                    this.__OpenQuestionCollection = new OpenQuestionCollection();
                }
                return this.__OpenQuestionCollection;
            }
            set {
                this.__OpenQuestionCollection = value;
            }
        }
        
        /// <summary>
        /// The setter raises the flag, so assigning here is what puts the indexPageIndex element
        /// into output.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public  int indexPageIndex {
            get {
                return this.__indexPageIndex;
            }
            set {
                this.__indexPageIndex = value;
                this.__indexPageIndexSpecified = true;
            }
        }
    }
    
    /// <summary>
    /// code is a plain string attribute and valid an optional boolean whose output depends on its
    /// flag rather than its value.
    /// </summary>
    [System.Serializable]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="OpenQuestion", Namespace="http://www.torrira.com/ReportRequest.xsd")]
    public  class OpenQuestion {
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="code", DataType="string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public  string __code;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="valid", DataType="boolean")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public  bool __valid;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public  bool __validSpecified;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public  string code {
            get {
                return this.__code;
            }
            set {
                this.__code = value;
            }
        }
        
        /// <summary>
        /// Setting valid = false through this property still writes valid="false", because the
        /// flag, not the value, decides whether the attribute is emitted.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public  bool valid {
            get {
                return this.__valid;
            }
            set {
                this.__valid = value;
                this.__validSpecified = true;
            }
        }
    }
    
    /// <summary>
    /// Three string child elements, none paired with a Specified flag; IsNullable=false means a
    /// null field produces no element at all rather than a nil-marked one.
    /// </summary>
    [System.Serializable]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="DateFilter", Namespace="http://www.torrira.com/ReportRequest.xsd")]
    public  class DateFilter {
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName="startDate", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="string", Namespace="http://www.torrira.com/ReportRequest.xsd")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public  string __startDate;
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName="endDate", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="string", Namespace="http://www.torrira.com/ReportRequest.xsd")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public  string __endDate;
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName="filterOption", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="string", Namespace="http://www.torrira.com/ReportRequest.xsd")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public  string __filterOption;
        
        /// <summary>
        /// Passes text through as given; no date parsing is done and nothing checks that startDate
        /// comes before endDate.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public  string startDate {
            get {
                return this.__startDate;
            }
            set {
                this.__startDate = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public  string endDate {
            get {
                return this.__endDate;
            }
            set {
                this.__endDate = value;
            }
        }
        
        /// <summary>
        /// Free text with no validation against any set of allowed options.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public  string filterOption {
            get {
                return this.__filterOption;
            }
            set {
                this.__filterOption = value;
            }
        }
    }
    
    /// <summary>
    /// Same shape as DateFilter with two string elements; start and end times are kept as text with
    /// no parsing or ordering check.
    /// </summary>
    [System.Serializable]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="TimeFilter", Namespace="http://www.torrira.com/ReportRequest.xsd")]
    public  class TimeFilter {
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName="startTime", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="string", Namespace="http://www.torrira.com/ReportRequest.xsd")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public  string __startTime;
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName="endTime", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="string", Namespace="http://www.torrira.com/ReportRequest.xsd")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public  string __endTime;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public  string startTime {
            get {
                return this.__startTime;
            }
            set {
                this.__startTime = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public  string endTime {
            get {
                return this.__endTime;
            }
            set {
                this.__endTime = value;
            }
        }
    }
    
    /// <summary>
    /// Container whose only content is a flat list of InterviewerAlphanumeric elements; its members
    /// mirror those of Statistics and forward to a collection created on first access.
    /// </summary>
    [System.Serializable]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="InterviewersAlphanumericFilter", Namespace="http://www.torrira.com/ReportRequest.xsd")]
    public  class InterviewersAlphanumericFilter {
        
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(InterviewerAlphanumeric), ElementName="InterviewerAlphanumeric", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.torrira.com/ReportRequest.xsd")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public  InterviewerAlphanumericCollection __InterviewerAlphanumericCollection;
        
        /// <summary>
        /// Lets foreach run over the filter itself; DispId -4 exposes the same enumerator to COM
        /// clients.
        /// </summary>
        [System.Runtime.InteropServices.DispId(-4)]
        public  System.Collections.IEnumerator GetEnumerator() {
            return this.InterviewerAlphanumericCollection.GetEnumerator();
        }
        
        /// <summary>
        /// Forwards to the collection's Add; the first call on a fresh object creates the list.
        /// </summary>
        public  InterviewerAlphanumeric Add(InterviewerAlphanumeric obj) {
           return this.InterviewerAlphanumericCollection.Add(obj);
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public  InterviewerAlphanumeric this[int index] {
            get {
                return this.InterviewerAlphanumericCollection[index];
            }
        }
        
        /// <summary>
        /// Returns 0 for a fresh object, allocating the empty list as a side effect.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public  int Count {
           get {
               return this.InterviewerAlphanumericCollection.Count;
           }
        }
        
        public  void Clear() {
            this.InterviewerAlphanumericCollection.Clear();
        }
        
        /// <summary>
        /// Looks up the item at index, removes it by value through the collection, and returns it.
        /// </summary>
        public  InterviewerAlphanumeric Remove(int index) {
            InterviewerAlphanumeric d = this.InterviewerAlphanumericCollection[index];
            this.InterviewerAlphanumericCollection.Remove(d);
            return d;
        }
        
        /// <summary>
        /// Uses the untyped ArrayList Remove: removes the first element equal to obj and silently
        /// does nothing when none matches.
        /// </summary>
        public  void Remove(object obj) {
            ((System.Collections.ArrayList) this.InterviewerAlphanumericCollection).Remove(obj);
        }
        
        /// <summary>
        /// Creates the list on first read; a null assignment is replaced by a fresh empty list on
        /// the next read.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public  InterviewerAlphanumericCollection InterviewerAlphanumericCollection {
            get {
                if ((this.__InterviewerAlphanumericCollection == null)) {
                    this.__InterviewerAlphanumericCollection = new InterviewerAlphanumericCollection();
                }
                return this.__InterviewerAlphanumericCollection;
            }
            set {
                this.__InterviewerAlphanumericCollection = value;
            }
        }
    }
    
    /// <summary>
    /// id and name are string attributes, each omitted when null; only valid carries a Specified
    /// flag.
    /// </summary>
    [System.Serializable]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="InterviewerAlphanumeric", Namespace="http://www.torrira.com/ReportRequest.xsd")]
    public  class InterviewerAlphanumeric {
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="id", DataType="string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public  string __id;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="name", DataType="string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public  string __name;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="valid", DataType="boolean")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public  bool __valid;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public  bool __validSpecified;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public  string id {
            get {
                return this.__id;
            }
            set {
                this.__id = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public  string name {
            get {
                return this.__name;
            }
            set {
                this.__name = value;
            }
        }
        
        /// <summary>
        /// Assigning true or false here raises the flag, so valid is written either way once set
        /// through this property.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public  bool valid {
            get {
                return this.__valid;
            }
            set {
                this.__valid = value;
                this.__validSpecified = true;
            }
        }
    }
    
    /// <summary>
    /// Pairs an optional IncludeAll boolean attribute with a flat list of Dnis children; the two
    /// are stored independently, so setting IncludeAll leaves the list untouched and output can
    /// carry both.
    /// </summary>
    [System.Serializable]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="DnisFilter", Namespace="http://www.torrira.com/ReportRequest.xsd")]
    public  class DnisFilter {
        
        /// <summary>
        /// Setting IncludeAll = false via the property writes IncludeAll="false"; leaving it unset
        /// writes nothing.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="IncludeAll", DataType="boolean")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public  bool __IncludeAll;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public  bool __IncludeAllSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(Dnis), ElementName="Dnis", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.torrira.com/ReportRequest.xsd")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public  DnisCollection __DnisCollection;
        
        /// <summary>
        /// Lets foreach run over a DnisFilter directly, yielding the Dnis items; DispId -4 serves
        /// COM clients.
        /// </summary>
        [System.Runtime.InteropServices.DispId(-4)]
        public  System.Collections.IEnumerator GetEnumerator() {
            return this.DnisCollection.GetEnumerator();
        }
        
        /// <summary>
        /// Forwards to the collection's Add, creating the list first if needed.
        /// </summary>
        public  Dnis Add(Dnis obj) {
           return this.DnisCollection.Add(obj);
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public  Dnis this[int index] {
            get {
                return this.DnisCollection[index];
            }
        }
        
        /// <summary>
        /// Reading Count on a fresh object allocates the empty list and returns 0.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public  int Count {
           get {
               return this.DnisCollection.Count;
           }
        }
        
        public  void Clear() {
            this.DnisCollection.Clear();
        }
        
        /// <summary>
        /// Looks up the item at index, removes it by value through the collection, and returns the
        /// looked-up item.
        /// </summary>
        public  Dnis Remove(int index) {
            Dnis d = this.DnisCollection[index];
            this.DnisCollection.Remove(d);
            return d;
        }
        
        /// <summary>
        /// Uses the untyped ArrayList Remove, which removes the first match and ignores an absent
        /// obj.
        /// </summary>
        public  void Remove(object obj) {
            ((System.Collections.ArrayList) this.DnisCollection).Remove(obj);
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public  bool IncludeAll {
            get {
                return this.__IncludeAll;
            }
            set {
                this.__IncludeAll = value;
                this.__IncludeAllSpecified = true;
            }
        }
        
        /// <summary>
        /// Creates the list on first read; null assigned here is replaced by a new empty list on
        /// the next read.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public  DnisCollection DnisCollection {
            get {
                if ((this.__DnisCollection == null)) {
                    this.__DnisCollection = new DnisCollection();
                }
                return this.__DnisCollection;
            }
            set {
                this.__DnisCollection = value;
            }
        }
    }
    
    /// <summary>
    /// Unlike InterviewerAlphanumeric, id here is an int and so has its own Specified flag; name is
    /// a string attribute omitted when null, and valid an optional boolean.
    /// </summary>
    [System.Serializable]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Dnis", Namespace="http://www.torrira.com/ReportRequest.xsd")]
    public  class Dnis {
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="id", DataType="int")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public  int __id;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public  bool __idSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="name", DataType="string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public  string __name;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="valid", DataType="boolean")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public  bool __valid;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public  bool __validSpecified;
        
        /// <summary>
        /// Setting id = 0 through this property writes id="0"; a Dnis built without setting id
        /// writes no id attribute.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public  int id {
            get {
                return this.__id;
            }
            set {
                this.__id = value;
                this.__idSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public  string name {
            get {
                return this.__name;
            }
            set {
                this.__name = value;
            }
        }
        
        /// <summary>
        /// The setter raises __validSpecified, so valid="false" is written after an explicit false.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public  bool valid {
            get {
                return this.__valid;
            }
            set {
                this.__valid = value;
                this.__validSpecified = true;
            }
        }
    }

    /// <summary>
    /// The only class in this file mapped as a document root, with element name QQQ in the same
    /// namespace; having no members, it serializes to an empty root element.
    /// </summary>
    [System.Serializable]
    [System.Xml.Serialization.XmlRootAttribute(ElementName="QQQ", Namespace="http://www.torrira.com/ReportRequest.xsd", IsNullable=false)]
    public class QQQ {
    }
}
