using System;
using System.Collections;

namespace Torrira.Resources.ResourceManager
{
	/// <summary>
	/// Holder class for the Torrira.Resources.ResourceManager fetching 
	/// algorithm. 
	/// By using this class the ResourceManager will be able to locate instanciate
	/// the object that finaly will do the fetching from a given source
	/// </summary>
	[Serializable]
	public class ResourcesProviderConfig
	{
		#region Member variables
		private string className = "";
		private string assemblyName = "";
		private Hashtable attributs = new Hashtable();
		
		#endregion //member variables

		#region Constructors
		public ResourcesProviderConfig()
		{
		}

		#endregion //Constructors ResourcesProviderConfig

		#region Public Property
		public String AssemblyName
		{
			get {return this.assemblyName;}
			set {this.assemblyName = value;}
		}

		public String ClassName
		{
			get {return this.className;}
			set {this.className = value;}
		}

		public Hashtable getAttributs()
		{
			return this.attributs;
		}

		/// <summary>
		/// Returns null both for an unknown name and for a name stored with a null value.
		/// </summary>
		public string getAttribut(string _attributName)
		{
			if(this.attributs.ContainsKey(_attributName))
			{
				return (string)this.attributs[_attributName];
			}
			return null;
		}

		#endregion //Public Property

		#region Internal Methodes
		internal void AddAttribut(string _name,string _value)
		{
			// Hashtable.Add throws ArgumentException on a duplicate name instead of overwriting
			// the value.
			this.attributs.Add(_name,_value);
		}
		#endregion //Internal Methodes
	}//EndClass Definition
}
