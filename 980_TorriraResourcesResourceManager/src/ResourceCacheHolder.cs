using System;
using System.Collections;

namespace Torrira.Resources.ResourceManager
{

	/// <summary>
	/// In-memory cache of resource values, keyed by resource name and language.
	/// </summary>
	[Serializable]
	public class ResourceCacheHolder
	{
		private Hashtable cacheTable = new Hashtable();

		public ResourceCacheHolder()
		{
		}
		/// <summary>
		/// Get a given Resource 'Value' according to resource name and 
		/// a LanguageID.
		/// </summary>
		/// <param name="_resourceName"> Nom de la resource </param>
		/// <param name="_languageID"> Langue de la resource</param>
		public String GetResource(string _resourceName,string _languageID)
		{
			// Lookup and insertion normalise the same way, so "en" and "EN00" hit the same entry;
			// an invalid id becomes null and makes hashing throw.
			_languageID = Tools.NormalizeLanguageID(_languageID);
			ResourceKey languageKey = new ResourceKey(_resourceName,_languageID);
			if(this.cacheTable.ContainsKey(languageKey))
			{
				//This language key is store in cache memory
				//return the value of the ResourceName
				return (string)this.cacheTable[languageKey];
			}
			languageKey = null;
			return null;

		}

		public void AddResource(string _resourceName,string _languageID,string value)
		{
			_languageID = Tools.NormalizeLanguageID(_languageID);
			try
			{
				// Duplicate keys throw here and are swallowed, so an existing value is never
				// replaced.
				this.cacheTable.Add(new ResourceKey(_resourceName,_languageID),value);
			}
			catch
			{
			}
			
		}
	}//End Class Definition

	[Serializable]
	public class ResourceKey
	{
		
		private string resourceName;
		private string language;
		internal ResourceKey(string _resourceName, string _language)
		{
			this.resourceName = _resourceName;
			this.language = _language;
		}

		/// <summary>
		/// Gets a hash code for the ResourceKey.
		/// </summary>
		/// <returns>A hash code that identifies this instance.</returns>
		public override int GetHashCode()
		{
			
			// Throws on a null name or language, for example an id that normalised to null.
			return (this.language.GetHashCode()
				^ this.resourceName.GetHashCode());
		} // GetHashCode

		
		/// <summary>
		/// Determines whether the specified Object is equal to the current
		/// Object.
		/// </summary>
		/// <param name="_obj">The Object to compare with the current Object.</param>
		/// <returns>true if the specified Object is equal to the current
		/// Object; otherwise, false.</returns>
		public override bool Equals(object _obj)
		{
			// A direct cast, so comparing with a non-ResourceKey throws rather than returning
			// false.
			ResourceKey iComparisonObject = (ResourceKey)_obj;
			
			return (this.language.Equals(iComparisonObject.Language) 
				&& this.resourceName.Equals(iComparisonObject.ResourceName));
						
		} // Equals

		/// <summary>
		/// Gets and sets the language
		/// </summary>
		internal string Language
		{
			set 
			{ 
				if (this.language == value)
				{
					return;
				}
				this.language = value; 
			}
			get { return this.language; }
		}
		/// <summary>
		/// Gets and sets the resourceName
		/// </summary>
		internal string ResourceName
		{
			set 
			{ 
				if (this.resourceName == value)
				{
					return;
				}
				this.resourceName = value; 
			}
			get { return this.resourceName; }
		}
	}
}
