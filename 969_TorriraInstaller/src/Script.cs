using System;

namespace Torrira.Installer
{
	/// <summary>
	/// Structure qui defnit un pas de mise à jour (version du scprit et le script sql a exécuter)
	/// </summary>
	public class Script:IComparable 
	{
		public Script( int _version, ScriptType _scriptType, string _fileName,int _order)
		{
			version = _version;
			scriptType = _scriptType;
			fileName = _fileName	;
			order=_order;
		}

		public int Version
		{
			get{ return version;}
		}

		public ScriptType ScriptType
		{
			get{ return scriptType;}
		}

		public string FileName
		{
			get{ return fileName;}
		}
		
		int version;
		ScriptType scriptType;
		string fileName;
		int order;


		#region IComparable Members

		/// <summary>
		/// Orders by version, then by script type, then by order. Comparing with a non-Script
		/// throws, so mixed lists cannot be sorted.
		/// </summary>
		public int CompareTo(object obj)
		{
			if (!(obj is Script))
				throw new Exception("Object not script type");


			Script otherScript = (Script)obj;

            
			// cas 1 - les versions sont identique, compare le type des scripts
			if (this.version == otherScript.Version )
			{
				// meme type, compare l'ordre des scripts
				if (this.ScriptType == otherScript.ScriptType)
					return order.CompareTo(otherScript.order);

               // Enum comparison uses the numeric values, so within one version Create (1) sorts
               // before Update (2), Always (3) and Mandatory (4).
               return 	this.ScriptType.CompareTo((object)otherScript.ScriptType);
			}
	
			
			// cas 2 - les versions sont differentes, compare les versions
			return version.CompareTo(otherScript.Version);

		}

		#endregion
	}
}
