/*
 * Serialization model for a result-code filter: an includeAll attribute plus a list of ResultCode
 * entries, each carrying a code string. includeAll follows the Specified convention, so it appears
 * in the XML only after its setter has run or the attribute was read. The list is created lazily,
 * so the add, index, count, remove and enumeration members never see a null list. The filter only
 * holds data; nothing here applies it.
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
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="ResultCodeFilter", Namespace="http://www.torrira.com/ReportRequest.xsd")]
    public class ResultCodeFilter {
        
        /// <summary>
        /// includeAll = false set through the property writes includeAll="false"; a new filter
        /// writes no includeAll attribute.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="includeAll", DataType="boolean")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __includeAll;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __includeAllSpecified;
        
        /// <summary>
        /// Each ResultCode is written as a ResultCode sibling directly under ResultCodeFilter, in
        /// list order.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ResultCode", typeof(ResultCode), Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.torrira.com/ReportRequest.xsd", IsNullable=false)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ResultCodeCollection __ResultCodeCollection;
        
        [System.Runtime.InteropServices.DispIdAttribute(-4)]
        public System.Collections.IEnumerator GetEnumerator()
        {
            return this.ResultCodeCollection.GetEnumerator();
        }
        
        public ResultCode Add(ResultCode obj)
        {
            return(this.ResultCodeCollection.Add(obj));
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ResultCode this[int index]
        {
            get
            {
                return (ResultCode)this.ResultCodeCollection[index];
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int Count
        {
            get
            {
                return (int)this.ResultCodeCollection.Count;
            }
        }
        
        public void Clear()
        {
            this.ResultCodeCollection.Clear();
        }
        
        /// <summary>
        /// Fetches the item at index, removes that object and returns it to the caller. A failed
        /// lookup leaves the list unchanged.
        /// </summary>
        public ResultCode Remove(int index)
        {
            ResultCode obj = this.ResultCodeCollection[index];
            this.ResultCodeCollection.Remove(obj);
            return(obj);
        }
        
        public void Remove(object obj)
        {
            ((ArrayList)(this.ResultCodeCollection)).Remove(obj);
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool includeAll
        {
            get
            {
                return this.__includeAll;
            }
            set
            {
                this.__includeAll = value;
                this.__includeAllSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ResultCodeCollection ResultCodeCollection
        {
            // Every list member reads through here, so a new filter reports Count 0 and writes no
            // ResultCode elements.
            get
            {
                if((this.__ResultCodeCollection == null))
                {
                    this.__ResultCodeCollection = new ResultCodeCollection();
                }
                return this.__ResultCodeCollection;
            }
            set
            {
                this.__ResultCodeCollection = value;
            }
        }
    }
    
    /// <summary>
    /// A single code entry; a null code leaves the code attribute out.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="ResultCode", Namespace="http://www.torrira.com/ReportRequest.xsd")]
    public class ResultCode {
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="code", DataType="string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __code;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string code
        {
            get
            {
                return this.__code;
            }
            set
            {
                this.__code = value;
            }
        }
    }
}
