/*
 * Defines the object model that XmlSerializer reads and writes for a report request. Each class
 * maps public double-underscore fields onto XML attributes or child elements, and exposes
 * plain-named properties marked XmlIgnore that callers use instead. Every int or bool attribute is
 * paired with a ...Specified flag that its property setter raises, so the attribute is written
 * only once it has been assigned or read from input. Child elements and lists are created on first
 * read of their property. ReportObjects, ReportGroups and QuestionStatisticGroup each wrap one
 * typed ArrayList and forward Add, Count, indexing, Clear, Remove and enumeration to it.
 */
namespace Torrira.Reporting.GenericReportRequest.xml {
    using System;
    using System.Xml.Serialization;
    using System.Collections.Generic;
    using System.ComponentModel;


    /// <summary>
    /// Typed view over an ArrayList of ReportObject items, used by ReportObjects as the field the
    /// serializer fills with repeated ReportObject elements. The typed members are overloads or
    /// hiding members, not overrides. Code holding the instance as ArrayList therefore still
    /// reaches the untyped Add and indexer and can store other types, and the typed indexer then
    /// throws InvalidCastException when it reads such an item. EditorBrowsable Advanced keeps the
    /// class out of default IntelliSense listings, and Serializable permits binary serialization of
    /// the list.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [Serializable]
    public class ReportObjectCollection : System.Collections.ArrayList {
        /// <summary>
        /// Appends to the end and returns the same reference, so a caller can add an item and keep
        /// configuring it in one expression. Null is accepted and stored as an element.
        /// </summary>
        public ReportObject Add(ReportObject obj) {
            base.Add(obj);
            return obj;
        }
        
        /// <summary>
        /// The new ReportObject has every field at its default, so all its Specified flags start
        /// false and none of its flagged attributes is written until set through a property. It is
        /// appended last.
        /// </summary>
        public ReportObject Add() {
            return Add(new ReportObject());
        }
        
        /// <summary>
        /// Index may range from 0 to Count inclusive; Count appends, and any other value makes
        /// ArrayList throw ArgumentOutOfRangeException.
        /// </summary>
        public void Insert(int index, ReportObject obj) {
            base.Insert(index, obj);
        }
        
        /// <summary>
        /// Removes only the first element equal to obj. ReportObject has no Equals override here,
        /// so equality is reference identity. An absent item leaves the list unchanged without
        /// error.
        /// </summary>
        public void Remove(ReportObject obj) {
            base.Remove(obj);
        }
        
        /// <summary>
        /// Hides ArrayList's object indexer rather than overriding it, so the typed version is used
        /// only through a ReportObjectCollection-typed reference.
        /// </summary>
        public new ReportObject this[int index] {
            get {
                // The cast returns null for a null element and throws InvalidCastException for an
                // element of any other type.
                return ((ReportObject)(base[index]));
            }
            set {
                // Index must be below Count; unlike Insert, this setter cannot extend the list.
                base[index] = value;
            }
        }
    }

    /// <summary>
    /// Typed ArrayList of Project items with the same contract as the ReportObject list: the typed
    /// Add returns its argument, Remove drops only the first equal item, and the indexer casts on
    /// read.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [Serializable]
    public class ProjectCollection : System.Collections.ArrayList {
        public Project Add(Project obj) {
            base.Add(obj);
            return obj;
        }
        
        public Project Add() {
            // Relies on Project's parameterless constructor; the new default instance is appended
            // and returned.
            return Add(new Project());
        }
        
        public void Insert(int index, Project obj) {
            // Valid positions are 0 through Count; anything else throws
            // ArgumentOutOfRangeException before the list changes.
            base.Insert(index, obj);
        }
        
        public void Remove(Project obj) {
            base.Remove(obj);
        }
        
        public new Project this[int index] {
            get {
                return ((Project)(base[index]));
            }
            set {
                base[index] = value;
            }
        }
    }

    /// <summary>
    /// Typed ArrayList of InterviewerAlphanumeric items. As with the other typed lists, items
    /// stored through an ArrayList reference are not type-checked until the typed indexer reads
    /// them.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [Serializable]
    public class InterviewerAlphanumericCollection : System.Collections.ArrayList {
        public InterviewerAlphanumeric Add(InterviewerAlphanumeric obj) {
            base.Add(obj);
            return obj;
        }
        
        public InterviewerAlphanumeric Add() {
            return Add(new InterviewerAlphanumeric());
        }
        
        public void Insert(int index, InterviewerAlphanumeric obj) {
            base.Insert(index, obj);
        }
        
        public void Remove(InterviewerAlphanumeric obj) {
            // Works by Equals on the stored objects; removing an item that is not present is a
            // silent no-op.
            base.Remove(obj);
        }
        
        public new InterviewerAlphanumeric this[int index] {
            get {
                // Reading an index at or beyond Count throws ArgumentOutOfRangeException, so loops
                // should be bounded by Count.
                return ((InterviewerAlphanumeric)(base[index]));
            }
            set {
                base[index] = value;
            }
        }
    }

    /// <summary>
    /// Typed list of QuestionStatistic items. QuestionStatisticGroup stores one of these, and the
    /// serializer fills it with each QuestionStatistic child element in document order.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [Serializable]
    public class QuestionStatisticCollection : System.Collections.ArrayList {
        public QuestionStatistic Add(QuestionStatistic obj) {
            base.Add(obj);
            return obj;
        }
        
        public QuestionStatistic Add() {
            // The new QuestionStatistic has no id, nbOfDecimals or delimiter flag raised and null
            // string attributes, so on its own it serializes with no attributes.
            return Add(new QuestionStatistic());
        }
        
        public void Insert(int index, QuestionStatistic obj) {
            // Inserting shifts the item at index and everything after it up one place, so their
            // serialized order shifts as well.
            base.Insert(index, obj);
        }
        
        public void Remove(QuestionStatistic obj) {
            base.Remove(obj);
        }
        
        public new QuestionStatistic this[int index] {
            get {
                return ((QuestionStatistic)(base[index]));
            }
            set {
                base[index] = value;
            }
        }
    }

    /// <summary>
    /// Typed ArrayList of ProjectFilter items; Add overloads return the added instance so it can be
    /// filled in after insertion.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [Serializable]
    public class ProjectFilterCollection : System.Collections.ArrayList {
        public ProjectFilter Add(ProjectFilter obj) {
            base.Add(obj);
            return obj;
        }
        
        public ProjectFilter Add() {
            return Add(new ProjectFilter());
        }
        
        public void Insert(int index, ProjectFilter obj) {
            base.Insert(index, obj);
        }
        
        public void Remove(ProjectFilter obj) {
            // Only the first matching element goes; duplicates of the same reference further along
            // stay in the list.
            base.Remove(obj);
        }
        
        public new ProjectFilter this[int index] {
            get {
                return ((ProjectFilter)(base[index]));
            }
            set {
                base[index] = value;
            }
        }
    }

    /// <summary>
    /// Typed ArrayList of ResultCode items, following the same add, insert, remove and cast-on-read
    /// pattern as the other collections.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [Serializable]
    public class ResultCodeCollection : System.Collections.ArrayList {
        public ResultCode Add(ResultCode obj) {
            base.Add(obj);
            return obj;
        }
        
        public ResultCode Add() {
            // Appends a default ResultCode and returns it, so callers set its values on the
            // returned reference.
            return Add(new ResultCode());
        }
        
        public void Insert(int index, ResultCode obj) {
            base.Insert(index, obj);
        }
        
        public void Remove(ResultCode obj) {
            base.Remove(obj);
        }
        
        public new ResultCode this[int index] {
            get {
                return ((ResultCode)(base[index]));
            }
            set {
                base[index] = value;
            }
        }
    }

    /// <summary>
    /// Typed list of SplitDateFilter items. An item created through Add() has a null SplitDateTime
    /// until its property is first read.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [Serializable]
    public class SplitDateFilterCollection : System.Collections.ArrayList {
        public SplitDateFilter Add(SplitDateFilter obj) {
            base.Add(obj);
            return obj;
        }
        
        public SplitDateFilter Add() {
            // The returned filter has neither useCurrentDate nor isStartDate flagged, so neither
            // attribute is written until one is assigned.
            return Add(new SplitDateFilter());
        }
        
        public void Insert(int index, SplitDateFilter obj) {
            base.Insert(index, obj);
        }
        
        public void Remove(SplitDateFilter obj) {
            base.Remove(obj);
        }
        
        public new SplitDateFilter this[int index] {
            get {
                return ((SplitDateFilter)(base[index]));
            }
            set {
                base[index] = value;
            }
        }
    }

    /// <summary>
    /// Typed ArrayList of Dnis items with the same members and exceptions as the ReportObject list.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [Serializable]
    public class DnisCollection : System.Collections.ArrayList {
        public Dnis Add(Dnis obj) {
            base.Add(obj);
            return obj;
        }
        
        public Dnis Add() {
            return Add(new Dnis());
        }
        
        public void Insert(int index, Dnis obj) {
            base.Insert(index, obj);
        }
        
        public void Remove(Dnis obj) {
            base.Remove(obj);
        }
        
        public new Dnis this[int index] {
            // Null elements come back as null; elements of another type throw
            // InvalidCastException.
            get {
                return ((Dnis)(base[index]));
            }
            set {
                base[index] = value;
            }
        }
    }

    /// <summary>
    /// Typed ArrayList of Language items; the hidden indexer means only references of this type get
    /// the cast on read.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [Serializable]
    public class LanguageCollection : System.Collections.ArrayList {
        public Language Add(Language obj) {
            base.Add(obj);
            return obj;
        }
        
        public Language Add() {
            return Add(new Language());
        }
        
        public void Insert(int index, Language obj) {
            base.Insert(index, obj);
        }
        
        public void Remove(Language obj) {
            base.Remove(obj);
        }
        
        public new Language this[int index] {
            get {
                return ((Language)(base[index]));
            }
            set {
                base[index] = value;
            }
        }
    }

    /// <summary>
    /// Typed ArrayList of Option items; the collection does not check for duplicates, so the same
    /// Option can be added more than once.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [Serializable]
    public class OptionCollection : System.Collections.ArrayList {
        public Option Add(Option obj) {
            base.Add(obj);
            return obj;
        }
        
        public Option Add() {
            return Add(new Option());
        }
        
        public void Insert(int index, Option obj) {
            base.Insert(index, obj);
        }
        
        public void Remove(Option obj) {
            base.Remove(obj);
        }
        
        public new Option this[int index] {
            get {
                return ((Option)(base[index]));
            }
            set {
                base[index] = value;
            }
        }
    }

    /// <summary>
    /// Typed ArrayList of Interviewer items, with Add returning the stored reference and Remove
    /// removing the first equal entry.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [Serializable]
    public class InterviewerCollection : System.Collections.ArrayList {
        public Interviewer Add(Interviewer obj) {
            base.Add(obj);
            return obj;
        }
        
        public Interviewer Add() {
            return Add(new Interviewer());
        }
        
        public void Insert(int index, Interviewer obj) {
            base.Insert(index, obj);
        }
        
        public void Remove(Interviewer obj) {
            base.Remove(obj);
        }
        
        public new Interviewer this[int index] {
            get {
                return ((Interviewer)(base[index]));
            }
            set {
                base[index] = value;
            }
        }
    }

    /// <summary>
    /// Typed ArrayList of TableRow items; their order in the list is their order when enumerated or
    /// indexed.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [Serializable]
    public class TableRowCollection : System.Collections.ArrayList {
        public TableRow Add(TableRow obj) {
            base.Add(obj);
            return obj;
        }
        
        public TableRow Add() {
            return Add(new TableRow());
        }
        
        public void Insert(int index, TableRow obj) {
            // Appending at index Count is allowed; larger or negative indexes throw
            // ArgumentOutOfRangeException.
            base.Insert(index, obj);
        }
        
        public void Remove(TableRow obj) {
            base.Remove(obj);
        }
        
        public new TableRow this[int index] {
            get {
                return ((TableRow)(base[index]));
            }
            set {
                base[index] = value;
            }
        }
    }

    /// <summary>
    /// Typed ArrayList of OpenQuestion items, the last of the typed lists, sharing their add,
    /// insert, remove and cast behaviour.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [Serializable]
    public class OpenQuestionCollection : System.Collections.ArrayList {
        public OpenQuestion Add(OpenQuestion obj) {
            base.Add(obj);
            return obj;
        }
        
        public OpenQuestion Add() {
            return Add(new OpenQuestion());
        }
        
        public void Insert(int index, OpenQuestion obj) {
            base.Insert(index, obj);
        }
        
        public void Remove(OpenQuestion obj) {
            base.Remove(obj);
        }
        
        public new OpenQuestion this[int index] {
            get {
                return ((OpenQuestion)(base[index]));
            }
            set {
                base[index] = value;
            }
        }
    }

    /// <summary>
    /// Maps an element carrying an int id attribute and a string name attribute. An int cannot be
    /// null, so __idSpecified records whether id should appear. A new ObjectType serializes with no
    /// id, while setting id to 0 through the property emits id="0". The name attribute has no flag,
    /// and a null name is simply left out.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="ObjectType", Namespace="http://www.torrira.com/ReportRequest.xsd")]
    [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    public class ObjectType {
        /// <summary>
        /// Raw storage bound to the id attribute. Writing this field directly does not raise
        /// __idSpecified, so such a value would not be serialized.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="id", DataType="int")]
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public int __id;
        
        /// <summary>
        /// XmlSerializer pairs this flag with __id by its name. False suppresses the attribute on
        /// write, and the serializer sets it true when an id attribute is present on read. Setting
        /// it back to false is the only way to drop id once it has been assigned.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public bool __idSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="name", DataType="string")]
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public string __name;

        /// <summary>
        /// The setter stores the value and raises the flag in one step. The getter returns 0 when
        /// no id was set or read, which cannot be told apart from an explicit 0 without checking
        /// __idSpecified.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int id {
            get {
                return this.__id;
            }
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
            set {
                this.__name = value;
            }
        }
    }
    
    /// <summary>
    /// Holds one report item as three attributes: value and text as strings and valid as a boolean.
    /// Only valid uses a Specified flag, so a new instance writes no valid attribute at all, and
    /// valid="false" appears only after the property has been assigned.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="ReportObject", Namespace="http://www.torrira.com/ReportRequest.xsd")]
    [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    public class ReportObject {
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="value", DataType="string")]
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public string __value;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="text", DataType="string")]
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public string __text;
        
        /// <summary>
        /// Bound to the valid attribute as an XML schema boolean.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="valid", DataType="boolean")]
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public bool __valid;
        
        /// <summary>
        /// Flag for __valid. The serializer raises it when valid is present in the input, and the
        /// valid property setter raises it on assignment.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public bool __validSpecified;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string value {
            get {
                return this.__value;
            }
            set {
                this.__value = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string text {
            get {
                return this.__text;
            }
            set {
                this.__text = value;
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
    }
    
    /// <summary>
    /// Describes a group with number, name, id, deleted, valid and value attributes and an optional
    /// ReportObjects child. Each int or bool attribute has its own Specified flag raised by its
    /// setter, so a group built through properties writes only the attributes that were assigned.
    /// The child element is written only while __ReportObjects is non-null.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="ObjectGroup", Namespace="http://www.torrira.com/ReportRequest.xsd")]
    [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    public class ObjectGroup {
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="number", DataType="int")]
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public int __number;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public bool __numberSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="name", DataType="string")]
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public string __name;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="id", DataType="int")]
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public int __id;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public bool __idSpecified;
        
        /// <summary>
        /// Boolean deleted attribute. Like valid, it is written only after __deletedSpecified is
        /// raised, so an unset group carries no deleted attribute rather than deleted="false".
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="deleted", DataType="boolean")]
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public bool __deleted;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public bool __deletedSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="valid", DataType="boolean")]
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public bool __valid;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public bool __validSpecified;
        
        /// <summary>
        /// Here value is an int attribute, whereas ReportObject carries value as a string, so code
        /// copying between the two must convert.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="value", DataType="int")]
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public int __value;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public bool __valueSpecified;
        
        /// <summary>
        /// Child element of type ReportObjects. IsNullable false means a null field produces no
        /// element at all, and the items are written inside it as repeated ReportObject elements.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(ReportObjects), ElementName="ReportObjects", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.torrira.com/ReportRequest.xsd")]
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public ReportObjects __ReportObjects;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int number {
            get {
                return this.__number;
            }
            set {
                this.__number = value;
                this.__numberSpecified = true;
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
        public int id {
            get {
                return this.__id;
            }
            set {
                this.__id = value;
                this.__idSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool deleted {
            get {
                return this.__deleted;
            }
            set {
                this.__deleted = value;
                this.__deletedSpecified = true;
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
        public int value {
            get {
                return this.__value;
            }
            set {
                this.__value = value;
                this.__valueSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ReportObjects ReportObjects {
            get {
                if ((this.__ReportObjects==null)) {
                    this.__ReportObjects = new ReportObjects();
                }
                return this.__ReportObjects;
            }
            set {
                this.__ReportObjects = value;
            }
        }
    }
    
    /// <summary>
    /// Wrapper for the ReportObjects element. Its only serialized field is a list that XmlElement
    /// writes as repeated ReportObject child elements, with no extra container between them. All
    /// other members reach that list through the lazy ReportObjectCollection property, so none of
    /// them sees a null list.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="ReportObjects", Namespace="http://www.torrira.com/ReportRequest.xsd")]
    [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    public class ReportObjects {
        /// <summary>
        /// Type and ElementName tell the serializer which item type the untyped ArrayList holds and
        /// what each item's element is called. Items of any other type are not covered by this
        /// mapping.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(ReportObject), ElementName="ReportObject", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.torrira.com/ReportRequest.xsd")]
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public ReportObjectCollection __ReportObjectCollection;

        /// <summary>
        /// Lets foreach iterate a ReportObjects directly, since C# foreach needs only a public
        /// GetEnumerator. DispId -4 marks the method as the enumerator for COM clients. Changing
        /// the list during enumeration makes the ArrayList enumerator throw
        /// InvalidOperationException.
        /// </summary>
        [System.Runtime.InteropServices.DispId(-4)]
        public System.Collections.IEnumerator GetEnumerator() {
            return this.ReportObjectCollection.GetEnumerator();
        }

        /// <summary>
        /// Forwards to the typed list and returns the same reference. As with every member here,
        /// reading ReportObjectCollection first creates the list if it is null.
        /// </summary>
        public ReportObject Add(ReportObject obj) {
            return this.ReportObjectCollection.Add(obj);
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ReportObject this[int index] {
            get {
                return this.ReportObjectCollection[index];
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int Count {
            // Zero for a fresh instance, and reading it creates the empty list as a side effect.
            // An empty list adds no ReportObject elements to the output.
            get {
                return this.ReportObjectCollection.Count;
            }
        }

        /// <summary>
        /// Empties the list but keeps the wrapper, so a parent holding this instance still writes a
        /// ReportObjects element, now with no children.
        /// </summary>
        public void Clear() {
            this.ReportObjectCollection.Clear();
        }

        /// <summary>
        /// Looks up the item at index, then removes it by value, which deletes the first element
        /// equal to it. If the same reference also sits at a lower index, that earlier slot is
        /// removed: with [a, b, a], Remove(2) returns a and leaves [b, a]. An index outside 0 to
        /// Count-1 throws ArgumentOutOfRangeException before anything changes.
        /// </summary>
        public ReportObject Remove(int index) {
            ReportObject obj = this.ReportObjectCollection[index];
            this.ReportObjectCollection.Remove(obj);
            return obj;
        }

        /// <summary>
        /// Takes any object, and items that are not found, including objects of other types, are
        /// ignored.
        /// </summary>
        public void Remove(object obj) {
            this.ReportObjectCollection.Remove(obj);
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ReportObjectCollection ReportObjectCollection {
            get {
                if ((this.__ReportObjectCollection==null)) {
                    this.__ReportObjectCollection = new ReportObjectCollection();
                }
                return this.__ReportObjectCollection;
            }
            set {
                this.__ReportObjectCollection = value;
            }
        }
    }

    /// <summary>
    /// Wrapper serialized as a ReportGroups element whose children are repeated Group elements,
    /// each an ObjectGroup. Its members forward to GroupCollection in the same way ReportObjects
    /// forwards to its list.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="ReportGroups", Namespace="http://www.torrira.com/ReportRequest.xsd")]
    [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    public class ReportGroups {
        /// <summary>
        /// Items are written under the element name Group rather than ObjectGroup, while their XML
        /// type stays ObjectGroup.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(ObjectGroup), ElementName="Group", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.torrira.com/ReportRequest.xsd")]
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public ObjectGroupCollection __GroupCollection;

        /// <summary>
        /// Provides foreach support over the groups through GroupCollection's enumerator, with the
        /// same COM enumerator marking as ReportObjects.
        /// </summary>
        [System.Runtime.InteropServices.DispId(-4)]
        public System.Collections.IEnumerator GetEnumerator() {
            return this.GroupCollection.GetEnumerator();
        }

        public ObjectGroup Add(ObjectGroup obj) {
            return this.GroupCollection.Add(obj);
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ObjectGroup this[int index] {
            get {
                return this.GroupCollection[index];
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int Count {
            get {
                return this.GroupCollection.Count;
            }
        }

        public void Clear() {
            this.GroupCollection.Clear();
        }

        /// <summary>
        /// Uses the same lookup-then-remove-by-value sequence as ReportObjects: the returned group
        /// is the one at index, and removal goes through GroupCollection.Remove with that
        /// reference.
        /// </summary>
        public ObjectGroup Remove(int index) {
            ObjectGroup obj = this.GroupCollection[index];
            this.GroupCollection.Remove(obj);
            return obj;
        }

        public void Remove(object obj) {
            this.GroupCollection.Remove(obj);
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ObjectGroupCollection GroupCollection {
            get {
                if ((this.__GroupCollection==null)) {
                    this.__GroupCollection = new ObjectGroupCollection();
                }
                return this.__GroupCollection;
            }
            set {
                this.__GroupCollection = value;
            }
        }
    }

    /// <summary>
    /// Combines a nextId attribute with a list of QuestionStatistic child elements. nextId is
    /// stored as given, and nothing in this class increments it or compares it with the ids of the
    /// statistics it holds.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="QuestionStatisticGroup", Namespace="http://www.torrira.com/ReportRequest.xsd")]
    [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    public class QuestionStatisticGroup {
        
        /// <summary>
        /// Bound to the nextId attribute and written only while __nextIdSpecified is true.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="nextId", DataType="int")]
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public int __nextId;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public bool __nextIdSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(QuestionStatistic), ElementName="QuestionStatistic", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.torrira.com/ReportRequest.xsd")]
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public QuestionStatisticCollection __QuestionStatisticCollection;

        /// <summary>
        /// Enumerates the statistics in list order, which is also the order in which they were read
        /// from or will be written to XML.
        /// </summary>
        [System.Runtime.InteropServices.DispId(-4)]
        public System.Collections.IEnumerator GetEnumerator() {
            return this.QuestionStatisticCollection.GetEnumerator();
        }

        public QuestionStatistic Add(QuestionStatistic obj) {
            return this.QuestionStatisticCollection.Add(obj);
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public QuestionStatistic this[int index] {
            get {
                return this.QuestionStatisticCollection[index];
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int Count {
            get {
                return this.QuestionStatisticCollection.Count;
            }
        }

        public void Clear() {
            this.QuestionStatisticCollection.Clear();
        }

        /// <summary>
        /// Fetches the statistic at index first, so an out-of-range index throws before removal.
        /// The removal then takes the first element equal to that reference.
        /// </summary>
        public QuestionStatistic Remove(int index) {
            QuestionStatistic obj = this.QuestionStatisticCollection[index];
            this.QuestionStatisticCollection.Remove(obj);
            return obj;
        }

        public void Remove(object obj) {
            this.QuestionStatisticCollection.Remove(obj);
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int nextId {
            get {
                return this.__nextId;
            }
            set {
                this.__nextId = value;
                this.__nextIdSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public QuestionStatisticCollection QuestionStatisticCollection {
            get {
                if ((this.__QuestionStatisticCollection==null)) {
                    this.__QuestionStatisticCollection = new QuestionStatisticCollection();
                }
                return this.__QuestionStatisticCollection;
            }
            set {
                this.__QuestionStatisticCollection = value;
            }
        }
    }
    
    /// <summary>
    /// Describes one statistic. name, option, operation, variable, isValid and type are string
    /// attributes that are left out when null. nbOfDecimals, id, lowDelimiter and highDelimiter are
    /// int attributes that are written only when their Specified flag is raised. Unlike the other
    /// model classes, the class itself carries no EditorBrowsable attribute, though its raw fields
    /// still do.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="QuestionStatistic", Namespace="http://www.torrira.com/ReportRequest.xsd")]
    public class QuestionStatistic {
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="name", DataType="string")]
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public string __name;
        
        /// <summary>
        /// Int attribute written only after __nbOfDecimalsSpecified is raised, so 0 is emitted only
        /// when assigned or read.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="nbOfDecimals", DataType="int")]
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public int __nbOfDecimals;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public bool __nbOfDecimalsSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="option", DataType="string")]
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public string __option;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="operation", DataType="string")]
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public string __operation;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="id", DataType="int")]
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public int __id;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public bool __idSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="variable", DataType="string")]
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public string __variable;
        
        /// <summary>
        /// isValid is a string both in XML and here, not a boolean, so its text is kept as read and
        /// nothing in this class parses it.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="isValid", DataType="string")]
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public string __isValid;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="type", DataType="string")]
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public string __type;
        
        /// <summary>
        /// The two delimiters are independent ints with separate flags. The setters store any pair
        /// without checking one against the other, so a lowDelimiter of 10 with a highDelimiter of
        /// 5 is written as given.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="lowDelimiter", DataType="int")]
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public int __lowDelimiter;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public bool __lowDelimiterSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="highDelimiter", DataType="int")]
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public int __highDelimiter;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public bool __highDelimiterSpecified;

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
        public int nbOfDecimals {
            get {
                return this.__nbOfDecimals;
            }
            set {
                this.__nbOfDecimals = value;
                this.__nbOfDecimalsSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string option {
            get {
                return this.__option;
            }
            set {
                this.__option = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string operation {
            get {
                return this.__operation;
            }
            set {
                this.__operation = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int id {
            get {
                return this.__id;
            }
            set {
                this.__id = value;
                this.__idSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string variable {
            get {
                return this.__variable;
            }
            set {
                this.__variable = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string isValid {
            get {
                return this.__isValid;
            }
            set {
                this.__isValid = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string type {
            get {
                return this.__type;
            }
            set {
                this.__type = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int lowDelimiter {
            get {
                return this.__lowDelimiter;
            }
            set {
                this.__lowDelimiter = value;
                this.__lowDelimiterSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int highDelimiter {
            get {
                return this.__highDelimiter;
            }
            set {
                this.__highDelimiter = value;
                this.__highDelimiterSpecified = true;
            }
        }
    }
    
    /// <summary>
    /// Pairs two boolean attributes, useCurrentDate and isStartDate, each with a Specified flag,
    /// with an optional SplitDateTime child element. Nothing here links the flags to the child: a
    /// filter may carry both useCurrentDate and a SplitDateTime, and the serializer writes
    /// whichever have been set.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="SplitDateFilter", Namespace="http://www.torrira.com/ReportRequest.xsd")]
    [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    public class SplitDateFilter {
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="useCurrentDate", DataType="boolean")]
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public bool __useCurrentDate;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public bool __useCurrentDateSpecified;
        
        /// <summary>
        /// The isStartDate attribute is written only once __isStartDateSpecified is raised, so an
        /// untouched filter states neither start nor end.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="isStartDate", DataType="boolean")]
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public bool __isStartDate;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public bool __isStartDateSpecified;
        
        /// <summary>
        /// Written as a SplitDateTime child only when non-null; IsNullable false keeps a null field
        /// out of the output rather than writing a nil element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(SplitDateTime), ElementName="SplitDateTime", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.torrira.com/ReportRequest.xsd")]
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public SplitDateTime __SplitDateTime;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool useCurrentDate {
            get {
                return this.__useCurrentDate;
            }
            set {
                // Raising the flag here means useCurrentDate="false" is written once assigned,
                // which differs from leaving the attribute out.
                this.__useCurrentDate = value;
                this.__useCurrentDateSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isStartDate {
            get {
                return this.__isStartDate;
            }
            set {
                this.__isStartDate = value;
                this.__isStartDateSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public SplitDateTime SplitDateTime {
            get {
                if ((this.__SplitDateTime==null)) {
                    this.__SplitDateTime = new SplitDateTime();
                }
                return this.__SplitDateTime;
            }
            set {
                this.__SplitDateTime = value;
            }
        }
    }
}
