/*
 * Maps a report request XML document, rooted at a ReportRequest element in one schema namespace,
 * onto classes that XmlSerializer reads and writes. Each schema value lives in a public
 * double-underscore field that carries the XML mapping, and an ignored public property of the
 * plain name wraps it. The wrapper classes questionStatisticsUse, customStatistics, ReportGroups
 * and ReportObjects each hold one typed collection and pass list operations through to it.
 * Value-type fields have companion Specified flags that their setters raise, and reference-type
 * getters create an empty object on first read, so what callers touch decides what gets written
 * out.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace Torrira.Reporting.ReportRequest.xml
{
    /// <summary>
    /// Wrapper whose only serialized member is the collection field, so its items appear as
    /// repeated child elements of this type's element. Every member reaches the collection through
    /// the lazy property below, never through the raw field, so none of them meets a null
    /// collection.
    /// </summary>
    [Serializable()]
    [XmlType(TypeName = "questionStatisticsUse", Namespace = "http://www.torrira.com/ReportRequest.xsd")]
    public class questionStatisticsUse
    {
        /// <summary>
        /// Because XmlElement is placed on a collection field, the serializer writes each item as
        /// its own QuestionStatisticUse element directly inside the wrapper, with no extra
        /// container element. EditorBrowsable Advanced hides the raw field from code completion
        /// under default editor settings.
        /// </summary>
        [XmlElement(ElementName = "QuestionStatisticUse", Namespace = "http://www.torrira.com/ReportRequest.xsd", Form = System.Xml.Schema.XmlSchemaForm.Qualified, IsNullable = false, Type = typeof(QuestionStatisticUse))]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public QuestionStatisticUseCollection __QuestionStatisticUseCollection;
        /// <summary>
        /// DispId -4 is the COM dispatch id for a new enumerator, which lets COM clients iterate
        /// the wrapper with their own for-each construct.
        /// </summary>
        [DispId(-4)]
        public System.Collections.IEnumerator GetEnumerator()
        {
            return QuestionStatisticUseCollection.GetEnumerator();
        }

        public QuestionStatisticUse Add(QuestionStatisticUse obj)
        {
            return QuestionStatisticUseCollection.Add(obj);
        }

        [XmlIgnore()]
        public QuestionStatisticUse this[int index]
        {
            get
            {
                return QuestionStatisticUseCollection[index];
            }
        }

        [XmlIgnore()]
        public int Count
        {
            get
            {
                return QuestionStatisticUseCollection.Count;
            }
        }

        public void Clear()
        {
            QuestionStatisticUseCollection.Clear();
        }

        /// <summary>
        /// Reads the item at the index first and then removes it by value through the collection's
        /// Remove, returning it. Whatever the indexer does with a bad index happens before any
        /// removal.
        /// </summary>
        public QuestionStatisticUse Remove(int index)
        {
            QuestionStatisticUse elem = QuestionStatisticUseCollection[index];
            QuestionStatisticUseCollection.Remove(elem);
            return elem;
        }

        /// <summary>
        /// Casts the collection to ArrayList and uses its untyped Remove, so this overload depends
        /// on QuestionStatisticUseCollection being an ArrayList at run time.
        /// </summary>
        public void Remove(object obj)
        {
            ((System.Collections.ArrayList)this.QuestionStatisticUseCollection).Remove(obj);
        }
        /// <summary>
        /// The getter replaces a null field with a new empty collection. A wrapper built in code,
        /// or read from XML that has no QuestionStatisticUse children, therefore still works with
        /// Count and Add. Assigning null through the setter just brings that lazy creation back on
        /// the next read.
        /// </summary>
        [XmlIgnoreAttribute()]
        public QuestionStatisticUseCollection QuestionStatisticUseCollection
        {
            set
            {
                this.__QuestionStatisticUseCollection = value;
            }
            get
            {
                if (__QuestionStatisticUseCollection == null)
                {
                    __QuestionStatisticUseCollection = new QuestionStatisticUseCollection();
                }
                return __QuestionStatisticUseCollection;
            }
        }
    }

    /// <summary>
    /// One entry of the question statistics list, with the id written as an attribute and the name
    /// written as a child element.
    /// </summary>
    [Serializable()]
    [XmlType(TypeName = "QuestionStatisticUse", Namespace = "http://www.torrira.com/ReportRequest.xsd")]
    public class QuestionStatisticUse
    {
        /// <summary>
        /// An int field always holds a value, so on its own it could not say whether the id
        /// attribute should be written or was present.
        /// </summary>
        [XmlAttribute(AttributeName = "id", DataType = "int")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public int __id;
        /// <summary>
        /// XmlSerializer treats a bool member named after another member plus Specified as that
        /// member's presence flag. It writes __id only while this flag is true, and it sets the
        /// flag when it reads an id attribute.
        /// </summary>
        [XmlIgnoreAttribute()]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool __idSpecified;
        [XmlElement(ElementName = "name", Namespace = "http://www.torrira.com/ReportRequest.xsd", Form = System.Xml.Schema.XmlSchemaForm.Qualified, IsNullable = false, DataType = "string")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public string __name;
        /// <summary>
        /// Assigning the property is the only code path here that raises the flag. Setting id to 0
        /// writes id="0", while never assigning it leaves the default 0 with the flag false, so the
        /// attribute is left out. Code that assigns __id directly must also set the flag.
        /// </summary>
        [XmlIgnoreAttribute()]
        public int id
        {
            set
            {
                this.__id = value;
                this.__idSpecified = true;
            }
            get
            {
                return __id;
            }
        }
        /// <summary>
        /// Strings need no flag: with IsNullable false on the element, a null name is simply left
        /// out, and an empty string is written as an empty element.
        /// </summary>
        [XmlIgnoreAttribute()]
        public string name
        {
            set
            {
                this.__name = value;
            }
            get
            {
                return __name;
            }
        }
    }
    /// <summary>
    /// Same wrapper pattern as questionStatisticsUse, applied to CustomStatistic items that are
    /// written as repeated CustomStatistic elements.
    /// </summary>
    [Serializable()]
    [XmlType(TypeName = "customStatistics", Namespace = "http://www.torrira.com/ReportRequest.xsd")]
    public class customStatistics
    {
        [XmlElement(ElementName = "CustomStatistic", Namespace = "http://www.torrira.com/ReportRequest.xsd", Form = System.Xml.Schema.XmlSchemaForm.Qualified, IsNullable = false, Type = typeof(CustomStatistic))]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public CustomStatisticCollection __CustomStatisticCollection;
        [DispId(-4)]
        public System.Collections.IEnumerator GetEnumerator()
        {
            return CustomStatisticCollection.GetEnumerator();
        }

        public CustomStatistic Add(CustomStatistic obj)
        {
            return CustomStatisticCollection.Add(obj);
        }

        [XmlIgnore()]
        public CustomStatistic this[int index]
        {
            get
            {
                return CustomStatisticCollection[index];
            }
        }

        [XmlIgnore()]
        public int Count
        {
            get
            {
                return CustomStatisticCollection.Count;
            }
        }

        public void Clear()
        {
            CustomStatisticCollection.Clear();
        }

        /// <summary>
        /// Looks the item up by index and then removes it by value, returning the removed item.
        /// </summary>
        public CustomStatistic Remove(int index)
        {
            CustomStatistic elem = CustomStatisticCollection[index];
            CustomStatisticCollection.Remove(elem);
            return elem;
        }

        public void Remove(object obj)
        {
            ((System.Collections.ArrayList)this.CustomStatisticCollection).Remove(obj);
        }
        [XmlIgnoreAttribute()]
        public CustomStatisticCollection CustomStatisticCollection
        {
            set
            {
                this.__CustomStatisticCollection = value;
            }
            get
            {
                if (__CustomStatisticCollection == null)
                {
                    __CustomStatisticCollection = new CustomStatisticCollection();
                }
                return __CustomStatisticCollection;
            }
        }
    }

    /// <summary>
    /// Describes one custom statistic built from a numerator group and a denominator group. All of
    /// its members are child elements in the schema namespace, and the three value-type members use
    /// presence flags.
    /// </summary>
    [Serializable()]
    [XmlType(TypeName = "CustomStatistic", Namespace = "http://www.torrira.com/ReportRequest.xsd")]
    public class CustomStatistic
    {
        [XmlElement(ElementName = "name", Namespace = "http://www.torrira.com/ReportRequest.xsd", Form = System.Xml.Schema.XmlSchemaForm.Qualified, IsNullable = false, DataType = "string")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public string __name;
        /// <summary>
        /// The numerator and denominator fields share the ObjectGroup type but use different
        /// element names, so the serializer tells them apart by element name alone.
        /// </summary>
        [XmlElement(ElementName = "numerator", Namespace = "http://www.torrira.com/ReportRequest.xsd", Form = System.Xml.Schema.XmlSchemaForm.Qualified, IsNullable = false, Type = typeof(ObjectGroup))]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public ObjectGroup __numerator;
        [XmlElement(ElementName = "denominator", Namespace = "http://www.torrira.com/ReportRequest.xsd", Form = System.Xml.Schema.XmlSchemaForm.Qualified, IsNullable = false, Type = typeof(ObjectGroup))]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public ObjectGroup __denominator;
        [XmlElement(ElementName = "displayPercentage", Namespace = "http://www.torrira.com/ReportRequest.xsd", Form = System.Xml.Schema.XmlSchemaForm.Qualified, IsNullable = false, DataType = "boolean")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool __displayPercentage;
        [XmlIgnoreAttribute()]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool __displayPercentageSpecified;
        [XmlElement(ElementName = "operation", Namespace = "http://www.torrira.com/ReportRequest.xsd", Form = System.Xml.Schema.XmlSchemaForm.Qualified, IsNullable = false, DataType = "string")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public string __operation;
        [XmlElement(ElementName = "option", Namespace = "http://www.torrira.com/ReportRequest.xsd", Form = System.Xml.Schema.XmlSchemaForm.Qualified, IsNullable = false, DataType = "string")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public string __option;
        /// <summary>
        /// Unlike QuestionStatisticUse and ObjectType, which put id in an attribute, this type
        /// writes id as a child element, so the two formats cannot be swapped.
        /// </summary>
        [XmlElement(ElementName = "id", Namespace = "http://www.torrira.com/ReportRequest.xsd", Form = System.Xml.Schema.XmlSchemaForm.Qualified, IsNullable = false, DataType = "int")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public int __id;
        [XmlIgnoreAttribute()]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool __idSpecified;
        [XmlElement(ElementName = "numberDecimal", Namespace = "http://www.torrira.com/ReportRequest.xsd", Form = System.Xml.Schema.XmlSchemaForm.Qualified, IsNullable = false, DataType = "int")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public int __numberDecimal;
        [XmlIgnoreAttribute()]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool __numberDecimalSpecified;
        [XmlElement(ElementName = "numeratorStatus", Namespace = "http://www.torrira.com/ReportRequest.xsd", Form = System.Xml.Schema.XmlSchemaForm.Qualified, IsNullable = false, DataType = "string")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public string __numeratorStatus;
        [XmlElement(ElementName = "denominatorStatus", Namespace = "http://www.torrira.com/ReportRequest.xsd", Form = System.Xml.Schema.XmlSchemaForm.Qualified, IsNullable = false, DataType = "string")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public string __denominatorStatus;
        [XmlIgnoreAttribute()]
        public string name
        {
            set
            {
                this.__name = value;
            }
            get
            {
                return __name;
            }
        }
        /// <summary>
        /// Reading numerator creates an empty ObjectGroup when none is set. Even a read-only check
        /// on a new CustomStatistic therefore makes the field non-null, and the serializer then
        /// writes an empty numerator element. Check the raw field when absence matters.
        /// </summary>
        [XmlIgnoreAttribute()]
        public ObjectGroup numerator
        {
            set
            {
                this.__numerator = value;
            }
            get
            {
                if (__numerator == null)
                {
                    __numerator = new ObjectGroup();
                }
                return __numerator;
            }
        }
        /// <summary>
        /// Same lazy creation as numerator, with the same side effect: reading this property is
        /// enough to make an empty denominator element appear in the output.
        /// </summary>
        [XmlIgnoreAttribute()]
        public ObjectGroup denominator
        {
            set
            {
                this.__denominator = value;
            }
            get
            {
                if (__denominator == null)
                {
                    __denominator = new ObjectGroup();
                }
                return __denominator;
            }
        }
        /// <summary>
        /// The setter raises the flag even when it is given false. Assigning false writes
        /// displayPercentage as false, while leaving it unassigned omits the element. Both read
        /// back as false through this getter, so only the flag shows the difference.
        /// </summary>
        [XmlIgnoreAttribute()]
        public bool displayPercentage
        {
            set
            {
                this.__displayPercentage = value;
                this.__displayPercentageSpecified = true;
            }
            get
            {
                return __displayPercentage;
            }
        }
        [XmlIgnoreAttribute()]
        public string operation
        {
            set
            {
                this.__operation = value;
            }
            get
            {
                return __operation;
            }
        }
        [XmlIgnoreAttribute()]
        public string option
        {
            set
            {
                this.__option = value;
            }
            get
            {
                return __option;
            }
        }
        [XmlIgnoreAttribute()]
        public int id
        {
            set
            {
                this.__id = value;
                this.__idSpecified = true;
            }
            get
            {
                return __id;
            }
        }
        /// <summary>
        /// Works like displayPercentage. For example, assigning 0 stores 0, sets the flag and
        /// writes numberDecimal as 0, while an untouched instance also reports 0 but writes no
        /// numberDecimal element.
        /// </summary>
        [XmlIgnoreAttribute()]
        public int numberDecimal
        {
            set
            {
                this.__numberDecimal = value;
                this.__numberDecimalSpecified = true;
            }
            get
            {
                return __numberDecimal;
            }
        }
        [XmlIgnoreAttribute()]
        public string numeratorStatus
        {
            set
            {
                this.__numeratorStatus = value;
            }
            get
            {
                return __numeratorStatus;
            }
        }
        [XmlIgnoreAttribute()]
        public string denominatorStatus
        {
            set
            {
                this.__denominatorStatus = value;
            }
            get
            {
                return __denominatorStatus;
            }
        }
    }


    /// <summary>
    /// Wrapper for ObjectGroup items. Its items are written as elements named Group, not
    /// ObjectGroup, so the element name and the class name differ here, unlike in the other
    /// wrappers.
    /// </summary>
    [Serializable()]
    [XmlType(TypeName = "ReportGroups", Namespace = "http://www.torrira.com/ReportRequest.xsd")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class ReportGroups
    {
        [XmlElement(ElementName = "Group", Namespace = "http://www.torrira.com/ReportRequest.xsd", Form = System.Xml.Schema.XmlSchemaForm.Qualified, IsNullable = false, Type = typeof(ObjectGroup))]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public ObjectGroupCollection __GroupCollection;
        [DispId(-4)]
        public System.Collections.IEnumerator GetEnumerator()
        {
            return GroupCollection.GetEnumerator();
        }

        public ObjectGroup Add(ObjectGroup obj)
        {
            return GroupCollection.Add(obj);
        }

        [XmlIgnore()]
        public ObjectGroup this[int index]
        {
            get
            {
                return GroupCollection[index];
            }
        }

        [XmlIgnore()]
        public int Count
        {
            get
            {
                return GroupCollection.Count;
            }
        }

        public void Clear()
        {
            GroupCollection.Clear();
        }

        /// <summary>
        /// Reads the group at the index, removes it by value through the collection and returns it.
        /// </summary>
        public ObjectGroup Remove(int index)
        {
            ObjectGroup elem = GroupCollection[index];
            GroupCollection.Remove(elem);
            return elem;
        }

        /// <summary>
        /// The cast to ArrayList requires the run-time ObjectGroupCollection to be an ArrayList.
        /// </summary>
        public void Remove(object obj)
        {
            ((System.Collections.ArrayList)this.GroupCollection).Remove(obj);
        }
        [XmlIgnoreAttribute()]
        public ObjectGroupCollection GroupCollection
        {
            set
            {
                this.__GroupCollection = value;
            }
            get
            {
                if (__GroupCollection == null)
                {
                    __GroupCollection = new ObjectGroupCollection();
                }
                return __GroupCollection;
            }
        }
    }
    /// <summary>
    /// value, text and valid are written as attributes of the ReportObject element, and ObjectType
    /// is written as its only child element.
    /// </summary>
    [Serializable()]
    [XmlType(TypeName = "ReportObject", Namespace = "http://www.torrira.com/ReportRequest.xsd")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class ReportObject
    {
        [XmlAttribute(AttributeName = "value", DataType = "string")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public string __value;
        [XmlAttribute(AttributeName = "text", DataType = "string")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public string __text;
        /// <summary>
        /// valid is a bool attribute and uses the same Specified mechanism: a valid attribute is
        /// written only after the property has been assigned, or when one was present in the XML
        /// that was read.
        /// </summary>
        [XmlAttribute(AttributeName = "valid", DataType = "boolean")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool __valid;
        [XmlIgnoreAttribute()]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool __validSpecified;
        [XmlElement(ElementName = "ObjectType", Namespace = "http://www.torrira.com/ReportRequest.xsd", Form = System.Xml.Schema.XmlSchemaForm.Qualified, IsNullable = false, Type = typeof(ObjectType))]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public ObjectType __ObjectType;
        [XmlIgnoreAttribute()]
        public string value
        {
            set
            {
                this.__value = value;
            }
            get
            {
                return __value;
            }
        }
        [XmlIgnoreAttribute()]
        public string text
        {
            set
            {
                this.__text = value;
            }
            get
            {
                return __text;
            }
        }
        [XmlIgnoreAttribute()]
        public bool valid
        {
            set
            {
                this.__valid = value;
                this.__validSpecified = true;
            }
            get
            {
                return __valid;
            }
        }
        /// <summary>
        /// The lazy getter means that reading ObjectType on a new ReportObject adds an ObjectType
        /// child element to the output, even though nothing was set on it.
        /// </summary>
        [XmlIgnoreAttribute()]
        public ObjectType ObjectType
        {
            set
            {
                this.__ObjectType = value;
            }
            get
            {
                if (__ObjectType == null)
                {
                    __ObjectType = new ObjectType();
                }
                return __ObjectType;
            }
        }
    }

    /// <summary>
    /// Identifies the kind of a ReportObject through an id attribute and a name attribute. The id
    /// is written only when it has been assigned, and the name only when it is not null.
    /// </summary>
    [Serializable()]
    [XmlType(TypeName = "ObjectType", Namespace = "http://www.torrira.com/ReportRequest.xsd")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class ObjectType
    {
        [XmlAttribute(AttributeName = "id", DataType = "int")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public int __id;
        [XmlIgnoreAttribute()]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool __idSpecified;
        [XmlAttribute(AttributeName = "name", DataType = "string")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public string __name;
        [XmlIgnoreAttribute()]
        public int id
        {
            set
            {
                this.__id = value;
                this.__idSpecified = true;
            }
            get
            {
                return __id;
            }
        }
        [XmlIgnoreAttribute()]
        public string name
        {
            set
            {
                this.__name = value;
            }
            get
            {
                return __name;
            }
        }
    }
    /// <summary>
    /// Wrapper that holds ReportObject items and writes them as repeated ReportObject elements
    /// under this type's element.
    /// </summary>
    [Serializable()]
    [XmlType(TypeName = "ReportObjects", Namespace = "http://www.torrira.com/ReportRequest.xsd")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class ReportObjects
    {
        [XmlElement(ElementName = "ReportObject", Namespace = "http://www.torrira.com/ReportRequest.xsd", Form = System.Xml.Schema.XmlSchemaForm.Qualified, IsNullable = false, Type = typeof(ReportObject))]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public ReportObjectCollection __ReportObjectCollection;
        [DispId(-4)]
        public System.Collections.IEnumerator GetEnumerator()
        {
            return ReportObjectCollection.GetEnumerator();
        }

        public ReportObject Add(ReportObject obj)
        {
            return ReportObjectCollection.Add(obj);
        }

        [XmlIgnore()]
        public ReportObject this[int index]
        {
            get
            {
                return ReportObjectCollection[index];
            }
        }

        [XmlIgnore()]
        public int Count
        {
            get
            {
                return ReportObjectCollection.Count;
            }
        }

        public void Clear()
        {
            ReportObjectCollection.Clear();
        }

        /// <summary>
        /// Reads the item at the index, then removes it by value and returns it.
        /// </summary>
        public ReportObject Remove(int index)
        {
            ReportObject elem = ReportObjectCollection[index];
            ReportObjectCollection.Remove(elem);
            return elem;
        }

        public void Remove(object obj)
        {
            ((System.Collections.ArrayList)this.ReportObjectCollection).Remove(obj);
        }
        /// <summary>
        /// Lazy creation makes an empty wrapper safe to enumerate or count without first assigning
        /// a collection.
        /// </summary>
        [XmlIgnoreAttribute()]
        public ReportObjectCollection ReportObjectCollection
        {
            set
            {
                this.__ReportObjectCollection = value;
            }
            get
            {
                if (__ReportObjectCollection == null)
                {
                    __ReportObjectCollection = new ReportObjectCollection();
                }
                return __ReportObjectCollection;
            }
        }
    }
    /// <summary>
    /// Root type of the document. XmlRoot fixes the top-level element name and namespace, so
    /// XmlSerializer built for this type reads and writes a ReportRequest element holding a single
    /// Report child.
    /// </summary>
    [Serializable()]
    [XmlRoot(ElementName = "ReportRequest", Namespace = "http://www.torrira.com/ReportRequest.xsd", IsNullable = false)]
    public class ReportRequest
    {
        [XmlElement(ElementName = "Report", Namespace = "http://www.torrira.com/ReportRequest.xsd", Form = System.Xml.Schema.XmlSchemaForm.Qualified, IsNullable = false, Type = typeof(Report))]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public Report __Report;
        [XmlIgnoreAttribute()]
        public Report Report
        {
            set
            {
                this.__Report = value;
            }
            // Returns a new empty Report when none was read or set. Callers can fill it in place,
            // but serializing then always writes a Report element, even if the request was left
            // empty.
            get
            {
                if (__Report == null)
                {
                    __Report = new Report();
                }
                return __Report;
            }
        }
    }
}
