/*
 * Normalizes language IDs to a four-character upper-case form, and returns null for null input or
 * any length other than two or four.
 */
using System;



namespace Torrira.Resources.ResourceManager
{
	public class Tools
	{
		private Tools()
		{
		}

		private static bool IsLanguageIDValide(string _languageID)
		{
			if(_languageID == null || (_languageID.Length != 4 && _languageID.Length != 2))
			{
				return false;
			}
			return true;
		}

		public static string NormalizeLanguageID(string _languageID)
		{
			if(!IsLanguageIDValide(_languageID))
			{
				return null;
			}
			if(_languageID.Length == 2)
			{
				// Two-character codes get "00" appended, so "en" becomes "EN00".
				_languageID += "00";
				return _languageID.ToUpper();
			}
			return _languageID.ToUpper();
		}

	}
}
