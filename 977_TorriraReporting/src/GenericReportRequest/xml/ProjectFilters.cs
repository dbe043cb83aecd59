/*
 * Wraps the list of ProjectFilter entries inside a ProjectFilters element.
 * __ProjectFilterCollection is written as repeated ProjectFilter children with no extra wrapper.
 * Each member reaches it through the ProjectFilterCollection property, which creates an empty list
 * on first use, so a new wrapper reports Count 0 instead of failing.
 */
namespace Torrira.Reporting.GenericReportRequest.xml {
    using System.Xml.Serialization;
    using System.Collections;

    #pragma warning disable 1591

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="ProjectFilters", Namespace="http://www.torrira.com/ReportRequest.xsd")]
    public class ProjectFilters {
        
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(ProjectFilter), ElementName="ProjectFilter", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.torrira.com/ReportRequest.xsd")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ProjectFilterCollection __ProjectFilterCollection;
        
        [System.Runtime.InteropServices.DispIdAttribute(-4)]
        public System.Collections.IEnumerator GetEnumerator() {
            return this.ProjectFilterCollection.GetEnumerator();
        }
        
        public ProjectFilter Add(ProjectFilter obj) {
            return this.ProjectFilterCollection.Add(obj);
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public ProjectFilter this[int index] {
            get {
                return this.ProjectFilterCollection[index];
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public int Count {
            get {
                return this.ProjectFilterCollection.Count;
            }
        }
        
        public void Clear() {
            this.ProjectFilterCollection.Clear();
        }
        
        /// <summary>
        /// The item is read at index first, so a bad index is met in the lookup before the list
        /// changes; it is then removed by value and returned.
        /// </summary>
        public ProjectFilter Remove(int index) {
            ProjectFilter result = this.ProjectFilterCollection[index];
            this.ProjectFilterCollection.Remove(result);
            return result;
        }
        
        /// <summary>
        /// Goes straight to ArrayList.Remove, which removes the first element equal to obj and
        /// leaves the list as it was when there is none.
        /// </summary>
        public void Remove(object obj) {
            ((ArrayList)(this.ProjectFilterCollection)).Remove(obj);
        }

        /// <summary>
        /// The setter accepts null; the getter then builds a new empty list on the next access.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public ProjectFilterCollection ProjectFilterCollection {
            get {
                if ((this.__ProjectFilterCollection == null)) {
                    this.__ProjectFilterCollection = new ProjectFilterCollection();
                }
                return this.__ProjectFilterCollection;
            }
            set {
                this.__ProjectFilterCollection = value;
            }
        }
    }
}
