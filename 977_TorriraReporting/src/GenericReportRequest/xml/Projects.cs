/*
 * Wraps the Project entries of a report inside a Projects element, writing __ProjectCollection as
 * repeated Project children. Every member goes through the ProjectCollection property, which
 * builds an empty list when the field is null. Because of that, Count, Clear and enumeration also
 * work on a wrapper that was never filled or was read from an empty Projects element.
 */
namespace Torrira.Reporting.GenericReportRequest.xml {
    using System.Xml.Serialization;
    using System.Collections;

    #pragma warning disable 1591

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Projects", Namespace="http://www.torrira.com/ReportRequest.xsd")]
    public class Projects {
        
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(Project), ElementName="Project", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.torrira.com/ReportRequest.xsd")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ProjectCollection __ProjectCollection;
        
        /// <summary>
        /// DispId -4 is the COM enumeration id; the public method also makes the wrapper usable in
        /// foreach.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(-4)]
        public System.Collections.IEnumerator GetEnumerator() {
            return this.ProjectCollection.GetEnumerator();
        }
        
        public Project Add(Project obj) {
            return this.ProjectCollection.Add(obj);
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public Project this[int index] {
            get {
                return this.ProjectCollection[index];
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public int Count {
            get {
                return this.ProjectCollection.Count;
            }
        }
        
        public void Clear() {
            this.ProjectCollection.Clear();
        }
        
        /// <summary>
        /// Returns the removed Project so the caller can keep it; the lookup by index happens
        /// before the removal by value.
        /// </summary>
        public Project Remove(int index) {
            Project result = this.ProjectCollection[index];
            this.ProjectCollection.Remove(result);
            return result;
        }
        
        /// <summary>
        /// Relies on ProjectCollection being an ArrayList for the cast.
        /// </summary>
        public void Remove(object obj) {
            ((ArrayList)(this.ProjectCollection)).Remove(obj);
        }

        [System.Xml.Serialization.XmlIgnore()]
        public ProjectCollection ProjectCollection {
            get {
                if ((this.__ProjectCollection == null)) {
                    this.__ProjectCollection = new ProjectCollection();
                }
                return this.__ProjectCollection;
            }
            set {
                this.__ProjectCollection = value;
            }
        }
    }
}
