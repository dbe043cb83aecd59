using System;
using System.Collections;
using System.Xml;


namespace Torrira.Resources.ResourceManager
{
	/// <summary>
	/// Fetch resource from a given xml resource file.
	/// </summary>
	[Serializable]
	public class XmlResourcesFetcher : Torrira.Resources.ResourceManager.IResourceProvider
	{

		#region Const variables
		private	const string XML_RESOURCEFILENAE = "XmlResourceFileName";

		#endregion //Const variables

		#region member variables
		/// <summary>
		/// The Torrira.Resources.ResourceManager.Config object
		/// that hold the user configuration file
		/// </summary>
		private Config							resourceConfig;
		/// <summary>
		/// The ResourceCacheHolder is a optional object given to the fetcher
		/// by the ResourceManager it can lookup or cache object also
		/// </summary>
		private ResourceCacheHolder				resourceCacheHolder;
		
		#endregion //member variables

		#region Private variables
		/// <summary>
		/// Name of the xml file holding all user 
		/// resource
		/// </summary>
		private string xmlResourceFileName;

		#endregion //Private variables

		#region Constructors

		public XmlResourcesFetcher()
		{
		}

		#endregion //Constructors

		#region Main Interface Implementation

		/// <summary>
		/// Does nothing; the XML source is read-only through this provider.
		/// </summary>
		public void AddResource(string _resourceId, string _languageId, string _resourceValue)
		{
			
		}

		/// <summary>
		/// GetResource is used to fetch a resource value for a given resource 
		/// name and a given language
		/// </summary>
		/// <param name="_resourceId">le nom de la resource</param>
		/// <param name="_languageId">la langue de la resource</param>
		/// <returns>retourne la valeur de la resource</returns>
		public String GetResource(string _resourceId, string _languageId)
		{
			string	resourceValue	= null;
			
			_languageId = Torrira.Resources.ResourceManager.Tools.NormalizeLanguageID(_languageId);
			if(_languageId == null)
			{
				return null;
			}

			//Call the internal ResourceManager Cache to 
			//find is the entry that the user is asking is 
			//not already store 
			if(this.resourceCacheHolder != null)
			{
				resourceValue = this.resourceCacheHolder.GetResource(_resourceId,_languageId);
			}
			
			return resourceValue;
		}

		/// <summary>
		/// Init the IResourceProvider object. This is necessary
		/// for initalising all the internal ResourceManager stuff.
		/// All thuis algorhytme depend heavily on the arguments you passed.
		/// Acceptable argument are Torrira.Resources.ResourceManager.Config and
		/// Torrira.Resources.ResourceManager.ResourceCacheHolder.
		/// </summary>
		public void Initialize(Object[] args)
		{
			// Only Config and ResourceCacheHolder are needed; further entries are ignored.
			if(args == null ||args.Length < 2)
			{
				throw new Exception("Missing arguments, you must provide valide "
					+"Torrira.Resources.ResourceManager.Config and a "
					+"Torrira.Resources.ResourceManager.ResourceCacheHolder objects");
			}
			bool isConfigFound = false;
			bool isCachingFound = false;
			
			for(int i = 0; i < args.Length; i ++)
			{
				if (args[i] != null)
				{
					if(args[i].GetType().FullName.Equals("Torrira.Resources.ResourceManager.Config"))
					{
						isConfigFound = true;
						this.resourceConfig = (Torrira.Resources.ResourceManager.Config)args[i];
						this.xmlResourceFileName = (string)this.resourceConfig.GetResourceProviderConfig().getAttributs()[XML_RESOURCEFILENAE];

					}//EndIf

					if(args[i].GetType().FullName.Equals("Torrira.Resources.ResourceManager.ResourceCacheHolder"))
					{
						isCachingFound = true;
						this.resourceCacheHolder = (Torrira.Resources.ResourceManager.ResourceCacheHolder)args[i];
					}//EndIf
				}//EndIf (args[i] != null)
			}//EndFor
			if(!isConfigFound)
			{
				throw new Exception("Torrira.Resources.ResourceManager.Config object not set into the fetcher Init function arguments");
			}
			if(!isCachingFound)
			{
				throw new Exception("CacheManager object not set into the fetcher Init function");
			}
			/*
			 ***** IMPORTANT *******
			 * Load initiale resource into the ResourceCacheHolder.
			 * This is generaly done to load up all resource define 
			 * at compilation time
			*/
			PopulateCache();
		}

		#endregion //Main Interface Implementation
		private void PopulateCache()
		{
			XmlDocument xmlResourceDocument = new XmlDocument();
			// A missing XmlResourceFileName attribute leaves the name null and Load throws, which
			// fails Initialize.
			xmlResourceDocument.Load(this.xmlResourceFileName);

			XmlNodeList resouceElementList = xmlResourceDocument.DocumentElement.SelectNodes("/Resources/LingResources/Resource");
			
			if(resouceElementList != null)
			{
				foreach(XmlNode resourceItem in resouceElementList)
				{
					string languageId		=	resourceItem.Attributes.GetNamedItem("LanguageID").Value;
					string resourceName  =	resourceItem.Attributes.GetNamedItem("ResourceName").Value;
					// InnerXml keeps any markup inside the element as raw text in the value.
					string resourceValue	=	resourceItem.InnerXml;
					// The cache ignores duplicates, so the first entry in the file for a name and
					// language wins.
					this.resourceCacheHolder.AddResource(resourceName,languageId,resourceValue);
				}
			}
		}

		/// <summary>
		/// Always empty; the manager's own list comes from the config instead.
		/// </summary>
		public SortedList GetAvailableLanguages()
		{
			SortedList supportedLanguageKeys = new SortedList();
			return supportedLanguageKeys;
		}


	}//End Class Definition
}
