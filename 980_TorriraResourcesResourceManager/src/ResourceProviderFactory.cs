using System;
using System.Reflection;

namespace Torrira.Resources.ResourceManager
{
	
	/// <summary>
	/// Class for instanciating the Object that will be use 
	/// by the ResourceManager to fetch resouce from any source
	/// 
	/// </summary>
	[Serializable]
	internal class ResourceProviderFactory
	{
		#region Member variables
		private IResourceProvider currentResourceProvider;

		#endregion //member variables

		#region Constructors ResourceProviderFactory
		internal ResourceProviderFactory()
		{
			
		} //End Constructors ResourceProviderFactory
		#endregion

		#region Internal Methode

		/// <summary>
		/// retourne la source pour fetch une ressource
		/// </summary>
		internal IResourceProvider getResourceProvider(Config _config)
		{
			// Caches the first provider, so a second call ignores a different Config.
			if(this.currentResourceProvider != null)
			{
				return this.currentResourceProvider;
			}
			InitProvider(_config);
			return this.currentResourceProvider;
		}

		internal void InitProvider(Config _config)
		{
			//Instanciate the object with the class name read 
		    	object iObject = Activator.CreateInstance(System.Reflection.Assembly.GetExecutingAssembly().GetType(_config.GetResourceProviderConfig().ClassName));
				// Throws InvalidCastException if the configured class does not implement
				// IResourceProvider.
				this.currentResourceProvider = (IResourceProvider)iObject;
		
		}
		#endregion //Internal Methode
	}//End class Definition
}
