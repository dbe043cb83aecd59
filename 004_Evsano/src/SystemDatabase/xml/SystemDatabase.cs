/*
 * Object model that XmlSerializer maps to and from an XML document rooted at ApplicationDatabase.
 * That root holds a DatabaseInformation name, a Versions list whose Version entries carry a number
 * and their UpgradeScripts, and a GeneralScripts list. Each Script carries type, fileName,
 * databasePostFix, whenToRun and databaseName as XML attributes. The serializer reads and writes
 * the public double-underscore fields. The same-named properties are XmlIgnore, and for child
 * objects and lists they create an empty instance on first read, so callers can walk the tree
 * without null checks. The list wrappers forward to typed ArrayList subclasses.
 */
using System;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Web.Script.Serialization;
namespace SystemDatabase.xml
{

	/// <summary>
	/// Typed front over ArrayList whose new members hide the base ones only when called through a
	/// ScriptCollection reference. Through an ArrayList reference any object can be stored, and the
	/// typed indexer then throws InvalidCastException when reading it.
	/// </summary>
	[System.SerializableAttribute()][System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]public class ScriptCollection : System.Collections.ArrayList {
		/// <summary>
		/// Returns the instance passed in, so a caller can add an item and keep a reference to it
		/// in one step.
		/// </summary>
		public Script Add(Script obj) {
			base.Add(obj);
			return obj;
		}
		/// <summary>
		/// Appends an empty Script and returns it for the caller to fill in.
		/// </summary>
		public Script Add() {
			return Add(new Script());
		}
		public new void Insert(int index, Script obj) {
			base.Insert(index, obj);
		}
		public new void Remove(Script obj) {
			base.Remove(obj);
		}
		public new Script this[int index] {
			get {
				return ((Script)(base[index]));
			}
			set {
				base[index] = value;
			}
		}
	}
	/// <summary>
	/// Same typed ArrayList pattern as ScriptCollection, for Version items.
	/// </summary>
	[System.SerializableAttribute()][System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]public class VersionCollection : System.Collections.ArrayList {
		public Version Add(Version obj) {
			base.Add(obj);
			return obj;
		}
		public Version Add() {
			return Add(new Version());
		}
		public new void Insert(int index, Version obj) {
			base.Insert(index, obj);
		}
		public new void Remove(Version obj) {
			base.Remove(obj);
		}
		public new Version this[int index] {
			get {
				return ((Version)(base[index]));
			}
			set {
				base[index] = value;
			}
		}
	}
	
	/// <remarks/>
	[System.SerializableAttribute()][XmlTypeAttribute(TypeName = "Script")][System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]public class Script {
		
		/// <remarks/>
		[XmlAttributeAttribute(AttributeName = "type", DataType = "string")][System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]public string __type;
		
		/// <remarks/>
		[XmlAttributeAttribute(AttributeName = "fileName", DataType = "string")][System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]public string __fileName;
		
		/// <remarks/>
		[XmlAttributeAttribute(AttributeName = "databasePostFix", DataType = "string")][System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]public string __databasePostFix;
		
		/// <remarks/>
		[XmlAttributeAttribute(AttributeName = "whenToRun", DataType = "string")][System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]public string __whenToRun;
		
		/// <remarks/>
		[XmlAttributeAttribute(AttributeName = "databaseName", DataType = "string")][System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]public string __databaseName;
		/// <summary>
		/// These properties only forward to the double-underscore fields, and XmlIgnore keeps them
		/// out of the XML. The serialized names therefore come from the attributes on the fields,
		/// not from these properties.
		/// </summary>
		[XmlIgnore]public string type
		{
			get
			{
				return __type;
			}
			set
			{
				__type = value;
				}
		}
		[XmlIgnore]public string fileName
		{
			get
			{
				return __fileName;
			}
			set
			{
				__fileName = value;
				}
		}
		[XmlIgnore]public string databasePostFix
		{
			get
			{
				return __databasePostFix;
			}
			set
			{
				__databasePostFix = value;
				}
		}
		[XmlIgnore]public string whenToRun
		{
			get
			{
				return __whenToRun;
			}
			set
			{
				__whenToRun = value;
				}
		}
		[XmlIgnore]public string databaseName
		{
			get
			{
				return __databaseName;
			}
			set
			{
				__databaseName = value;
				}
		}
	}
	
	/// <remarks/>
	[System.SerializableAttribute()][XmlRootAttribute(ElementName = "ApplicationDatabase", IsNullable = false)]public class ApplicationDatabase {
		
		/// <remarks/>
		[XmlElementAttribute(typeof(DatabaseInformation), ElementName = "DatabaseInformation", IsNullable = false, Form = System.Xml.Schema.XmlSchemaForm.Qualified)][System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]public DatabaseInformation __DatabaseInformation;
		
		/// <remarks/>
		[XmlElementAttribute(typeof(Versions), ElementName = "Versions", IsNullable = false, Form = System.Xml.Schema.XmlSchemaForm.Qualified)][System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]public Versions __Versions;
		
		/// <remarks/>
		[XmlElementAttribute(typeof(GeneralScripts), ElementName = "GeneralScripts", IsNullable = false, Form = System.Xml.Schema.XmlSchemaForm.Qualified)][System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]public GeneralScripts __GeneralScripts;
		/// <summary>
		/// The getter creates an empty child when none exists. Reading it on a deserialized object
		/// that lacked the element makes that element appear on the next serialization.
		/// </summary>
		[XmlIgnore]public DatabaseInformation DatabaseInformation
		{
			get
			{
				if (__DatabaseInformation == null) {
					__DatabaseInformation = new DatabaseInformation();
				}
				return __DatabaseInformation;
			}
			set
			{
				__DatabaseInformation = value;
				}
		}
		[XmlIgnore]public Versions Versions
		{
			get
			{
				if (__Versions == null) {
					__Versions = new Versions();
				}
				return __Versions;
			}
			set
			{
				__Versions = value;
				}
		}
		[XmlIgnore]public GeneralScripts GeneralScripts
		{
			get
			{
				if (__GeneralScripts == null) {
					__GeneralScripts = new GeneralScripts();
				}
				return __GeneralScripts;
			}
			set
			{
				__GeneralScripts = value;
				}
		}
	}
	
	/// <remarks/>
	[System.SerializableAttribute()][XmlTypeAttribute(TypeName = "DatabaseInformation")]public class DatabaseInformation {
		
		/// <remarks/>
		[XmlElementAttribute(ElementName = "Name", IsNullable = false, Form = System.Xml.Schema.XmlSchemaForm.Qualified, DataType = "string")][System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]public string __Name;
		/// <summary>
		/// DatabaseInformation is written as an element with a single Name child element, unlike
		/// Script, whose values are attributes.
		/// </summary>
		[XmlIgnore]public string Name
		{
			get
			{
				return __Name;
			}
			set
			{
				__Name = value;
				}
		}
	}
	
	/// <remarks/>
	[System.SerializableAttribute()][XmlTypeAttribute(TypeName = "Versions")]public class Versions {
		
		/// <remarks/>
		[XmlElementAttribute(typeof(Version), ElementName = "Version", IsNullable = false, Form = System.Xml.Schema.XmlSchemaForm.Qualified)][System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]public VersionCollection __VersionCollection;[System.Runtime.InteropServices.DispId(-4)]public System.Collections.IEnumerator GetEnumerator()
		{
			// Versions implements no collection interface, and its items are serialized through
			// the field above as Version elements placed directly inside Versions. This method
			// still lets foreach iterate the class, yielding items typed as object. DispId(-4)
			// marks it as the enumerator for COM callers.
			return this.VersionCollection.GetEnumerator();
		}
		public Version Add(Version obj)
		{
			return this.VersionCollection.Add(obj);
		}
		[XmlIgnore]public Version this[int index]
		{
			get
			{
				return this.VersionCollection[index];
			}
		}
		[XmlIgnore]public int Count
		{
			get
			{
				return this.VersionCollection.Count;
			}
		}
		public void Clear()
		{
			this.VersionCollection.Clear();
		}
		/// <summary>
		/// Looks the item up by index, then removes the first element equal to it. Version doesn't
		/// override Equals, so that is the first reference to the same instance. An index outside
		/// 0..Count-1 throws ArgumentOutOfRangeException.
		/// </summary>
		public Version Remove(int index)
		{
			Version obj = this.VersionCollection[index];
			this.VersionCollection.Remove(obj);
			return obj;
		}
		/// <summary>
		/// The typed Remove on VersionCollection doesn't accept object, so this reaches
		/// ArrayList.Remove; a value that isn't in the list is ignored.
		/// </summary>
		public void Remove(object obj)
		{
			this.VersionCollection.Remove(obj);
		}
		/// <summary>
		/// Lazily creates the list, so Add, Count and the indexer above never see null. A null
		/// assigned here is replaced by a new empty list on the next get.
		/// </summary>
		[XmlIgnore]public VersionCollection VersionCollection
		{
			get
			{
				if (__VersionCollection == null) {
					__VersionCollection = new VersionCollection();
				}
				return __VersionCollection;
			}
			set
			{
				__VersionCollection = value;
				}
		}
	}
	
	/// <remarks/>
	[System.SerializableAttribute()][XmlTypeAttribute(TypeName = "Version")]public class Version {
		
		/// <remarks/>
		[XmlAttributeAttribute(AttributeName = "number", DataType = "string")][System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]public string __number;
		
		/// <remarks/>
		[XmlElementAttribute(typeof(UpgradeScripts), ElementName = "UpgradeScripts", IsNullable = false, Form = System.Xml.Schema.XmlSchemaForm.Qualified)][System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]public UpgradeScripts __UpgradeScripts;
		[XmlIgnore]public string number
		{
			get
			{
				return __number;
			}
			set
			{
				__number = value;
				}
		}
		/// <summary>
		/// Same lazy creation, so a Version read this way gains an empty UpgradeScripts element
		/// when serialized.
		/// </summary>
		[XmlIgnore]public UpgradeScripts UpgradeScripts
		{
			get
			{
				if (__UpgradeScripts == null) {
					__UpgradeScripts = new UpgradeScripts();
				}
				return __UpgradeScripts;
			}
			set
			{
				__UpgradeScripts = value;
				}
		}
	}
	
	/// <remarks/>
	[System.SerializableAttribute()][XmlTypeAttribute(TypeName = "UpgradeScripts")]public class UpgradeScripts {
		
		/// <remarks/>
		[XmlElementAttribute(typeof(Script), ElementName = "UpgradeScript", IsNullable = false, Form = System.Xml.Schema.XmlSchemaForm.Qualified)][System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]public ScriptCollection __UpgradeScriptCollection;[System.Runtime.InteropServices.DispId(-4)]public System.Collections.IEnumerator GetEnumerator()
		{
			// Items are Script objects serialized as UpgradeScript elements directly inside
			// UpgradeScripts, while GeneralScripts writes the same type as Script elements;
			// otherwise both wrappers behave like Versions.
			return this.UpgradeScriptCollection.GetEnumerator();
		}
		public Script Add(Script obj)
		{
			return this.UpgradeScriptCollection.Add(obj);
		}
		[XmlIgnore]public Script this[int index]
		{
			get
			{
				return this.UpgradeScriptCollection[index];
			}
		}
		[XmlIgnore]public int Count
		{
			get
			{
				return this.UpgradeScriptCollection.Count;
			}
		}
		public void Clear()
		{
			this.UpgradeScriptCollection.Clear();
		}
		public Script Remove(int index)
		{
			// Same index-then-reference removal as Versions.Remove; Script doesn't override Equals
			// either.
			Script obj = this.UpgradeScriptCollection[index];
			this.UpgradeScriptCollection.Remove(obj);
			return obj;
		}
		public void Remove(object obj)
		{
			this.UpgradeScriptCollection.Remove(obj);
		}
		[XmlIgnore]public ScriptCollection UpgradeScriptCollection
		{
			get
			{
				if (__UpgradeScriptCollection == null) {
					__UpgradeScriptCollection = new ScriptCollection();
				}
				return __UpgradeScriptCollection;
			}
			set
			{
				__UpgradeScriptCollection = value;
				}
		}
	}
	
	/// <remarks/>
	[System.SerializableAttribute()][XmlTypeAttribute(TypeName = "GeneralScripts")]public class GeneralScripts {
		
		/// <remarks/>
		[XmlElementAttribute(typeof(Script), ElementName = "Script", IsNullable = false, Form = System.Xml.Schema.XmlSchemaForm.Qualified)][System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]public ScriptCollection __ScriptCollection;[System.Runtime.InteropServices.DispId(-4)]public System.Collections.IEnumerator GetEnumerator()
		{
			// Enumerates items typed as object, so each must be cast to Script.
			return this.ScriptCollection.GetEnumerator();
		}
		public Script Add(Script obj)
		{
			return this.ScriptCollection.Add(obj);
		}
		[XmlIgnore]public Script this[int index]
		{
			get
			{
				return this.ScriptCollection[index];
			}
		}
		[XmlIgnore]public int Count
		{
			get
			{
				return this.ScriptCollection.Count;
			}
		}
		public void Clear()
		{
			this.ScriptCollection.Clear();
		}
		public Script Remove(int index)
		{
			Script obj = this.ScriptCollection[index];
			this.ScriptCollection.Remove(obj);
			return obj;
		}
		public void Remove(object obj)
		{
			this.ScriptCollection.Remove(obj);
		}
		/// <summary>
		/// Lazy creation as in the other wrappers; a null assignment is undone by the next get.
		/// </summary>
		[XmlIgnore]public ScriptCollection ScriptCollection
		{
			get
			{
				if (__ScriptCollection == null) {
					__ScriptCollection = new ScriptCollection();
				}
				return __ScriptCollection;
			}
			set
			{
				__ScriptCollection = value;
				}
		}
	}
}
