/*
 * XmlSerializer mappings for parts of a report request. RowTypes keeps repeated ObjectType
 * elements in a collection it creates on first use, and the three filter classes carry their
 * bounds or expression as plain string attributes. Values are neither parsed nor validated here,
 * and null strings are simply left out of the written XML.
 */
namespace Torrira.Reporting.ReportRequest.xml {
    
    
    /// <summary>
    /// Every list member goes through the ObjectTypeCollection property, which creates the
    /// collection when the field is null, so none of them meets a null field.
    /// </summary>
    [System.Xml.Serialization.XmlType(TypeName="RowTypes", Namespace="http://www.torrira.com/ReportRequest.xsd")]
    [System.Serializable()]
    public class RowTypes {
        
        /// <summary>
        /// Each ObjectType item is written as its own ObjectType element directly inside RowTypes,
        /// with no extra wrapper.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.Xml.Serialization.XmlElementAttribute(ElementName="ObjectType", Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.torrira.com/ReportRequest.xsd", Type=typeof(ObjectType), IsNullable=false)]
        public ObjectTypeCollection __ObjectTypeCollection;
        
        /// <summary>
        /// DispId(-4) is the COM enumerator id; in C#, this public method also lets foreach walk
        /// the items as object.
        /// </summary>
        [System.Runtime.InteropServices.DispId(-4)]
        public System.Collections.IEnumerator GetEnumerator() {
            return ObjectTypeCollection.GetEnumerator();
        }
        
        public ObjectType Add(ObjectType obj) {
            return ObjectTypeCollection.Add(obj);
        }
        
        /// <summary>
        /// Read-only; to replace an item, use the ObjectTypeCollection property directly.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public ObjectType this[int index]
        {
            get
            {
                return ObjectTypeCollection[index];
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public int Count {
            get {
                return ObjectTypeCollection.Count;
            }
        }
        
        public void Clear() {
            ObjectTypeCollection.Clear();
        }
        
        /// <summary>
        /// Reads the item at index, then asks the collection to remove that object, returning it to
        /// the caller.
        /// </summary>
        public ObjectType Remove(int index) {
            ObjectType obj = ObjectTypeCollection[index];
            ObjectTypeCollection.Remove(obj);
            return obj;
        }
        
        public void Remove(object obj) {
            ObjectTypeCollection.Remove(obj);
        }
        
        /// <summary>
        /// Setting null is allowed; the next read creates a new empty collection.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public ObjectTypeCollection ObjectTypeCollection
        {
            get
            {
                if ((__ObjectTypeCollection == null))
                {
                    __ObjectTypeCollection = new ObjectTypeCollection();
                }
                return __ObjectTypeCollection;
            }
            set
            {
                __ObjectTypeCollection = value;
            }
        }
    }

    /// <summary>
    /// Dates are kept as text: whatever the caller supplies is written unchanged as startDate and
    /// endDate, and is returned unchanged on read.
    /// </summary>
    [System.Xml.Serialization.XmlType(TypeName="DateFilter", Namespace="http://www.torrira.com/ReportRequest.xsd")]
    [System.Serializable()]
    public class DateFilter {
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="string", AttributeName="startDate")]
        public string __startDate;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="string", AttributeName="endDate")]
        public string __endDate;
        
        /// <summary>
        /// A free-text option string; a null value leaves the attribute out.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="string", AttributeName="filterOption")]
        public string __filterOption;
        
        [System.Xml.Serialization.XmlIgnore()]
        public string startDate
        {
            get
            {
                return this.__startDate;
            }
            set
            {
                this.__startDate = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public string endDate
        {
            get
            {
                return this.__endDate;
            }
            set
            {
                this.__endDate = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public string filterOption
        {
            get
            {
                return this.__filterOption;
            }
            set
            {
                this.__filterOption = value;
            }
        }
    }

    /// <summary>
    /// Times are stored as strings, so their format is whatever the caller supplies.
    /// </summary>
    [System.Xml.Serialization.XmlType(TypeName="TimeFilter", Namespace="http://www.torrira.com/ReportRequest.xsd")]
    [System.Serializable()]
    public class TimeFilter {
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="string", AttributeName="startTime")]
        public string __startTime;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="string", AttributeName="endTime")]
        public string __endTime;
        
        [System.Xml.Serialization.XmlIgnore()]
        public string startTime
        {
            get
            {
                return this.__startTime;
            }
            set
            {
                this.__startTime = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public string endTime
        {
            get
            {
                return this.__endTime;
            }
            set
            {
                this.__endTime = value;
            }
        }
    }

    /// <summary>
    /// Holds the filter expression as text in an equation attribute; this class only stores it and
    /// does not evaluate it.
    /// </summary>
    [System.Xml.Serialization.XmlType(TypeName="VariableFilter", Namespace="http://www.torrira.com/ReportRequest.xsd")]
    [System.Serializable()]
    public class VariableFilter {
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="string", AttributeName="equation")]
        public string __equation;
        
        [System.Xml.Serialization.XmlIgnore()]
        public string equation
        {
            get
            {
                return this.__equation;
            }
            set
            {
                this.__equation = value;
            }
        }
    }
}
