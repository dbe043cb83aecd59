/*
 * Maps a report request's language, last-call date filter and interviewer filter to and from XML
 * in the ReportRequest.xsd namespace through XmlSerializer. Public double-underscore fields carry
 * the serialized data, and the XmlIgnore properties wrap them. Each value-type attribute or
 * element has a matching Specified flag that decides whether XmlSerializer writes it. The property
 * setters raise that flag, and the getters for the collections create them on first use.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.XPath;
namespace Torrira.Reporting.GenericReportRequest.xml
{
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.torrira.example/ReportRequest.xsd"),
	 Serializable()]
	public class Language {
		[System.Xml.Serialization.XmlAttributeAttribute(AttributeName="code", DataType="string"),
		 EditorBrowsable(EditorBrowsableState.Advanced)]
		public string __code;
	
		/// <summary>
		/// valid is a value type, so it cannot be null to mark itself absent; XmlSerializer writes
		/// the attribute only while __validSpecified is true, and sets that flag when it reads the
		/// attribute back.
		/// </summary>
		[System.Xml.Serialization.XmlAttributeAttribute(AttributeName="valid", DataType="boolean"),
		 EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool __valid;
		[System.Xml.Serialization.XmlIgnoreAttribute(),
		 EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool __validSpecified;


		/// <summary>
		/// Has no Specified flag, because XmlSerializer leaves out a string attribute whose value
		/// is null.
		/// </summary>
		[System.Xml.Serialization.XmlAttributeAttribute(AttributeName="name", DataType="string"),
		 EditorBrowsable(EditorBrowsableState.Advanced)]
		public string __name;
	
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public string code {
			get {
				return this.__code;
			}
			set {
				this.__code = value;
			}
		}
	
		/// <summary>
		/// Setting valid, even to false, also sets __validSpecified, so a later serialization
		/// writes valid="false" instead of leaving the attribute out.
		/// </summary>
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
		public string name {
			get {
				return this.__name;
			}
			set {
				this.__name = value;
			}
		}
	}
	
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.torrira.example/ReportRequest.xsd"),
	 Serializable()]
	public class LastCallFilter {
		/// <summary>
		/// With XmlElement on a collection, each SplitDateFilter is written as its own DateFilter
		/// element straight inside LastCallFilter, with no wrapper element, and an empty collection
		/// writes nothing.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute(typeof(SplitDateFilter), ElementName="DateFilter", Form=XmlSchemaForm.Qualified, IsNullable=false, Namespace="http://www.torrira.example/ReportRequest.xsd"),
		 EditorBrowsable(EditorBrowsableState.Advanced)]
		public SplitDateFilterCollection __DateFilterCollection;
	
		[System.Xml.Serialization.XmlElementAttribute(ElementName="dateFilterType", Form=XmlSchemaForm.Qualified, IsNullable=false, Namespace="http://www.torrira.example/ReportRequest.xsd"),
		 EditorBrowsable(EditorBrowsableState.Advanced)]
		public dateFilterType __dateFilterType;
		/// <summary>
		/// Until dateFilterType is assigned or read from XML, this stays false and no
		/// dateFilterType element is written, even though the field holds the enum's default.
		/// </summary>
		[System.Xml.Serialization.XmlIgnoreAttribute(),
		 EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool __dateFilterTypeSpecified;


		/// <summary>
		/// Never returns null: the first read stores a new empty collection, so callers can add to
		/// it without a null check.
		/// </summary>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public SplitDateFilterCollection DateFilterCollection {
			get {
				if ((this.__DateFilterCollection == null))  {
					this.__DateFilterCollection = new SplitDateFilterCollection();
				}
				return this.__DateFilterCollection;
			}
			set {
				this.__DateFilterCollection = value;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public dateFilterType dateFilterType {
			get {
				return this.__dateFilterType;
			}
			set {
				this.__dateFilterType = value;
				this.__dateFilterTypeSpecified = true;
			}
		}
	}
	/// <summary>
	/// Besides its includeAll attribute, this class forwards enumeration, indexing, Count, Add,
	/// Clear and Remove to InterviewerCollection, so the filter can be used much like the list
	/// itself.
	/// </summary>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.torrira.example/ReportRequest.xsd"),
	 Serializable()]
	public class InterviewersFilter {
		[System.Xml.Serialization.XmlAttributeAttribute(AttributeName="includeAll", DataType="boolean"),
		 EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool __includeAll;
		[System.Xml.Serialization.XmlIgnoreAttribute(),
		 EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool __includeAllSpecified;


		[System.Xml.Serialization.XmlElementAttribute(typeof(Interviewer), ElementName="Interviewer", Form=XmlSchemaForm.Qualified, IsNullable=false, Namespace="http://www.torrira.example/ReportRequest.xsd"),
		 EditorBrowsable(EditorBrowsableState.Advanced)]
		public InterviewerCollection __InterviewerCollection;
		/// <summary>
		/// DispId -4 is the COM id for the new-enum member, so COM clients can enumerate the
		/// interviewers with for-each.
		/// </summary>
		[DispId(-4)]
		public System.Collections.IEnumerator GetEnumerator() {
			return this.InterviewerCollection.GetEnumerator();	
		}
	
		public Interviewer Add(Interviewer obj) {
			return this.InterviewerCollection.Add(obj);
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public Interviewer this[int index] {
			get {
				return this.InterviewerCollection[index];
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public int Count {
			get {
				return this.InterviewerCollection.Count;
			}
		}

		public void Clear() {
			this.InterviewerCollection.Clear();
		}
	
		/// <summary>
		/// Reads the entry at index and then removes it by reference through the collection's
		/// Remove, returning the removed interviewer.
		/// </summary>
		public Interviewer Remove(int index) {
			Interviewer obj = this.InterviewerCollection[index];
			this.InterviewerCollection.Remove(obj);
			return obj;
		}
	
		public void Remove(Object obj) {
			((ArrayList)this.InterviewerCollection).Remove(obj);
		}	
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool includeAll {
			get {
				return this.__includeAll;
			}
			set {
				this.__includeAll = value;
				this.__includeAllSpecified = true;
			}
		}
	
		/// <summary>
		/// Like DateFilterCollection, this creates an empty collection on first read, and the
		/// forwarding members above all depend on that to avoid a null reference.
		/// </summary>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public InterviewerCollection InterviewerCollection {
			get {
				if ((this.__InterviewerCollection == null))  {
					this.__InterviewerCollection = new InterviewerCollection();
				}
				return this.__InterviewerCollection;
			}
			set {
				this.__InterviewerCollection = value;
			}
		}
	}
	
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.torrira.example/ReportRequest.xsd"),
	 Serializable()]
	public class Interviewer {
		/// <summary>
		/// An int defaults to 0, so an interviewer that never had id set writes no id attribute
		/// because __idSpecified is false; reading id then returns 0.
		/// </summary>
		[System.Xml.Serialization.XmlAttributeAttribute(AttributeName="id", DataType="int"),
		 EditorBrowsable(EditorBrowsableState.Advanced)]
		public int __id;
		[System.Xml.Serialization.XmlIgnoreAttribute(),
		 EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool __idSpecified;


		[System.Xml.Serialization.XmlAttributeAttribute(AttributeName="name", DataType="string"),
		 EditorBrowsable(EditorBrowsableState.Advanced)]
		public string __name;


		[System.Xml.Serialization.XmlAttributeAttribute(AttributeName="valid", DataType="boolean"),
		 EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool __valid;
		[System.Xml.Serialization.XmlIgnoreAttribute(),
		 EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool __validSpecified;
	
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public int id {
			get {
				return this.__id;
			}
			// A stored 0 is written as id="0" once set, because this setter also raises
			// __idSpecified.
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
	
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool valid {
			get {
				return this.__valid;
			}
			// Works like Language.valid: any assignment marks the attribute to be written.
			set {
				this.__valid = value;
				this.__validSpecified = true;
			}
		}
	}
}
