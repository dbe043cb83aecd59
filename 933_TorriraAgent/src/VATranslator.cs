/*
 * Translates ##token## markers in HTML text, either through an XML resource file or through
 * Resources.Translator.Translator, chosen once in the constructor. In XML mode, ReplaceAll scans
 * for delimiter pairs and checks the text between them against a token pattern. It then swaps each
 * whole marker for the value from GetResourceWithDelimitor, which opens and loads the resource
 * file on every lookup and falls back to the bare token name.
 */
using System;
using System.Collections;
using System.Xml;

using System.Text.RegularExpressions;
using Torrira.Common.Logging;
namespace Torrira.Agent
{
	public class VATranslator
	{
		private string cnxString ;
		const Int32 NPOS = -1 ;                      
		const string RESOURCE_DELIMITOR = "##" ;
		const string RESOURCE_DELIMITOR_2 = "%23%23" ; 
		Regex regExValidateToken ;
		Hashtable hashResources ;
		Resources.Translator.Translator translator ;
		private bool useXmlLingFile ;

		public VATranslator(string _cnxString,bool _useXmlLinguisticFile)
		{
			cnxString = _cnxString ; 
			// A token must begin with an ASCII letter or digit and continue with letters, digits
			// or underscores.
			regExValidateToken = new Regex(@"^([A-Z]|[a-z]|[0-9])(([A-Z])*(([a-z])*([0-9])*(_)*))+$") ;
            hashResources = new Hashtable();
			// Only one of the two is set: in XML mode translator stays null, otherwise
			// useXmlLingFile stays false.
			if(_useXmlLinguisticFile == true)
			{
				this.useXmlLingFile = _useXmlLinguisticFile ;
			}
			else
			{
				this.translator = new Torrira.Resources.Translator.Translator(_cnxString) ;
			}
		}

		public string ConnectionString
		{
			get{ return cnxString ;}
			// Setting this does not rebuild the translator, which received its connection string
			// in the constructor.
			set{cnxString = value ;} 
		}

		public string GetStringTranslated(string _htmlBeforeRender, string _language) 
		{
            if (this.useXmlLingFile == true)
            {
                return ReplaceAll(_htmlBeforeRender, _language, RESOURCE_DELIMITOR);
            }
            else
            {
                return translator.GetStringTranslated(_htmlBeforeRender, _language);
            }
		}

		private string ReplaceAll(string _value, string _language, string _delimitor)
		{
			int startIndex = _value.IndexOf(_delimitor);
			int endIndex = -1 ;
			while(startIndex != NPOS)
			{
				// The search for the closing delimiter starts one past the opening one. With no
				// closing delimiter the loop stops and the rest of the text is left untouched.
				endIndex = _value.IndexOf(_delimitor, startIndex+1);
				
                if(endIndex < 0 || endIndex < startIndex)
                {
                    break ;
                }

                if(endIndex != NPOS)
				{
					// Example: in "Hi ##PH_Title## x", start is 3 and end is 13, giving the
					// 12-character marker "##PH_Title##" and the token "PH_Title".
					string foundInputToTranslate = _value.Substring(startIndex, endIndex-startIndex+_delimitor.Length) ;

					// When the pair is empty, or the token fails the pattern, the closing
					// delimiter is treated as the next opening one.
					if( foundInputToTranslate.Length <= _delimitor.Length*2)
					{	startIndex = endIndex ;	 continue; }

					string tokenResource = foundInputToTranslate.Substring(_delimitor.Length, foundInputToTranslate.Length-_delimitor.Length*2) ;
					if(!regExValidateToken.IsMatch(tokenResource))
					{	startIndex = endIndex ;	 continue; }
					string translatedValue = GetResourceWithDelimitor(foundInputToTranslate, _language, _delimitor);
					// Replace swaps every occurrence of the marker in the text, not only this one.
					_value = _value.Replace(foundInputToTranslate, translatedValue);
					if(translatedValue.Length < foundInputToTranslate.Length &&  endIndex != NPOS)
					{
						// If "##PH_Title##" becomes "Welcome", delta is 5 and endIndex moves from
						// 13 to 8, inside the inserted text, so the next search starts at 9.
						int delta = foundInputToTranslate.Length - translatedValue.Length ;
						if(endIndex - delta > 0)
						{
							endIndex = endIndex - delta ;
						}
					}

				}
				
				if(endIndex + 1 >= _value.Length)
                {	break ; }
                startIndex = _value.IndexOf(_delimitor, endIndex+1);
			}
			return _value ;
		}
		
		private string NormalizeLanguage(string _language)
		{
			// Example: "en" becomes "EN00". Codes of four or more characters are only upper-cased.
			while(_language.Length < 4 )
			{
				_language = _language + "0" ;
			}
			return _language.ToUpper() ;
		}

		/// <summary>
		/// Looks up Torrira/&lt;token&gt;/&lt;language&gt; in the resource file; on a missing
		/// entry or any error the bare token name is returned, never null.
		/// </summary>
		private string GetResourceWithDelimitor(string _ressourceName, string _language, string _delimitor)
		{
			string sResModule = null;
			string sXmlPath = null;
			XmlNodeList xnlList = null;
			XmlTextReader reader = null ;

            try
			{
				// LOAD XML RESOURCE FILE
				reader = new XmlTextReader(Global.GetResourcesPath());
				reader.XmlResolver = null;
				reader.WhitespaceHandling = WhitespaceHandling.None;
				reader.MoveToContent();
				XmlDocument xnDoc = new XmlDocument();
				xnDoc.Load(reader);

				if(_ressourceName == null) _ressourceName = String.Empty ;
				if(_language == null) _language = "EN" ;
				if(_delimitor == null) _delimitor = RESOURCE_DELIMITOR ;

				// Trim removes every leading and trailing delimiter character, so "##PH_Title##"
				// becomes "PH_Title".
				_ressourceName = _ressourceName.Trim(_delimitor.ToCharArray()) ;
				_language = NormalizeLanguage(_language);
			
				// For token PH_Title and language "en" the path is Torrira/PH_Title/EN00, and the
				// text of the first matching node is used.
				sXmlPath = "Torrira/" + _ressourceName + "/" + _language;
				xnlList = xnDoc.SelectNodes(sXmlPath);
				if(xnlList != null && xnlList.Count > 0)
				{
					sResModule = xnlList[0].InnerText;
				}
			}
			catch(Exception e)
			{	
				// The agent's name and id are added to the log line only when UserId is above 0.
				if(UserSession.UsrSession.loginSession.UserId > 0)
				{
					VxLogger.Instance.LogError(string.Format("[Agent '{0}' (Id: {1})]  |VATranslator.GetResourceWithDelimitor - Got exception: {2}.", UserSession.UsrSession.loginSession.UserName, UserSession.UsrSession.loginSession.UserId, e.ToString()));
				}
				else
				{
					VxLogger.Instance.LogError("VATranslator.GetResourceWithDelimitor - Got exception: " + e.ToString());
				}
				
				sResModule = null;
			}
			finally
			{
				if (reader != null)
					reader.Close();
			}

			if(sResModule == null)
			{
				sResModule = _ressourceName ;
			}

			return (sResModule) ;
		}
	}
}
