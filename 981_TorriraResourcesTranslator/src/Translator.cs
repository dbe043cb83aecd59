using System;
using System.Text.RegularExpressions;
using System.Collections;
using Torrira.Common.DataAccessLayer;
using Torrira.Common.Logging;

namespace Torrira.Resources.Translator
{
	/// <summary>
	//NOTE: C'est important de s'assurer que les ressources qui sont dans le resource file (.resx) existent dans la BD
	//		et vice et versa. sinon ceci peut conduire a des disparitions de texte lors de l'affichage.
	/// </summary>
	[Serializable]
	public class Translator
	{
		#region members

		string cnxString = null;
		const int NPOS = -1;

		const string RESOURCE_DELIMITOR = "##";
		const string RESOURCE_DELIMITOR_2 = "%23%23";

		Regex regExValidateToken = null;
		Hashtable hashResources = null;

		#endregion

		#region constructor

		/// <summary>
		/// Constructeur
		/// </summary>
		/// <param name="_cnxString">Connection string</param>
		public Translator(string _cnxString)
		{
			cnxString = _cnxString;
			// The name must start with a letter or digit and may contain only letters, digits and
			// underscores; anything else is left untranslated.
			regExValidateToken = new Regex(@"^([A-Z]|[a-z]|[0-9])(([A-Z])*(([a-z])*([0-9])*(_)*))+$");
			hashResources = new Hashtable();
		}
		#endregion

		#region properties

		/// <summary>
		/// Get/set de la cnx string utilisee par la classe
		/// </summary>
		public string ConnectionString
		{
			get { return cnxString; }
			set { cnxString = value; }
		}

		#endregion

		#region public methods

		/// <summary>
		/// Methode retournant une string dont les ressources ont ete traduites
		/// </summary>
		public string GetStringTranslated(string _htmlBeforeRender, string _language)
		{
			return ReplaceAll(_htmlBeforeRender, _language, RESOURCE_DELIMITOR);
		}
		#endregion

		#region private methods

		/// <summary>
		/// Methode retournant une string dont les ressources ont ete traduites
		/// </summary>
		private string ReplaceAll(string _value, string _language, string _delimitor)
		{
			int firstIndex = _value.IndexOf(_delimitor);
			int secondIndex = NPOS;

			while (firstIndex != NPOS)
			{
				secondIndex = _value.IndexOf(_delimitor, firstIndex + 1);

				if (secondIndex < 0 || secondIndex < firstIndex) break;

				if (secondIndex != NPOS)
				{
					// The slice spans both delimiters, e.g. "##Title##" at index 4 with the
					// closing "##" at 9 gives length 9-4+2 = 7... wait, "##Title##" is 9
					// characters: 9 = (11-4)+2 when the closing pair starts at 11.
					string stringToFind = _value.Substring(firstIndex, (secondIndex - firstIndex) + _delimitor.Length);

					if (stringToFind.Length > _delimitor.Length * 2)
					{
						string resourceName = stringToFind.Substring(_delimitor.Length, stringToFind.Length - _delimitor.Length * 2);
						if (regExValidateToken.IsMatch(resourceName))
						{
							string resource = GetResourceWithDelimitor(stringToFind, _language, _delimitor);
							// Replace swaps every occurrence of the token in the text, not only
							// this one, so repeated tokens are resolved by a single lookup.
							_value = _value.Replace(stringToFind, resource);
							// efface les charactere qui se retrouve en trop dans la chaine de sortie.
							if (resource.Length < stringToFind.Length && secondIndex != NPOS)
							{
								// Shrinking the text moves the closing delimiter left by the
								// length difference; without this the next search could start past
								// following tokens and skip them.
								int diff = stringToFind.Length - resource.Length;
                                if (secondIndex - diff > 0)
                                {
                                    secondIndex = secondIndex - diff;
                                }
							}

						}
						else
						{
							// When the name fails validation, the closing delimiter is reused as
							// the next opening one, so stray "##" pairs never swallow a real
							// token.
							firstIndex = secondIndex;
							continue;
						}
					}
					else
					{
						firstIndex = secondIndex;
						continue;
					}
				}

                if (secondIndex + 1 >= _value.Length)
                {
                    break;
                }

				firstIndex = _value.IndexOf(_delimitor, secondIndex + 1);

			}

			return _value;
		}

		/// <summary>
		/// Normalize a string so it is a 4-characters capital letters string
		/// </summary>
		private string NormalizeLanguage(string _language)
		{
			// Pads short codes with '0' to four characters, so "en" becomes "EN00"; longer codes
			// are kept whole.
			while (_language.Length < 4)
			{
				_language = _language + '0';
			}

			return _language.ToUpper();
		}

		/// <summary>
		/// Retourne une string correspondant a la 'value' associe a la 'key' passee en parametre.
		/// delimitors are included in the '_parameters' string 
		/// </summary>
		private string GetResourceWithDelimitor(string _ressourceName, string _language, string _delimitor)
		{
			string resource = null;
			VxDbClient vtcnx = null;
			string hashKey = null;

			try
			{
				if (_ressourceName == null)
					_ressourceName = string.Empty;

				if (_language == null)
					_language = "EN";

				if (_delimitor == null)
					_delimitor = RESOURCE_DELIMITOR;

				// Trim removes any leading or trailing '#' characters, not just the exact "##"
				// pair.
				_ressourceName = _ressourceName.Trim(_delimitor.ToCharArray());
				_language = NormalizeLanguage(_language);
                // The cache key joins name and normalized language, e.g. "Title" with "fr" gives
                // "TitleFR00".
                hashKey = _ressourceName + _language;

                if (hashResources.ContainsKey(hashKey))
				{
					resource = (string)hashResources[hashKey];
				}
				else
				{
					//Recuperer la valeur dans la BD
					string command = string.Format("SELECT [ResourceValue] FROM [LinguisticResources] WHERE [LanguageID]='{0}' AND [ResourceName]='{1}'", _language.Replace("'", "''"), _ressourceName.Replace("'", "''"));
					vtcnx = new VxDbClient(VxDbType.Sql, cnxString);
					object val = vtcnx.RetrieveScalar(command);

					if (val != null && val != DBNull.Value)
					{
                        resource = val.ToString();
                        // Only found values are cached; missing entries are queried again on every
                        // request.
                        hashResources.Add(hashKey, resource);
					}
					else if (String.Compare(_language, "EN00", true) != 0)
					{
						_language = "EN00";
						hashKey = _ressourceName + _language;
                        if (hashResources.ContainsKey(hashKey))
						{
							resource = (string)hashResources[hashKey];
						}
						else
						{
							command = string.Format("SELECT [ResourceValue] FROM [LinguisticResources] WHERE [LanguageID]='{0}' AND [ResourceName]='{1}'", _language, _ressourceName.Replace("'", "''"));
							vtcnx = new VxDbClient(VxDbType.Sql, cnxString);
							val = vtcnx.RetrieveScalar(command);

							if (val != null && val != DBNull.Value)
							{
                                resource = val.ToString();
                                hashResources.Add(hashKey, resource);
                            }
						}
					}
				}

			}
			catch (Exception _e)
			{
				VxLogger.Instance.LogError("GetResourceWithDelimitor exception: " + _e.ToString());
				// Any database error yields the bare token name below, so the page still renders
				// text.
				resource = null;
			}
			finally
			{
				if (vtcnx != null)
				{
					vtcnx.Dispose();
					vtcnx = null;
				}
			}

			// When neither language has an entry, the token name without delimiters is shown.
			if (resource == null)
				resource = _ressourceName;

			return resource;
		}
	}
	#endregion
}
