/*
 * Defines the object model that XmlSerializer reads and writes for report request documents.
 * ObjectGroup, Statistics, Statistic, QuestionStatisticGroup and QuestionStatistic hold the data,
 * and several ArrayList subclasses give typed Add, Insert, Remove and indexer access to their
 * items. Every serialized value lives in a public field prefixed with two underscores, which
 * carries the XML attribute or element mapping. The matching property without the prefix is marked
 * XmlIgnore and only wraps that field. Setting a value-type property also sets its Specified flag,
 * which the serializer checks before writing that attribute. Child objects and inner lists are
 * created on first read by their getters, so callers never get null back from them.
 */
namespace Torrira.Reporting.ReportRequest.xml
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class ProjectCollection : System.Collections.ArrayList {
        
        /// <remarks/>
        public Project Add(Project obj) {
            // Stores the reference itself and hands that same instance back, so a caller can add
            // an item and keep working on it in one expression. ArrayList.Add does not check for
            // null or duplicates, so both are accepted here.
            base.Add(obj);
            return obj;
        }
        
        /// <remarks/>
        public Project Add() {
            // Creates a default Project and sends it through the typed Add above. The new, empty
            // item is already in the list before the caller starts filling its fields.
            return this.Add(new Project());
        }
        
        /// <remarks/>
        public void Insert(int index, Project obj) {
            // The index may range from 0 to Count inclusive, and inserting at Count appends. Any
            // other index makes ArrayList throw ArgumentOutOfRangeException, and the list is left
            // unchanged.
            base.Insert(index, obj);
        }
        
        /// <remarks/>
        public void Remove(Project obj) {
            // ArrayList.Remove finds the item with Equals and drops only its first occurrence. If
            // the item is not in the list, nothing happens and no exception is raised.
            base.Remove(obj);
        }
        
        /// <remarks/>
        public new Project this[int index] {
            // The new modifier hides ArrayList's object indexer only when the variable is typed as
            // ProjectCollection. Through an ArrayList or IList reference, the untyped indexer is
            // used and any object can be stored.
            get {
                // The cast throws InvalidCastException if an element of another type was placed in
                // the list through the untyped base members.
                return ((Project)(base[index]));
            }
            set {
                // The value parameter is typed, so assignments made through this indexer can only
                // store Project references or null.
                base[index] = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class ObjectTypeCollection : System.Collections.ArrayList {
        
        /// <remarks/>
        public ObjectType Add(ObjectType obj) {
            // Same typed wrapper as ProjectCollection, here for ObjectType items. The object
            // passed in is stored without copying and returned unchanged.
            base.Add(obj);
            return obj;
        }
        
        /// <remarks/>
        public ObjectType Add() {
            // Returns the freshly created ObjectType after it has been appended at the end of the
            // list, so its index is the old Count.
            return this.Add(new ObjectType());
        }
        
        /// <remarks/>
        public void Insert(int index, ObjectType obj) {
            // Positions after the index shift up by one. The valid index range is 0 to Count, as
            // in ArrayList.Insert.
            base.Insert(index, obj);
        }
        
        /// <remarks/>
        public void Remove(ObjectType obj) {
            // Removal is by Equals and affects the first match only. An item that is not in the
            // list is ignored without error.
            base.Remove(obj);
        }
        
        /// <remarks/>
        public new ObjectType this[int index] {
            get {
                // Casting back from object fails with InvalidCastException for any element that is
                // not an ObjectType and was added through the base class.
                return ((ObjectType)(base[index]));
            }
            set {
                base[index] = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="ObjectGroup", Namespace="http://www.torrira.example/ReportRequest.xsd")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class ObjectGroup {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="number", DataType="int")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int __number;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __numberSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="name", DataType="string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __name;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="id", DataType="int")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int __id;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __idSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="deleted", DataType="boolean")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __deleted;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __deletedSpecified;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(ObjectType), ElementName="ObjectType", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.torrira.example/ReportRequest.xsd")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ObjectType __ObjectType;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(ReportObjects), ElementName="ReportObjects", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.torrira.example/ReportRequest.xsd")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ReportObjects __ReportObjects;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(Statistics), ElementName="Statistics", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.torrira.example/ReportRequest.xsd")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Statistics __Statistics;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(questionStatisticsUse), ElementName="questionStatisticsUse", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.torrira.example/ReportRequest.xsd")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public questionStatisticsUse __questionStatisticsUse;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(customStatistics), ElementName="customStatistics", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.torrira.example/ReportRequest.xsd")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public customStatistics __customStatistics;
                
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int number {
            // Returns the field even when __numberSpecified is false. A result of 0 can therefore
            // mean an explicit zero or a missing number attribute; check the flag to tell them
            // apart.
            get {
                return this.__number;
            }
            set {
                this.__number = value;
                // XmlSerializer writes the number attribute only while this flag is true, and sets
                // the flag itself when it reads the attribute. Assigning through the property
                // always marks it, even for 0. Only writing the field directly can clear it again.
                this.__numberSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string name {
            // name has no Specified flag. A null string is left out of the serialized attributes,
            // while an empty string is written as an empty attribute.
            get {
                return this.__name;
            }
            set {
                this.__name = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int id {
            get {
                return this.__id;
            }
            set {
                this.__id = value;
                // As with number, assigning any id, including 0, makes the serializer emit the id
                // attribute from then on.
                this.__idSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool deleted {
            get {
                return this.__deleted;
            }
            set {
                this.__deleted = value;
                // Without this flag, false could not be told apart from an absent attribute. Once
                // the flag is set, deleted is written as the text true or false.
                this.__deletedSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ObjectType ObjectType {
            get {
                // On the first read of a group without an ObjectType, the getter creates an empty
                // one and stores it in the field. Later serialization then emits an ObjectType
                // element for it, even if nothing was filled in.
                if ((this.__ObjectType == null)) {
                    this.__ObjectType = new ObjectType();
                }
                return this.__ObjectType;
            }
            set {
                // Assigning null leaves the element out of the output until the getter is read
                // again, which recreates an empty instance.
                this.__ObjectType = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ReportObjects ReportObjects {
            get {
                // Same lazy creation as ObjectType. The validation methods in SQLGenerator loop
                // over obj.ReportObjects without a null check, even when the document had no
                // ReportObjects element, because this getter never returns null.
                if ((this.__ReportObjects == null)) {
                    this.__ReportObjects = new ReportObjects();
                }
                return this.__ReportObjects;
            }
            set {
                this.__ReportObjects = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public Statistics Statistics {
            get {
                // Because an empty Statistics is created on demand, the result code check can read
                // obj.Statistics.Count directly and get 0 instead of a NullReferenceException when
                // the request had no Statistics element.
                if ((this.__Statistics == null)) {
                    this.__Statistics = new Statistics();
                }
                return this.__Statistics;
            }
            set {
                this.__Statistics = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public questionStatisticsUse questionStatisticsUse {
            get {
                // Like the other child getters, this creates an empty instance on first read. The
                // loop over obj.questionStatisticsUse in the result code validation relies on this
                // property never being null.
                if ((this.__questionStatisticsUse == null)) {
                    this.__questionStatisticsUse = new questionStatisticsUse();
                }
                return this.__questionStatisticsUse;
            }
            set {
                this.__questionStatisticsUse = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public customStatistics customStatistics {
            get {
                // The result code check reads obj.customStatistics.Count without testing for null,
                // which this on-demand creation allows.
                if ((this.__customStatistics == null)) {
                    this.__customStatistics = new customStatistics();
                }
                return this.__customStatistics;
            }
            set {
                this.__customStatistics = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class ObjectGroupCollection : System.Collections.ArrayList {
        
        /// <remarks/>
        public ObjectGroup Add(ObjectGroup obj) {
            // Typed wrapper for ObjectGroup items. The returned reference is the stored one, so
            // changes made through it show up in the list.
            base.Add(obj);
            return obj;
        }
        
        /// <remarks/>
        public ObjectGroup Add() {
            // Appends a new ObjectGroup whose number, id and deleted flags are all unset. Its
            // child objects stay null until their getters are first read.
            return this.Add(new ObjectGroup());
        }
        
        /// <remarks/>
        public void Insert(int index, ObjectGroup obj) {
            // The index must lie between 0 and Count. Later groups move up one place, so positions
            // recorded before the insert become stale.
            base.Insert(index, obj);
        }
        
        /// <remarks/>
        public void Remove(ObjectGroup obj) {
            base.Remove(obj);
        }
        
        /// <remarks/>
        public new ObjectGroup this[int index] {
            get {
                // Throws InvalidCastException if an element that is not an ObjectGroup was stored
                // through the base ArrayList members.
                return ((ObjectGroup)(base[index]));
            }
            set {
                base[index] = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class QuestionStatisticUseCollection : System.Collections.ArrayList {
        
        /// <remarks/>
        public QuestionStatisticUse Add(QuestionStatisticUse obj) {
            // Same pattern for QuestionStatisticUse items: adds the given reference, without
            // copying, and returns it for chaining.
            base.Add(obj);
            return obj;
        }
        
        /// <remarks/>
        public QuestionStatisticUse Add() {
            // A convenience overload that creates a default QuestionStatisticUse, appends it and
            // returns it so the caller can set its fields.
            return this.Add(new QuestionStatisticUse());
        }
        
        /// <remarks/>
        public void Insert(int index, QuestionStatisticUse obj) {
            base.Insert(index, obj);
        }
        
        /// <remarks/>
        public void Remove(QuestionStatisticUse obj) {
            // Matches by Equals and removes only the first equal element. An item that is not in
            // the list is ignored.
            base.Remove(obj);
        }
        
        /// <remarks/>
        public new QuestionStatisticUse this[int index] {
            get {
                // The cast fails with InvalidCastException for elements of other types added
                // through the untyped ArrayList interface.
                return ((QuestionStatisticUse)(base[index]));
            }
            set {
                base[index] = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Statistics", Namespace="http://www.torrira.example/ReportRequest.xsd")]
    public class Statistics {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(Statistic), ElementName="Statistic", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.torrira.example/ReportRequest.xsd")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public StatisticCollection __StatisticCollection;
        
        /// <remarks/>
        [System.Runtime.InteropServices.DispIdAttribute(-4)]
        public System.Collections.IEnumerator GetEnumerator() {
            // Hands out the inner list's enumerator, so foreach can walk the statistics directly
            // on this object. DispId -4 is the COM DISPID_NEWENUM identifier, which lets COM
            // clients enumerate it as well. Calling this creates the inner list if it is still
            // null.
            return this.StatisticCollection.GetEnumerator();
        }
        
        /// <remarks/>
        public Statistic Add(Statistic obj) {
            // Goes through the lazy StatisticCollection getter, so the first Add on a fresh object
            // also creates the list. The same instance is returned.
            return this.StatisticCollection.Add(obj);
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public Statistic this[int index] {
            get {
                // This indexer is read-only: items can be replaced only through
                // StatisticCollection's own indexer. An index outside 0 to Count minus 1 throws
                // ArgumentOutOfRangeException.
                return this.StatisticCollection[index];
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int Count {
            get {
                // Marked XmlIgnore so the count is never written as XML. It reads 0 when the
                // getter has just created the list.
                return this.StatisticCollection.Count;
            }
        }
        
        /// <remarks/>
        public void Clear() {
            // Empties the list but keeps the same StatisticCollection instance, so references to
            // it obtained earlier see the empty state.
            this.StatisticCollection.Clear();
        }
        
        /// <remarks/>
        public Statistic Remove(int index) {
            // The item is looked up by position first, so an invalid index throws before anything
            // is removed.
            Statistic obj = this.StatisticCollection[index];
            // The actual removal goes through ArrayList.Remove, which finds the element by Equals
            // and removes its first occurrence. The looked-up item is then returned to the caller.
            this.StatisticCollection.Remove(obj);
            return obj;
        }
        
        /// <remarks/>
        public void Remove(object obj) {
            // Accepts any object. A value that is not in the list, including one of another type,
            // is ignored without error.
            this.StatisticCollection.Remove(obj);
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public StatisticCollection StatisticCollection {
            get {
                // The backing field carries XmlElement with ElementName Statistic. XmlSerializer
                // therefore writes each item as its own Statistic element directly inside
                // Statistics, with no extra wrapper element, and an empty list produces no child
                // elements.
                if ((this.__StatisticCollection == null)) {
                    this.__StatisticCollection = new StatisticCollection();
                }
                return this.__StatisticCollection;
            }
            set {
                // Replacing the list changes the object that every wrapper member above works on.
                // Null is allowed and is replaced by a new empty list on the next read.
                this.__StatisticCollection = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Statistic", Namespace="http://www.torrira.example/ReportRequest.xsd")]
    public class Statistic {

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "id", DataType = "int")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int __id;

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __idSpecified;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "name", IsNullable = false, Form = System.Xml.Schema.XmlSchemaForm.Qualified, DataType = "string", Namespace = "http://www.torrira.example/ReportRequest.xsd")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __name;

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int id {
            get {
                // Returns 0 for a statistic whose id attribute was absent; __idSpecified is false
                // in that case.
                return this.__id;
            }
            set {
                this.__id = value;
                // Setting id through the property marks it as present, so XmlSerializer writes the
                // id attribute even for 0.
                this.__idSpecified = true;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string name {
            get {
                // name maps to a qualified child element rather than an attribute. With IsNullable
                // false, a null name is omitted instead of being written as a nil element.
                return this.__name;
            }
            set {
                this.__name = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class StatisticCollection : System.Collections.ArrayList {
        
        /// <remarks/>
        public Statistic Add(Statistic obj) {
            // Typed Add for Statistic items. It stores and returns the same reference, and also
            // accepts null and duplicates.
            base.Add(obj);
            return obj;
        }
        
        /// <remarks/>
        public Statistic Add() {
            // Creates a Statistic whose id is unspecified and whose name is null, then appends it
            // and returns it.
            return this.Add(new Statistic());
        }
        
        /// <remarks/>
        public void Insert(int index, Statistic obj) {
            // Shifts later items up by one. Any index outside 0 to Count throws
            // ArgumentOutOfRangeException.
            base.Insert(index, obj);
        }
        
        /// <remarks/>
        public void Remove(Statistic obj) {
            // Removes the first element equal to obj. Absent items are ignored.
            base.Remove(obj);
        }
        
        /// <remarks/>
        public new Statistic this[int index] {
            get {
                // The cast throws InvalidCastException for a non-Statistic element that was added
                // through the base ArrayList.
                return ((Statistic)(base[index]));
            }
            set {
                base[index] = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class QuestionStatisticCollection : System.Collections.ArrayList {
        
        /// <remarks/>
        public QuestionStatistic Add(QuestionStatistic obj) {
            // Typed Add for QuestionStatistic items, returning the stored reference unchanged.
            base.Add(obj);
            return obj;
        }
        
        /// <remarks/>
        public QuestionStatistic Add() {
            // The new item has all numeric attributes unspecified and all string attributes null,
            // so it serializes as an empty QuestionStatistic element until filled in.
            return this.Add(new QuestionStatistic());
        }
        
        /// <remarks/>
        public void Insert(int index, QuestionStatistic obj) {
            // The index must be between 0 and Count; inserting at Count appends.
            base.Insert(index, obj);
        }
        
        /// <remarks/>
        public void Remove(QuestionStatistic obj) {
            base.Remove(obj);
        }
        
        /// <remarks/>
        public new QuestionStatistic this[int index] {
            get {
                // The cast throws InvalidCastException if the slot holds something other than a
                // QuestionStatistic.
                return ((QuestionStatistic)(base[index]));
            }
            set {
                base[index] = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="QuestionStatisticGroup", Namespace="http://www.torrira.example/ReportRequest.xsd")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class QuestionStatisticGroup {

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "nextId", DataType = "int")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int __nextId;

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __nextIdSpecified;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(QuestionStatistic), ElementName="QuestionStatistic", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.torrira.example/ReportRequest.xsd")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public QuestionStatisticCollection __QuestionStatisticCollection;
                
        /// <remarks/>
        [System.Runtime.InteropServices.DispIdAttribute(-4)]
        public System.Collections.IEnumerator GetEnumerator() {
            // Walks the inner QuestionStatisticCollection. As with Statistics, calling this
            // creates the list if none exists yet.
            return this.QuestionStatisticCollection.GetEnumerator();
        }
        
        /// <remarks/>
        public QuestionStatistic Add(QuestionStatistic obj) {
            // Adds to the inner list only; nextId is not read or changed here.
            return this.QuestionStatisticCollection.Add(obj);
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public QuestionStatistic this[int index] {
            get {
                // Read-only access by position. An index outside 0 to Count minus 1 throws
                // ArgumentOutOfRangeException.
                return this.QuestionStatisticCollection[index];
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int Count {
            get {
                // Not serialized, because of XmlIgnore. It reports the current size of the inner
                // list, which is 0 right after lazy creation.
                return this.QuestionStatisticCollection.Count;
            }
        }
        
        /// <remarks/>
        public void Clear() {
            // Clears the items in place. nextId and its Specified flag keep their values.
            this.QuestionStatisticCollection.Clear();
        }
        
        /// <remarks/>
        public QuestionStatistic Remove(int index) {
            // The lookup by index comes first, so an out-of-range index throws and leaves the list
            // unchanged.
            QuestionStatistic obj = this.QuestionStatisticCollection[index];
            // Removes through ArrayList.Remove, which locates the element by Equals and removes
            // its first occurrence.
            this.QuestionStatisticCollection.Remove(obj);
            return obj;
        }
        
        /// <remarks/>
        public void Remove(object obj) {
            // Any object may be passed. Values not in the list are silently ignored.
            this.QuestionStatisticCollection.Remove(obj);
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int nextId {
            get {
                return this.__nextId;
            }
            set {
                this.__nextId = value;
                // The nextId attribute is written only after this setter has run, or when the
                // value was read from a document.
                this.__nextIdSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public QuestionStatisticCollection QuestionStatisticCollection {
            get {
                // Items are serialized as repeated QuestionStatistic elements directly under the
                // group element, the same flat layout that Statistics uses.
                if ((this.__QuestionStatisticCollection == null)) {
                    this.__QuestionStatisticCollection = new QuestionStatisticCollection();
                }
                return this.__QuestionStatisticCollection;
            }
            set {
                // Null may be assigned; the next read replaces it with a new empty collection.
                this.__QuestionStatisticCollection = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="QuestionStatistic", Namespace="http://www.torrira.example/ReportRequest.xsd")]
    public class QuestionStatistic {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="name", DataType="string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __name;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="nbOfDecimals", DataType="int")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int __nbOfDecimals;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __nbOfDecimalsSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="option", DataType="string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __option;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="operation", DataType="string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __operation;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="id", DataType="int")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int __id;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __idSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="variable", DataType="string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __variable;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="isValid", DataType="string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __isValid;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="type", DataType="string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __type;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="lowDelimiter", DataType="double")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public double __lowDelimiter;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __lowDelimiterSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="highDelimiter", DataType="double")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public double __highDelimiter;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __highDelimiterSpecified;
                
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string name {
            get {
                // name, option, operation, variable, isValid and type are plain string attributes
                // without Specified flags. Each is left out of the XML while it is null.
                return this.__name;
            }
            set {
                this.__name = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int nbOfDecimals {
            get {
                return this.__nbOfDecimals;
            }
            set {
                this.__nbOfDecimals = value;
                // Because the flag is set, an explicit value of 0 decimals is still written. Only
                // a value that was never assigned is left out.
                this.__nbOfDecimalsSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string option {
            get {
                return this.__option;
            }
            set {
                this.__option = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string operation {
            get {
                return this.__operation;
            }
            set {
                this.__operation = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int id {
            get {
                // Returns 0 when the id attribute was absent. Check __idSpecified to tell that
                // apart from a real 0.
                return this.__id;
            }
            set {
                this.__id = value;
                // Marks id as present, so the serializer emits it from now on, whatever its value.
                this.__idSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string variable {
            get {
                return this.__variable;
            }
            set {
                this.__variable = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string isValid {
            get {
                // isValid is mapped with DataType string, so the attribute text is kept as it is
                // and is not parsed as a boolean.
                return this.__isValid;
            }
            set {
                this.__isValid = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string type {
            get {
                return this.__type;
            }
            set {
                this.__type = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public double lowDelimiter {
            get {
                // Returns 0.0 when the lowDelimiter attribute was absent. __lowDelimiterSpecified
                // tells that apart from an explicit 0.0.
                return this.__lowDelimiter;
            }
            set {
                this.__lowDelimiter = value;
                // lowDelimiter and highDelimiter each have their own flag, so one bound can be
                // written without the other. XmlSerializer writes doubles in culture-invariant
                // form, for example 2.5 and never 2,5.
                this.__lowDelimiterSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public double highDelimiter {
            get {
                return this.__highDelimiter;
            }
            set {
                this.__highDelimiter = value;
                // After this assignment the highDelimiter attribute is serialized, including when
                // the value is 0.0.
                this.__highDelimiterSpecified = true;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class CustomStatisticCollection : System.Collections.ArrayList {
        
        /// <remarks/>
        public CustomStatistic Add(CustomStatistic obj) {
            // Typed Add for CustomStatistic items, storing and returning the same reference.
            base.Add(obj);
            return obj;
        }
        
        /// <remarks/>
        public CustomStatistic Add() {
            // Creates a default CustomStatistic, appends it at the end and returns it for the
            // caller to fill in.
            return this.Add(new CustomStatistic());
        }
        
        /// <remarks/>
        public void Insert(int index, CustomStatistic obj) {
            // Later items move up one position. The index must be between 0 and Count.
            base.Insert(index, obj);
        }
        
        /// <remarks/>
        public void Remove(CustomStatistic obj) {
            // Removes the first element equal to obj and does nothing if there is none.
            base.Remove(obj);
        }
        
        /// <remarks/>
        public new CustomStatistic this[int index] {
            get {
                // The cast throws InvalidCastException for any element of another type placed
                // through the base class.
                return ((CustomStatistic)(base[index]));
            }
            set {
                base[index] = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class ReportObjectCollection : System.Collections.ArrayList {
        
        /// <remarks/>
        public ReportObject Add(ReportObject obj) {
            // Typed Add for ReportObject items. The caller's reference is stored as is, so later
            // edits through it are visible in the list.
            base.Add(obj);
            return obj;
        }
        
        /// <remarks/>
        public ReportObject Add() {
            // Appends a new default ReportObject and returns it.
            return this.Add(new ReportObject());
        }
        
        /// <remarks/>
        public void Insert(int index, ReportObject obj) {
            // Valid indexes run from 0 to Count inclusive; other values throw
            // ArgumentOutOfRangeException.
            base.Insert(index, obj);
        }
        
        /// <remarks/>
        public void Remove(ReportObject obj) {
            // Removes the first element equal to obj. A ReportObject that is not in the list is
            // ignored.
            base.Remove(obj);
        }
        
        /// <remarks/>
        public new ReportObject this[int index] {
            get {
                // The cast throws InvalidCastException if a non-ReportObject element was stored
                // through the untyped ArrayList members.
                return ((ReportObject)(base[index]));
            }
            set {
                base[index] = value;
            }
        }
    }
}
