/*
 * Serialization model for the cross-table section of a report request. XmlSerializer reads and
 * writes the double-underscore public fields, while calling code uses the same-named properties
 * without the prefix. Value-type attributes follow the XmlSerializer "Specified" convention: a
 * property setter stores the value and also raises the paired flag, and only flagged attributes
 * are written. Child objects and lists are created the first time their property is read, so
 * reading a property is enough to make an empty element appear in the output. TableBanners wraps
 * its list with add, index, count, remove and enumeration members, and all of them go through the
 * lazily created TableBannerCollection.
 */
namespace Torrira.Reporting.GenericReportRequest.xml
{
    using System;
    using System.ComponentModel;
    using System.Xml.Serialization;
    using System.Collections;
    using System.Xml.Schema;
    using System.Runtime.InteropServices;

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="CrossTable", Namespace="http://www.torrira.com/ReportRequest.xsd")]
    public class CrossTable {
        
        /// <summary>
        /// This is written as usePageBreakdown only while the matching Specified flag is true.
        /// Assigning this field directly leaves the flag unchanged.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="usePageBreakdown", DataType="boolean")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __usePageBreakdown;
        
        /// <summary>
        /// XmlSerializer pairs this flag with __usePageBreakdown by name. When the flag is false,
        /// the attribute is left out on write. On read, the flag is set when the attribute is
        /// present, so a missing attribute reads back as false with the flag also false.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __usePageBreakdownSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="useTendency", DataType="boolean")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __useTendency;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __useTendencySpecified;

        /// <summary>
        /// Strings have no Specified flag; a null value is simply not written.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="breakdownVariable", DataType="string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __breakdownVariable;
        
        /// <summary>
        /// Until the flag below is raised, this holds the enum's zero value and is not written.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="dataCalculationBase")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public dataCalculationOption __dataCalculationBase;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __dataCalculationBaseSpecified;
        
        /// <summary>
        /// Because XmlElement sits on a list field, each item is written as its own TableRow
        /// sibling directly under CrossTable, with no wrapping element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("TableRow", typeof(TableRow), Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.torrira.com/ReportRequest.xsd", IsNullable=false)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public TableRowCollection __TableRowCollection;
        
        [System.Xml.Serialization.XmlElementAttribute("Tendency", typeof(Tendency), Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.torrira.com/ReportRequest.xsd", IsNullable=false)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Tendency __Tendency;
        
        [System.Xml.Serialization.XmlElementAttribute("TableBanners", typeof(TableBanners), Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.torrira.com/ReportRequest.xsd", IsNullable=false)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public TableBanners __TableBanners;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool usePageBreakdown
        {
            get
            {
                return this.__usePageBreakdown;
            }
            // Setting false still raises the flag, so usePageBreakdown = false produces
            // usePageBreakdown="false" instead of dropping the attribute.
            set
            {
                this.__usePageBreakdown = value;
                this.__usePageBreakdownSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool useTendency
        {
            get
            {
                return this.__useTendency;
            }
            set
            {
                this.__useTendency = value;
                this.__useTendencySpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string breakdownVariable
        {
            get
            {
                return this.__breakdownVariable;
            }
            set
            {
                this.__breakdownVariable = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public dataCalculationOption dataCalculationBase
        {
            get
            {
                return this.__dataCalculationBase;
            }
            set
            {
                this.__dataCalculationBase = value;
                this.__dataCalculationBaseSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public TableRowCollection TableRowCollection
        {
            // Reading this on a CrossTable that never had rows creates an empty list; an empty
            // list writes no TableRow elements.
            get
            {
                if((this.__TableRowCollection == null))
                {
                    this.__TableRowCollection = new TableRowCollection();
                }
                return this.__TableRowCollection;
            }
            set
            {
                this.__TableRowCollection = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public Tendency Tendency
        {
            // The getter creates a Tendency when none exists, and any non-null field is
            // serialized. So just reading this property adds an empty Tendency element to the
            // output; assign null through the setter to drop it again.
            get
            {
                if((this.__Tendency == null))
                {
                    this.__Tendency = new Tendency();
                }
                return this.__Tendency;
            }
            set
            {
                this.__Tendency = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public TableBanners TableBanners
        {
            // TableBanners behaves the same way: a read forces an empty TableBanners element into
            // the XML.
            get
            {
                if((this.__TableBanners == null))
                {
                    this.__TableBanners = new TableBanners();
                }
                return this.__TableBanners;
            }
            set
            {
                this.__TableBanners = value;
            }
        }
    }
    
    /// <summary>
    /// One row entry of the cross table, with a name and a valid flag, both written as attributes.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="TableRow", Namespace="http://www.torrira.com/ReportRequest.xsd")]
    public class TableRow {
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="name", DataType="string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __name;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="valid", DataType="boolean")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __valid;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __validSpecified;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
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
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool valid
        {
            get
            {
                return this.__valid;
            }
            // Setting valid makes the attribute appear even for false. A row whose valid was never
            // set writes no valid attribute.
            set
            {
                this.__valid = value;
                this.__validSpecified = true;
            }
        }
    }
    
    /// <summary>
    /// Trend settings held by CrossTable: an integer duration plus a tendencyUnit, each written
    /// only after its setter has run or the attribute was read.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Tendency", Namespace="http://www.torrira.com/ReportRequest.xsd")]
    public class Tendency {
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="duration", DataType="int")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int __duration;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __durationSpecified;

        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="unit")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public tendencyUnit __unit;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __unitSpecified;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int duration
        {
            get
            {
                return this.__duration;
            }
            // duration = 0 still writes duration="0", because the flag is raised whatever the
            // value; no range check is made here.
            set
            {
                this.__duration = value;
                this.__durationSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public tendencyUnit unit
        {
            get
            {
                return this.__unit;
            }
            set
            {
                this.__unit = value;
                this.__unitSpecified = true;
            }
        }
    }
    
    /// <summary>
    /// List wrapper written as a TableBanners element that contains the banner items.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="TableBanners", Namespace="http://www.torrira.com/ReportRequest.xsd")]
    public class TableBanners {

        /// <summary>
        /// The element name and the item type differ here: each ObjectGroup in this list is written
        /// and read as a TableBanner element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("TableBanner", typeof(ObjectGroup), Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.torrira.com/ReportRequest.xsd", IsNullable=false)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ObjectGroupCollection __TableBannerCollection;
        
        /// <summary>
        /// DispId -4 is the COM new-enum identifier, so COM clients can enumerate banners with it.
        /// In C#, the public GetEnumerator also lets foreach run over the wrapper directly.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(-4)]
        public System.Collections.IEnumerator GetEnumerator()
        {
            return this.TableBannerCollection.GetEnumerator();
        }
        
        /// <summary>
        /// Hands back whatever the collection's Add returns for the added banner.
        /// </summary>
        public ObjectGroup Add(ObjectGroup obj)
        {
            return(this.TableBannerCollection.Add(obj));
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ObjectGroup this[int index]
        {
            get
            {
                return (ObjectGroup)this.TableBannerCollection[index];
            }
        }
        
        /// <summary>
        /// Reports the size of the lazily created list, so a new wrapper returns 0 instead of
        /// failing.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int Count
        {
            get
            {
                return (int)this.TableBannerCollection.Count;
            }
        }
        
        public void Clear()
        {
            this.TableBannerCollection.Clear();
        }
        
        /// <summary>
        /// The item is looked up first and then removed by reference to that object, not by
        /// position. If the lookup throws, nothing has been removed.
        /// </summary>
        public ObjectGroup Remove(int index)
        {
            ObjectGroup obj = this.TableBannerCollection[index];
            this.TableBannerCollection.Remove(obj);
            return(obj);
        }
        
        /// <summary>
        /// Removes through the list viewed as an ArrayList, so the argument may be any object, not
        /// only an ObjectGroup.
        /// </summary>
        public void Remove(object obj)
        {
            ((ArrayList)(this.TableBannerCollection)).Remove(obj);
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ObjectGroupCollection TableBannerCollection
        {
            // Every wrapper member reads through this getter, so the list exists before the first
            // Add, Count, indexer call or enumeration.
            get
            {
                if((this.__TableBannerCollection == null))
                {
                    this.__TableBannerCollection = new ObjectGroupCollection();
                }
                return this.__TableBannerCollection;
            }
            set
            {
                this.__TableBannerCollection = value;
            }
        }
    }
}
