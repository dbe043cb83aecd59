using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
namespace Torrira.Resources.ResourceManager
{
	/// <summary>
	/// main class of the Torrira.Resources.ResourceManager module.
	/// With all function that permit fetching, inserting or updating
	/// a resource into any storage
	/// </summary>
	[Serializable]
	public class ResourceManager
	{
		#region Member variables
		private IResourceProvider resourceProvider;

		#endregion //Member variables

		#region Constructors

		public ResourceManager(Object[] _customArgs)
		{
			Init(_customArgs);
		}
		#endregion //Constructors

		#region Init
		private void Init(object[] _customArgs)
		{
			// The first two slots are reserved for Config and the cache; caller arguments follow
			// in their given order.
			object[] args = new Object[2 + _customArgs.Length];
			
			// The config is always read from the AppDomain base directory, for web and desktop
			// hosts alike.
			ConfigReader xmlConfigReader = new ConfigReader(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,RM_CONFIG_FILENAME));
			xmlConfigReader.ReadConfig();

			ResourceProviderFactory iResourceProviderFactory = new ResourceProviderFactory();

			this.resourceProvider = iResourceProviderFactory.getResourceProvider(xmlConfigReader.GetConfig());
			iResourceProviderFactory = null;

			Config resourceConfig = xmlConfigReader.GetConfig();
			// Split without trimming, so "EN, FR" yields " FR" with a leading space.
			this.availableLanguages = resourceConfig.AvailableLanguages.Split(new char[]{','});
			
			args[0] = resourceConfig;
			// Each manager gets its own new cache, so separate managers do not share cached
			// values.
			args[1] = new ResourceCacheHolder();
			for(int i = 0; i< _customArgs.Length; i ++)
			{
				args[2+i] = _customArgs[i];
			}
			this.resourceProvider.Initialize(args);
		}
		#endregion //Init
		#region 'Public functions'

		/// <summary>
		/// Get the resource provider that was initalized at the module startup.
		/// The resource provider is use for manipulating any object resource.
		/// </summary>
		/// <returns>Torrira.Resources.ResourceManager.IResourceProvider</returns>
		public IResourceProvider GetResourceProvider()
		{
			return this.resourceProvider;
		}

		private string ReplaceAll(string _value, string _language, string _delimitor)
		{
			int start = _value.IndexOf(_delimitor);
			int end = NPOS;
			while (start != NPOS)
			{
				// Searches from start + 1, so in "###" the second and third characters can pair
				// with the first.
				end = _value.IndexOf(_delimitor, start + 1);
				if (end < 0 || end < start)
				{
					//no closing delimitor
					break;
				}

				string ressourceNameToRep = _value.Substring(start, (end - start) + _delimitor.Length);
				// A token like "####" has no name inside it; it is skipped and scanning continues
				// from its closing delimiter.
				if (ressourceNameToRep.Length <= _delimitor.Length * 2)
				{
					//empty token, go on from the closing delimitor
					start = end;
					continue;
				}

				string tokenName = ressourceNameToRep.Substring(_delimitor.Length, ressourceNameToRep.Length - _delimitor.Length * 2);
				// Only names made of letters, digits and underscores, starting with a letter or
				// digit, are translated; other text between delimiters is left alone.
				if (!_regExValidateToken.IsMatch(tokenName))
				{
					//not a resource name, go on from the closing delimitor
					start = end;
					continue;
				}

				string translatedValue = GetResourceWithDelimitor(ressourceNameToRep, _language, _delimitor);
				// Replace affects every copy of the token in the string, so later copies are
				// already gone when the scan reaches them.
				_value = _value.Replace(ressourceNameToRep, translatedValue);
				// Moves end back by the shrink so the next search starts near the same place.
				// Example: "##ab##" to "x" gives shift 5.
				if (translatedValue.Length < ressourceNameToRep.Length)
				{
					int shift = ressourceNameToRep.Length - translatedValue.Length;
					if (end - shift > 0)
					{
						end -= shift;
					}
				}

				if (end + 1 >= _value.Length)
				{
					break;
				}

				// Replacement text is not rescanned unless it ends up past end, so translations
				// that contain ## are mostly left alone.
				start = _value.IndexOf(_delimitor, end + 1);

			}
			return _value;
		}

		/// <summary>
		/// Get the translated resource value for a given 
		/// resource.
		/// </summary>
		/// <param name="_ressourceName">the resource Name</param>
		/// <param name="_language">Size 2 representation of the Language ('EN','FR') </param>
		public string GetResource(String _ressourceName,string _language)
		{
            string resourceValue;
            // One lock per manager serialises provider access, because the cache Hashtable and the
            // connection handling are shared.
            lock (SyncRoot)
            {
                // Trim strips any leading and trailing '#' characters, not just one "##" pair.
                resourceValue = GetResourceProvider().GetResource(_ressourceName.Trim(RESOURCE_DELIMITOR.ToCharArray()), _language);
            }

			if(resourceValue == null)
			{
				// A missing translation falls back to the key with every delimiter removed, for
				// example "##Save##" becomes "Save".
				resourceValue = _ressourceName.Replace(RESOURCE_DELIMITOR,"");
			}

			return resourceValue;
		} //EndM GetResource

		private string GetResourceWithDelimitor(String _ressourceName, string _language, string _delimitor)
		{
            string resourceValue;
            lock (SyncRoot)
            {
                resourceValue = GetResourceProvider().GetResource(_ressourceName.Trim(_delimitor.ToCharArray()), _language);
                
            }

			if(resourceValue == null)
			{
				resourceValue = _ressourceName.Replace(_delimitor,"");
			}

			return resourceValue;
		}

		/// <summary>
		/// Replace all resource within an HTML before rendering to the user.
		/// string value pointing to a resource must be setup like the following way
		/// <para>
		///  Ex: Value of our Resource entry 'mycontent_name' for the language EN is 'Knows'
		///  We want to replace ##mycontent_name## found within the code HTML bellow
		///  (<TD BGCOLOR="#ffffff" CLASS="title"><B>##mycontent_name##</B></TD>)
		///  By this call to this function.
		///</para>
		///<para>
		///<code>
		///	htmlTobeRender = iResource.GetHtmlReplaceToken(htmlTobeRender,"EN");
		///</code>
		///</para> 
		///<para>
		///NOTE that '##' can also be replace by something you want. That value can be an entry into the the Torrira.Resources.ResourceManager config file.
		///But this entry value also have to be set into the Torrira.Resources.ResourceManager.Module dll file
		///or in the web.config which ever better your propose is. I try to make ResourceManager so that is it 100% language independant.
		///'##' can be remplce by any char you want to be LANGUAGE independant. Also if you support multi language and '##' is set
		///to be '@@' so this main function cann by call for each language it support so that it can replace all the string it found.
		///</para>
		///</summary>
		/// <param name="_htmlBeforeRender">The html you want to replace all resource.</param>
		/// <param name="_language">Size 2 representation of the Language('EN','FR' ...)</param>
		public string GetStringTranslated(string _htmlBeforeRender,string _language)
		{
			return this.ReplaceAll(_htmlBeforeRender, _language,RESOURCE_DELIMITOR);
		}

		public SortedList GetAvailableLanguages()
		{
			SortedList availableLanguageList = new SortedList();
			foreach(string supportedLanguage in availableLanguages)
			{
				// The label ends with RESOURCE_DELIMITOR, so it reads "##LanguageLabel_EN##" and
				// GetStringTranslated can translate it.
				availableLanguageList.Add(supportedLanguage,"##LanguageLabel_" + supportedLanguage + RESOURCE_DELIMITOR);	
			}
			return availableLanguageList;
		}

		#endregion
		#region 'Private variables'

		private string[] availableLanguages;
		/// <summary>
		/// The alternation repeats inside a +, so it matches any string of letters, digits and
		/// underscores whose first character is not an underscore.
		/// </summary>
		private Regex _regExValidateToken = new Regex(@"^([A-Z]|[a-z]|[0-9])(([A-Z])*(([a-z])*([0-9])*(_)*))+$"); 
        private object SyncRoot = new object();
		
		private const int NPOS = -1;
		private const string RESOURCE_DELIMITOR = "##";
		private const string RESOURCE_DELIMITOR_2 = "%23%23";
		private const string RM_CONFIG_FILENAME = "ResourceConfig.xml";

		#endregion //Private variables
	}//End Class Definition
}
