using System;
using System.Xml;

namespace Torrira.Resources.ResourceManager
{
	/// <summary>
	///  Read the xml Configuration file of the Torrira.Resources.ResourceManager 
	///  module (ResourceConfig.xml) and fill up an
	///  Torrira.Resources.ResourceManager.Config object.
	///  
	/// </summary>
	/// <remarks>
	///  Since Torrira.Resources.ResourceManager help Torrira.Web to be language independant
	///  this module does not use Torrira.Web.Config.ConfigReader Since it would add
	///  the risk of not initalising Torrira.Resources.ResourceManagerModule properly.
	///  
	///  
	/// </remarks>
	[Serializable]
	public class ConfigReader
	{
		#region member variables
		private Config config;
		private string configXmlFileName = @"ResourceConfig.xml";

		#endregion //member variables

		#region Constructors

		public ConfigReader()
		{
		}

		public ConfigReader(string _configXmlFileName)
		{
			this.configXmlFileName = _configXmlFileName;
		}

		#endregion //Constructors

		#region Public Methods

		/// <summary>
		/// Read the Configuration file of the Torrira.Resources.ResourceManager 
		/// Module and fill up an Torrira.Resources.ResourceManager.Config object.
		/// </summary>
		public void ReadConfig()
		{
			// A second ReadConfig on the same reader refills the existing Config, and a repeated
			// Attribut name then throws from Hashtable.Add.
			if(this.config == null)
			{
				this.config = new Config();
			}
			XmlDocument configXml = new XmlDocument();

			configXml.Load(configXmlFileName);

			// Provider section is read first; each section only overwrites fields whose node
			// exists, so missing nodes keep the Config defaults.
			this.ReadResourceProviderSection(configXml);
			this.ReadResourceGenericSection(configXml);
		}
		#endregion //Public Methods

		#region Private Methodes
		public void ReadResourceGenericSection(XmlDocument _xmlConfigDocument)
		{
			XmlElement rootElement = _xmlConfigDocument.DocumentElement;
			// Absolute XPath: the root element must be named Config or nothing in this section is
			// read.
			XmlNode node = rootElement.SelectSingleNode("/Config/GenericConfig/DefaultResourceLanguage");
			if(node != null)
			{
				this.config.DefaultLanguageCode = node.InnerText;
			}
			node = rootElement.SelectSingleNode("/Config/GenericConfig/AvailableLanguages");
			if(node != null)
			{
				this.config.AvailableLanguages = node.InnerText;
			}
			

		}

		public void ReadResourceProviderSection(XmlDocument _xmlConfigDocument)
		{
			XmlElement rootElement = _xmlConfigDocument.DocumentElement;
			XmlNode node = null;

			node = rootElement.SelectSingleNode("/Config/ResourceProviderConfig/ResourceProviderAssemblyName");
			if(node != null)
			{
				this.config.GetResourceProviderConfig().AssemblyName = node.InnerText;
			}

			node = rootElement.SelectSingleNode("/Config/ResourceProviderConfig/ResourceProviderTypeName");
			if(node != null)
			{
				this.config.GetResourceProviderConfig().ClassName = node.InnerText;
			}
			
			XmlNodeList nodeList = rootElement.SelectNodes("/Config/ResourceProviderConfig/ResourceProviderAttributs/Attribut");
			if(nodeList != null)
			{
				// Every Attribut node needs both name and value attributes; a missing one makes
				// GetNamedItem return null and the Value access throws.
				foreach(XmlNode attributNode in nodeList)
				{
					string attribut_name = attributNode.Attributes.GetNamedItem("name").Value;
					string attribut_value = attributNode.Attributes.GetNamedItem("value").Value;
					
					// Names must be unique across Attribut nodes, because AddAttribut throws on a
					// duplicate key.
					this.config.GetResourceProviderConfig().AddAttribut(attribut_name,attribut_value);
				}
			}	
		}

		/// <summary>
		/// Return the Torrira.Resources.ResourceManager.Config root Object. 
		/// This root object has been fill up by using ReadConfig. if ReadConfig was not
		/// called before calling this function,the function will return null.
		/// </summary>
		public Config GetConfig()
		{
			return this.config;
		}
		#endregion // Private Methode
	}//End Class Definition
}
