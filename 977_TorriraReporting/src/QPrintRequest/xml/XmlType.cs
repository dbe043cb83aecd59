/*
 * Object model for a print request that XmlSerializer reads and writes: QPrintRequest is the root
 * element, with optional Options, Questions, AdditionalOptions and Statistics children, and the
 * list-like children keep repeated Option, Question or Statistic elements in typed ArrayList
 * collections. Each serialized value sits in a public double-underscore field that carries the XML
 * mapping, and a same-named property marked XmlIgnore wraps it so the value is not written twice.
 * Value-type attributes pair with a __...Specified flag that the property setter raises, and the
 * serializer writes such an attribute only while its flag is true. Child-object getters create an
 * empty instance on first read, so merely reading one makes an empty element appear in the output.
 */
namespace Torrira.Reporting.QPrintRequest.xml {
    
    
    /// <summary>
    /// Typed list behind Statistics; items live as object in the ArrayList, and only the indexer
    /// casts them back to Statistic.
    /// </summary>
    [System.Serializable()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class StatisticCollection : System.Collections.ArrayList {
        
        /// <summary>
        /// Statistic does not override Equals, so a later Remove finds this item by reference, not
        /// by name.
        /// </summary>
        public Statistic Add(Statistic obj) {
            base.Add(obj);
            return obj;
        }
        
        /// <summary>
        /// The new Statistic has a null name, so it is written without a name attribute until one
        /// is set.
        /// </summary>
        public Statistic Add() {
            return this.Add(new Statistic());
        }
        
        /// <summary>
        /// ArrayList.Insert accepts index equal to Count, which appends; a larger or negative index
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        public void Insert(int index, Statistic obj) {
            base.Insert(index, obj);
        }
        
        public void Remove(Statistic obj) {
            base.Remove(obj);
        }
        
        /// <summary>
        /// The cast in the getter throws InvalidCastException if something other than a Statistic
        /// was stored through ArrayList's object-typed members.
        /// </summary>
        new public Statistic this[int index] {
            get {
                return ((Statistic)(base[index]));
            }
            set {
                base[index] = value;
            }
        }
    }
    
    /// <summary>
    /// Typed list behind Questions, with the same add, insert, remove and indexer shape as the
    /// other collections in this file.
    /// </summary>
    [System.Serializable()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class QuestionCollection : System.Collections.ArrayList {
        
        /// <summary>
        /// Returns the stored reference, so a caller can set alias on the result straight away.
        /// </summary>
        public Question Add(Question obj) {
            base.Add(obj);
            return obj;
        }
        
        public Question Add() {
            return this.Add(new Question());
        }
        
        /// <summary>
        /// Shifts the items from index onward up by one position; index equal to Count appends.
        /// </summary>
        public void Insert(int index, Question obj) {
            base.Insert(index, obj);
        }
        
        /// <summary>
        /// Question has no Equals override, so only the same instance is removed, and only its
        /// first occurrence.
        /// </summary>
        public void Remove(Question obj) {
            base.Remove(obj);
        }
        
        /// <summary>
        /// Assigning through the setter replaces the slot without a type check, because ArrayList's
        /// indexer takes object.
        /// </summary>
        new public Question this[int index] {
            get {
                return ((Question)(base[index]));
            }
            set {
                base[index] = value;
            }
        }
    }
    
    /// <summary>
    /// Typed list shared in shape by QuestionOptions and ChoiceOptions; each of those owns its own
    /// instance.
    /// </summary>
    [System.Serializable()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class OptionCollection : System.Collections.ArrayList {
        
        public Option Add(Option obj) {
            base.Add(obj);
            return obj;
        }
        
        /// <summary>
        /// The new Option starts with a null name, which leaves out its name attribute when
        /// written.
        /// </summary>
        public Option Add() {
            return this.Add(new Option());
        }
        
        public void Insert(int index, Option obj) {
            base.Insert(index, obj);
        }
        
        /// <summary>
        /// Matching is by reference because Option does not override Equals; two options with the
        /// same name are still distinct.
        /// </summary>
        public void Remove(Option obj) {
            base.Remove(obj);
        }
        
        /// <summary>
        /// The getter's cast fails with InvalidCastException for a non-Option item placed through
        /// the base class.
        /// </summary>
        new public Option this[int index] {
            get {
                return ((Option)(base[index]));
            }
            set {
                base[index] = value;
            }
        }
    }
    
    /// <summary>
    /// A single option element carrying only a name attribute; a null name leaves the attribute out
    /// of the written XML.
    /// </summary>
    [System.Xml.Serialization.XmlType(TypeName="Option", Namespace="http://www.torrira.com/QPrintRequest.xsd")]
    [System.Serializable()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class Option {
        
        /// <summary>
        /// The serializer reads and writes this field; the name property below is XmlIgnore, so the
        /// value appears once.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="string", AttributeName="name")]
        public string __name;
        
        [System.Xml.Serialization.XmlIgnore()]
        public string name
        {
            get
            {
                return this.__name;
            }
            set
            {
                this.__name = value;
            }
        }
    }
    
    /// <summary>
    /// Root of the document, read and written as the QPrintRequest element. It holds identifying
    /// attributes plus four optional child elements, each reachable through a lazily creating
    /// property.
    /// </summary>
    [System.Xml.Serialization.XmlRoot(ElementName="QPrintRequest", Namespace="http://www.torrira.com/QPrintRequest.xsd", IsNullable=false)]
    [System.Serializable()]
    public class QPrintRequest {
        
        /// <summary>
        /// Written only while __projectIdSpecified is true; on read, the serializer sets that flag
        /// when the attribute is present, so an absent attribute and 0 can be told apart.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="int", AttributeName="projectId")]
        public int __projectId;
        
        /// <summary>
        /// The serializer pairs this flag with __projectId by its name; XmlIgnore only stops the
        /// flag from becoming an attribute of its own.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __projectIdSpecified;
        
        /// <summary>
        /// A string attribute needs no Specified flag, because a null value is simply not written.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="string", AttributeName="projectName")]
        public string __projectName;
        
        /// <summary>
        /// Same flag pairing as __projectId: emitted only when __questionnaireIDSpecified is true.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="int", AttributeName="questionnaireID")]
        public int __questionnaireID;
        
        [System.Xml.Serialization.XmlIgnore()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __questionnaireIDSpecified;
        
        /// <summary>
        /// Emitted only while __idSpecified is true; assigning this field directly leaves the flag
        /// false and drops the value from the output.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="int", AttributeName="id")]
        public int __id;
        
        [System.Xml.Serialization.XmlIgnore()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __idSpecified;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="string", AttributeName="name")]
        public string __name;
        
        /// <summary>
        /// With IsNullable=false, a null field leaves the Options element out entirely instead of
        /// writing an explicit nil element.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.Xml.Serialization.XmlElementAttribute(ElementName="Options", Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.torrira.com/QPrintRequest.xsd", Type=typeof(Options), IsNullable=false)]
        public Options __Options;
        
        /// <summary>
        /// Left out when null; the Questions getter below fills it on first read, which brings the
        /// element into the output.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.Xml.Serialization.XmlElementAttribute(ElementName="Questions", Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.torrira.com/QPrintRequest.xsd", Type=typeof(Questions), IsNullable=false)]
        public Questions __Questions;
        
        /// <summary>
        /// Null means no AdditionalOptions element is written; reading the property creates an
        /// empty one.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.Xml.Serialization.XmlElementAttribute(ElementName="AdditionalOptions", Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.torrira.com/QPrintRequest.xsd", Type=typeof(AdditionalOptions), IsNullable=false)]
        public AdditionalOptions __AdditionalOptions;
        
        /// <summary>
        /// Same rule as the other child elements: absent when null, empty element once the getter
        /// has run.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.Xml.Serialization.XmlElementAttribute(ElementName="Statistics", Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.torrira.com/QPrintRequest.xsd", Type=typeof(Statistics), IsNullable=false)]
        public Statistics __Statistics;
        
        /// <summary>
        /// The setter raises the Specified flag, so even assigning 0 writes projectId="0". The
        /// getter ignores the flag and returns 0 when the attribute was absent; check
        /// __projectIdSpecified to distinguish the two.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public int projectId
        {
            get
            {
                return this.__projectId;
            }
            set
            {
                this.__projectId = value;
                this.__projectIdSpecified = true;
            }
        }
        
        /// <summary>
        /// Plain pass-through; assigning null removes the projectName attribute from the output.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public string projectName
        {
            get
            {
                return this.__projectName;
            }
            set
            {
                this.__projectName = value;
            }
        }
        
        /// <summary>
        /// Setting any value, including 0, marks questionnaireID for output.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public int questionnaireID
        {
            get
            {
                return this.__questionnaireID;
            }
            set
            {
                this.__questionnaireID = value;
                this.__questionnaireIDSpecified = true;
            }
        }
        
        /// <summary>
        /// As with projectId, reading gives 0 both for an absent attribute and for id="0"; only
        /// __idSpecified differs.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public int id
        {
            get
            {
                return this.__id;
            }
            set
            {
                this.__id = value;
                this.__idSpecified = true;
            }
        }
        
        /// <summary>
        /// Pass-through to __name; null leaves the name attribute out.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public string name
        {
            get
            {
                return this.__name;
            }
            set
            {
                this.__name = value;
            }
        }
        
        /// <summary>
        /// The getter never returns null. The first read stores a new empty Options, which then
        /// serializes as an empty Options element; test __Options for null to check presence
        /// without creating it. Setting null removes the element, and the next read recreates it.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public Options Options
        {
            get
            {
                if ((this.__Options == null))
                {
                    this.__Options = new Options();
                }
                return this.__Options;
            }
            set
            {
                this.__Options = value;
            }
        }
        
        /// <summary>
        /// Creates an empty Questions on first read. With no selection set and no items, it writes
        /// as an empty element.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public Questions Questions
        {
            get
            {
                if ((this.__Questions == null))
                {
                    this.__Questions = new Questions();
                }
                return this.__Questions;
            }
            set
            {
                this.__Questions = value;
            }
        }
        
        /// <summary>
        /// The first read stores an empty AdditionalOptions whose flags are all false, so only the
        /// bare element is written.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public AdditionalOptions AdditionalOptions
        {
            get
            {
                if ((this.__AdditionalOptions == null))
                {
                    this.__AdditionalOptions = new AdditionalOptions();
                }
                return this.__AdditionalOptions;
            }
            set
            {
                this.__AdditionalOptions = value;
            }
        }
        
        /// <summary>
        /// Lazily creates Statistics; setting null drops the element until the next read recreates
        /// it.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public Statistics Statistics
        {
            get
            {
                if ((this.__Statistics == null))
                {
                    this.__Statistics = new Statistics();
                }
                return this.__Statistics;
            }
            set
            {
                this.__Statistics = value;
            }
        }
    }

    /// <summary>
    /// Container for two option lists whose properties also create their children on first read; an
    /// Options created by the root getter writes as an empty element until one of them is touched.
    /// </summary>
    [System.Xml.Serialization.XmlType(TypeName="Options", Namespace="http://www.torrira.com/QPrintRequest.xsd")]
    [System.Serializable()]
    public class Options {
        
        /// <summary>
        /// Null leaves out the QuestionOptions element; IsNullable=false prevents a nil element.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.Xml.Serialization.XmlElementAttribute(ElementName="QuestionOptions", Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.torrira.com/QPrintRequest.xsd", Type=typeof(QuestionOptions), IsNullable=false)]
        public QuestionOptions __QuestionOptions;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.Xml.Serialization.XmlElementAttribute(ElementName="ChoiceOptions", Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.torrira.com/QPrintRequest.xsd", Type=typeof(ChoiceOptions), IsNullable=false)]
        public ChoiceOptions __ChoiceOptions;
        
        /// <summary>
        /// First read stores an empty QuestionOptions, which then appears as an empty child
        /// element.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public QuestionOptions QuestionOptions
        {
            get
            {
                if ((this.__QuestionOptions == null))
                {
                    this.__QuestionOptions = new QuestionOptions();
                }
                return this.__QuestionOptions;
            }
            set
            {
                this.__QuestionOptions = value;
            }
        }
        
        /// <summary>
        /// Same lazy pattern as QuestionOptions; the two lists are separate objects, so options
        /// added to one never show up in the other.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public ChoiceOptions ChoiceOptions
        {
            get
            {
                if ((this.__ChoiceOptions == null))
                {
                    this.__ChoiceOptions = new ChoiceOptions();
                }
                return this.__ChoiceOptions;
            }
            set
            {
                this.__ChoiceOptions = value;
            }
        }
    }

    /// <summary>
    /// Wraps an OptionCollection so that each Option is written as a repeated Option element
    /// directly inside QuestionOptions, with no extra wrapper element. Every list member here goes
    /// through the lazily creating OptionCollection property, so none of them meets a null list.
    /// </summary>
    [System.Xml.Serialization.XmlType(TypeName="QuestionOptions", Namespace="http://www.torrira.com/QPrintRequest.xsd")]
    [System.Serializable()]
    public class QuestionOptions {
        
        /// <summary>
        /// Type=typeof(Option) tells the serializer the item type; an item of any other type in
        /// this ArrayList makes serialization throw InvalidOperationException.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.Xml.Serialization.XmlElementAttribute(ElementName="Option", Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.torrira.com/QPrintRequest.xsd", Type=typeof(Option), IsNullable=false)]
        public OptionCollection __OptionCollection;
        
        /// <summary>
        /// DispId(-4) is the COM enumerator id, so COM and late-bound clients can iterate this
        /// object. In C#, this public method lets foreach walk the options, with items typed as
        /// object.
        /// </summary>
        [System.Runtime.InteropServices.DispId(-4)]
        public System.Collections.IEnumerator GetEnumerator() {
            return OptionCollection.GetEnumerator();
        }
        
        /// <summary>
        /// Returns the same Option it stored, creating the list first if needed.
        /// </summary>
        public Option Add(Option obj) {
            return OptionCollection.Add(obj);
        }
        
        /// <summary>
        /// Read-only indexer; to replace an item, assign through OptionCollection[index] instead.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public Option this[int index]
        {
            get
            {
                return OptionCollection[index];
            }
        }
        
        /// <summary>
        /// Reading Count on a fresh instance creates an empty list and returns 0; an empty list
        /// writes no Option elements.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public int Count {
            get {
                return OptionCollection.Count;
            }
        }
        
        public void Clear() {
            OptionCollection.Clear();
        }
        
        /// <summary>
        /// Looks up the item by position, then removes by reference, which drops the first
        /// occurrence of that instance. If the same Option sits at indexes 0 and 3, Remove(3)
        /// returns it but removes the copy at index 0. An out-of-range index throws before anything
        /// is removed.
        /// </summary>
        public Option Remove(int index) {
            Option obj = OptionCollection[index];
            OptionCollection.Remove(obj);
            return obj;
        }
        
        /// <summary>
        /// Accepts any object and does nothing if no element is that same instance.
        /// </summary>
        public void Remove(object obj) {
            OptionCollection.Remove(obj);
        }
        
        /// <summary>
        /// The setter accepts null; the next read then creates a new empty list rather than
        /// returning null.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public OptionCollection OptionCollection
        {
            get
            {
                if ((__OptionCollection == null))
                {
                    __OptionCollection = new OptionCollection();
                }
                return __OptionCollection;
            }
            set
            {
                __OptionCollection = value;
            }
        }
    }

    /// <summary>
    /// Same shape as QuestionOptions with its own OptionCollection, written as repeated Option
    /// elements inside a ChoiceOptions element.
    /// </summary>
    [System.Xml.Serialization.XmlType(TypeName="ChoiceOptions", Namespace="http://www.torrira.com/QPrintRequest.xsd")]
    [System.Serializable()]
    public class ChoiceOptions {
        
        /// <summary>
        /// Items must be Option instances for the serializer to write them as Option elements.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.Xml.Serialization.XmlElementAttribute(ElementName="Option", Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.torrira.com/QPrintRequest.xsd", Type=typeof(Option), IsNullable=false)]
        public OptionCollection __OptionCollection;
        
        /// <summary>
        /// COM enumerator id as in QuestionOptions; enumeration runs over the lazily created list.
        /// </summary>
        [System.Runtime.InteropServices.DispId(-4)]
        public System.Collections.IEnumerator GetEnumerator() {
            return OptionCollection.GetEnumerator();
        }
        
        public Option Add(Option obj) {
            return OptionCollection.Add(obj);
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public Option this[int index]
        {
            get
            {
                return OptionCollection[index];
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public int Count {
            get {
                return OptionCollection.Count;
            }
        }
        
        public void Clear() {
            OptionCollection.Clear();
        }
        
        /// <summary>
        /// Removes the first occurrence of the instance found at index, which may be an earlier
        /// slot when the same Option was added twice.
        /// </summary>
        public Option Remove(int index) {
            Option obj = OptionCollection[index];
            OptionCollection.Remove(obj);
            return obj;
        }
        
        public void Remove(object obj) {
            OptionCollection.Remove(obj);
        }
        
        /// <summary>
        /// Never returns null; assigning null only resets the list until the next read.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public OptionCollection OptionCollection
        {
            get
            {
                if ((__OptionCollection == null))
                {
                    __OptionCollection = new OptionCollection();
                }
                return __OptionCollection;
            }
            set
            {
                __OptionCollection = value;
            }
        }
    }

    /// <summary>
    /// Holds an optional selection attribute and the repeated Question elements, with list access
    /// delegated to a lazily created QuestionCollection.
    /// </summary>
    [System.Xml.Serialization.XmlType(TypeName="Questions", Namespace="http://www.torrira.com/QPrintRequest.xsd")]
    [System.Serializable()]
    public class Questions {
        
        /// <summary>
        /// Written only while __selectionSpecified is true, so the type's default value is left out
        /// unless assigned through the selection property.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="selection")]
        public QuestionsSelection __selection;
        
        [System.Xml.Serialization.XmlIgnore()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __selectionSpecified;
        
        /// <summary>
        /// Each Question is written as its own Question element directly inside Questions.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.Xml.Serialization.XmlElementAttribute(ElementName="Question", Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.torrira.com/QPrintRequest.xsd", Type=typeof(Question), IsNullable=false)]
        public QuestionCollection __QuestionCollection;
        
        /// <summary>
        /// Enumerates the underlying list, creating it if absent; the DispId marks this as the COM
        /// enumerator.
        /// </summary>
        [System.Runtime.InteropServices.DispId(-4)]
        public System.Collections.IEnumerator GetEnumerator() {
            return QuestionCollection.GetEnumerator();
        }
        
        /// <summary>
        /// Appends to the lazily created list and returns the same Question.
        /// </summary>
        public Question Add(Question obj) {
            return QuestionCollection.Add(obj);
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public Question this[int index]
        {
            get
            {
                return QuestionCollection[index];
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public int Count {
            get {
                return QuestionCollection.Count;
            }
        }
        
        public void Clear() {
            QuestionCollection.Clear();
        }
        
        /// <summary>
        /// An out-of-range index throws ArgumentOutOfRangeException at the lookup, before any
        /// removal; otherwise the first reference-equal occurrence is removed.
        /// </summary>
        public Question Remove(int index) {
            Question obj = QuestionCollection[index];
            QuestionCollection.Remove(obj);
            return obj;
        }
        
        public void Remove(object obj) {
            QuestionCollection.Remove(obj);
        }
        
        /// <summary>
        /// The getter returns the field even when __selectionSpecified is false, so an absent
        /// attribute reads as the type's default value.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public QuestionsSelection selection
        {
            get
            {
                return this.__selection;
            }
            set
            {
                this.__selection = value;
                this.__selectionSpecified = true;
            }
        }
        
        /// <summary>
        /// Setting null is allowed; the next read creates a new empty QuestionCollection.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public QuestionCollection QuestionCollection
        {
            get
            {
                if ((this.__QuestionCollection == null))
                {
                    this.__QuestionCollection = new QuestionCollection();
                }
                return this.__QuestionCollection;
            }
            set
            {
                this.__QuestionCollection = value;
            }
        }
    }

    /// <summary>
    /// One question element identified by its alias attribute; a null alias is left out on write.
    /// </summary>
    [System.Xml.Serialization.XmlType(TypeName="Question", Namespace="http://www.torrira.com/QPrintRequest.xsd")]
    [System.Serializable()]
    public class Question {
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="string", AttributeName="alias")]
        public string __alias;
        
        [System.Xml.Serialization.XmlIgnore()]
        public string alias
        {
            get
            {
                return this.__alias;
            }
            set
            {
                this.__alias = value;
            }
        }
    }

    /// <summary>
    /// Attributes-only element: five non-string attributes each paired with a Specified flag, plus
    /// two string attributes that are omitted when null.
    /// </summary>
    [System.Xml.Serialization.XmlType(TypeName="AdditionalOptions", Namespace="http://www.torrira.com/QPrintRequest.xsd")]
    [System.Serializable()]
    public class AdditionalOptions {
        
        /// <summary>
        /// Written only when __htmlOptionSpecified is true.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="htmlOption")]
        public HTMLOption __htmlOption;
        
        [System.Xml.Serialization.XmlIgnore()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __htmlOptionSpecified;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="string", AttributeName="languageCode")]
        public string __languageCode;
        
        /// <summary>
        /// DataType boolean writes "true" or "false"; on read the serializer also accepts "1" and
        /// "0".
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="boolean", AttributeName="printScreens")]
        public bool __printScreens;
        
        [System.Xml.Serialization.XmlIgnore()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __printScreensSpecified;
        
        /// <summary>
        /// Paired with __replaceINTSpecified; without the flag, even a true value assigned directly
        /// to this field is not written.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="boolean", AttributeName="replaceINT")]
        public bool __replaceINT;
        
        [System.Xml.Serialization.XmlIgnore()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __replaceINTSpecified;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="boolean", AttributeName="matrixLines")]
        public bool __matrixLines;
        
        [System.Xml.Serialization.XmlIgnore()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __matrixLinesSpecified;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="boolean", AttributeName="respondentBase")]
        public bool __respondentBase;
        
        [System.Xml.Serialization.XmlIgnore()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __respondentBaseSpecified;
        
        /// <summary>
        /// Stored and written as plain text with no parsing in this class.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="string", AttributeName="caseFilter")]
        public string __caseFilter;
        
        /// <summary>
        /// The setter raises the flag, so the assigned value is always written afterwards.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public HTMLOption htmlOption
        {
            get
            {
                return this.__htmlOption;
            }
            set
            {
                this.__htmlOption = value;
                this.__htmlOptionSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public string languageCode
        {
            get
            {
                return this.__languageCode;
            }
            set
            {
                this.__languageCode = value;
            }
        }
        
        /// <summary>
        /// Assigning false still writes printScreens="false", whereas never assigning it writes no
        /// attribute at all.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public bool printScreens
        {
            get
            {
                return this.__printScreens;
            }
            set
            {
                this.__printScreens = value;
                this.__printScreensSpecified = true;
            }
        }
        
        /// <summary>
        /// Same flag rule as printScreens: any assignment, true or false, puts replaceINT into the
        /// output.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public bool replaceINT
        {
            get
            {
                return this.__replaceINT;
            }
            set
            {
                this.__replaceINT = value;
                this.__replaceINTSpecified = true;
            }
        }
        
        /// <summary>
        /// Reading gives false both when matrixLines was absent and when it was "false"; only
        /// __matrixLinesSpecified tells them apart.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public bool matrixLines
        {
            get
            {
                return this.__matrixLines;
            }
            set
            {
                this.__matrixLines = value;
                this.__matrixLinesSpecified = true;
            }
        }
        
        /// <summary>
        /// Setting respondentBase marks it for output regardless of the value.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public bool respondentBase
        {
            get
            {
                return this.__respondentBase;
            }
            set
            {
                this.__respondentBase = value;
                this.__respondentBaseSpecified = true;
            }
        }
        
        /// <summary>
        /// Pass-through; null leaves out the caseFilter attribute.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public string caseFilter
        {
            get
            {
                return this.__caseFilter;
            }
            set
            {
                this.__caseFilter = value;
            }
        }
    }

    /// <summary>
    /// Holds two optional attributes and the repeated Statistic elements, with list access
    /// delegated to a lazily created StatisticCollection.
    /// </summary>
    [System.Xml.Serialization.XmlType(TypeName="Statistics", Namespace="http://www.torrira.com/QPrintRequest.xsd")]
    [System.Serializable()]
    public class Statistics {
        
        /// <summary>
        /// Written only while __respondentsSpecified is true.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="respondents")]
        public Respondents __respondents;
        
        [System.Xml.Serialization.XmlIgnore()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __respondentsSpecified;
        
        /// <summary>
        /// Paired with __elementsSpecified, which the elements setter raises.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="elements")]
        public Elements __elements;
        
        [System.Xml.Serialization.XmlIgnore()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __elementsSpecified;
        
        /// <summary>
        /// Each Statistic is written as a Statistic element directly inside Statistics; an empty
        /// list writes none.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.Xml.Serialization.XmlElementAttribute(ElementName="Statistic", Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.torrira.com/QPrintRequest.xsd", Type=typeof(Statistic), IsNullable=false)]
        public StatisticCollection __StatisticCollection;
        
        /// <summary>
        /// COM enumerator id; foreach over Statistics walks the underlying list as object items.
        /// </summary>
        [System.Runtime.InteropServices.DispId(-4)]
        public System.Collections.IEnumerator GetEnumerator() {
            return StatisticCollection.GetEnumerator();
        }
        
        public Statistic Add(Statistic obj) {
            return StatisticCollection.Add(obj);
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public Statistic this[int index]
        {
            get
            {
                return StatisticCollection[index];
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public int Count {
            get {
                return StatisticCollection.Count;
            }
        }
        
        public void Clear() {
            StatisticCollection.Clear();
        }
        
        /// <summary>
        /// Looks up by position, then removes the first instance equal to it by reference,
        /// returning the item that was at index.
        /// </summary>
        public Statistic Remove(int index) {
            Statistic obj = StatisticCollection[index];
            StatisticCollection.Remove(obj);
            return obj;
        }
        
        public void Remove(object obj) {
            StatisticCollection.Remove(obj);
        }
        
        /// <summary>
        /// The getter returns the stored value even when the flag is false, so an absent attribute
        /// reads as the type's default.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public Respondents respondents
        {
            get
            {
                return this.__respondents;
            }
            set
            {
                this.__respondents = value;
                this.__respondentsSpecified = true;
            }
        }
        
        /// <summary>
        /// Assigning marks elements for output even when the value equals the type's default.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public Elements elements
        {
            get
            {
                return this.__elements;
            }
            set
            {
                this.__elements = value;
                this.__elementsSpecified = true;
            }
        }
        
        /// <summary>
        /// The setter accepts null; the next read creates a new empty list.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public StatisticCollection StatisticCollection
        {
            get
            {
                if ((__StatisticCollection == null))
                {
                    __StatisticCollection = new StatisticCollection();
                }
                return __StatisticCollection;
            }
            set
            {
                __StatisticCollection = value;
            }
        }
    }

    /// <summary>
    /// One statistic element carrying only a name attribute, left out when null.
    /// </summary>
    [System.Xml.Serialization.XmlType(TypeName="Statistic", Namespace="http://www.torrira.com/QPrintRequest.xsd")]
    [System.Serializable()]
    public class Statistic {
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="string", AttributeName="name")]
        public string __name;
        
        [System.Xml.Serialization.XmlIgnore()]
        public string name
        {
            get
            {
                return this.__name;
            }
            set
            {
                this.__name = value;
            }
        }
    }
}
