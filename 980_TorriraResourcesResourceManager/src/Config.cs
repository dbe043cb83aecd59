using System;

namespace Torrira.Resources.ResourceManager
{
	/// <summary>
	/// Holder class that represent the Torrira.Resources.ResourceManager module 
	/// Configuration file (ResourceConfig.xml). 
	/// This class is not thread SAFE
	/// </summary>
	[Serializable]
	public class Config
	{
		#region member variables
		/// <summary>
		/// Kept until ReadConfig finds a DefaultResourceLanguage node; callers that compare against
		/// real codes never match this value.
		/// </summary>
		private string defaultLanguageCode = "UNKNOW";
		/// <summary>
		/// ResourceManager splits this on commas, so without an AvailableLanguages node the
		/// language list is the single entry "EN".
		/// </summary>
		private string availableLanguages = "EN";
		private ResourcesProviderConfig resourceProvider;
		
		#endregion //member variables

		#region Constructors

		public Config()
		{
		}

		#endregion //Constructors

		#region Public Accessor

		public string DefaultLanguageCode
		{
			get {return this.defaultLanguageCode; }
			set {this.defaultLanguageCode = value;}
		}
	
		public string AvailableLanguages
		{
			get { return this.availableLanguages; }
			set { this.availableLanguages = value; }
		}

		

		/// <summary>
		/// get the Torrira.Resources.ResourceManager.ResourcesProviderConfig
		/// object use to read all informations about the Torrira.Resources.ResourceManager Provider to use
		/// for locating all resources
		/// </summary>
		/// <returns>Torrira.Resources.ResourceManager.ResourcesProviderConfig</returns>
		public ResourcesProviderConfig GetResourceProviderConfig()
		{
			// Created on first access so ConfigReader can fill provider settings without building
			// this object first; later calls return the same instance.
			if(this.resourceProvider == null)
			{
				this.resourceProvider = new ResourcesProviderConfig();
			}
			return this.resourceProvider;
		}
		#endregion //Public Accessor
	}//End Class Definition
}
