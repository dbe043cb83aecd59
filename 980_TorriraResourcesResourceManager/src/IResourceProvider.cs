using System;
using System.Collections;

namespace Torrira.Resources.ResourceManager
{
	/// <summary>
	/// IResourceProvider interface. This is the interface that
	/// must be implemnted each time you wnat to use a new 
	///  media source for getting resources informations
	/// </summary>
	public interface IResourceProvider
	{
		string GetResource(string _resourceId,string _languageId);
		void  AddResource(string _resourceId,string _languageId,string _resourceValue);
		SortedList GetAvailableLanguages();
		/// <summary>
		/// Called once after construction with Config and cache first; implementations rely on
		/// these before any GetResource call.
		/// </summary>
		void Initialize(Object[] args);
	}
}
