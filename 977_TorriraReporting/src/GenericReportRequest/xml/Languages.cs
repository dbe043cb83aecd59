/*
 * Wraps the list of Language entries inside a Languages element. The list lives in
 * __LanguageCollection, which is written as repeated Language children with no extra wrapper.
 * Every member goes through the LanguageCollection property, which creates the list on first use,
 * so none of them meets a null list.
 */
namespace Torrira.Reporting.GenericReportRequest.xml {
    using System.Xml.Serialization;
    using System.Collections;

    #pragma warning disable 1591

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Languages", Namespace="http://www.torrira.com/ReportRequest.xsd")]
    public class Languages {
        
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(Language), ElementName="Language", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.torrira.com/ReportRequest.xsd")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public LanguageCollection __LanguageCollection;
        
        /// <summary>
        /// DispId -4 marks this as the COM enumerator, and the public GetEnumerator also lets
        /// foreach walk the wrapper.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(-4)]
        public System.Collections.IEnumerator GetEnumerator() {
            return this.LanguageCollection.GetEnumerator();
        }
        
        public Language Add(Language obj) {
            return this.LanguageCollection.Add(obj);
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public Language this[int index] {
            get {
                return this.LanguageCollection[index];
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public int Count {
            get {
                return this.LanguageCollection.Count;
            }
        }
        
        public void Clear() {
            this.LanguageCollection.Clear();
        }
        
        /// <summary>
        /// The item is looked up by index before the list changes, then removed by value and
        /// returned.
        /// </summary>
        public Language Remove(int index) {
            Language result = this.LanguageCollection[index];
            this.LanguageCollection.Remove(result);
            return result;
        }
        
        /// <summary>
        /// The cast needs LanguageCollection to be an ArrayList; ArrayList.Remove drops the first
        /// equal element and does nothing when none matches.
        /// </summary>
        public void Remove(object obj) {
            ((ArrayList)(this.LanguageCollection)).Remove(obj);
        }

        [System.Xml.Serialization.XmlIgnore()]
        public LanguageCollection LanguageCollection {
            get {
                if ((this.__LanguageCollection == null)) {
                    this.__LanguageCollection = new LanguageCollection();
                }
                return this.__LanguageCollection;
            }
            set {
                this.__LanguageCollection = value;
            }
        }
    }
}
