/*
 * Static helpers that undo MIME transfer encodings. DecodeMessage and DecodeAttachment turn
 * quoted-printable or base64 text into a string or bytes, and DecodeName unwraps an encoded-word
 * value and then strips the characters listed in ReplaceInvalidChars. The two decode methods log
 * errors instead of throwing them.
 */
using System;
using System.Text;
using Torrira.Diagnostic;

namespace Torrira.EmailManagement.Business.Protocols.Mime
{
	public class MimeEncoding
	{
        /// <summary>
        /// Quoted-printable wins when both flags are set, and newlines are stripped before base64
        /// decoding; if neither flag is set, or decoding fails, the input text is returned
        /// unchanged.
        /// </summary>
        public static string DecodeMessage(string _textMessage,bool _isQuotedPrintable,bool _isBase64,string _charSet)
		{
			try
			{
				if(_isQuotedPrintable)
				{
                    return QuotedPrintable.Decode(_textMessage);
				}
				else if(_isBase64)
				{
					if(string.Compare(_charSet,"utf-7",true)==0)
					{
						return Encoding.Default.GetString(Convert.FromBase64String(_textMessage.Replace("\n","")));
					}
					else if(string.Compare(_charSet,"utf-8",true)==0)
					{
                        return Encoding.Default.GetString(Convert.FromBase64String(_textMessage.Replace("\n","")));
					}
					else if(string.Compare(_charSet,"utf-16",true)==0)
					{	
						return Encoding.Default.GetString(Convert.FromBase64String(_textMessage.Replace("\n","")));
					}
					else if(string.Compare(_charSet,"utf-32",true)==0)
					{
                        return Encoding.Default.GetString(Convert.FromBase64String(_textMessage.Replace("\n","")));
					}
					else
					{
						return Encoding.Default.GetString(Convert.FromBase64String(_textMessage.Replace("\n","")));
					}
				}
			}
			catch(Exception Ex)
			{
				Logger.Error(Ex);
			}

			return _textMessage;
		}

		/// <summary>
		/// Unlike DecodeMessage, base64 is checked first here; plain text becomes ASCII bytes with
		/// newlines removed, and a failure returns null.
		/// </summary>
		public static byte[] DecodeAttachment(string _textData,bool _isQuotedPrintable,bool _isBase64)
		{
			byte[] buffer=null;
			try
			{
				if (_isBase64)
				{
					buffer = Convert.FromBase64String(_textData.Replace("\n", ""));
				}
				else if(_isQuotedPrintable)
				{
					buffer = Encoding.ASCII.GetBytes(QuotedPrintable.Decode(_textData));
				}
				else
				{
					buffer = Encoding.ASCII.GetBytes(_textData.Replace("\n",""));
				}
			}
			catch(Exception Ex)
			{
				Logger.Error(Ex);
			}

			return buffer;
		}

		/// <summary>
		/// Handles a whole encoded word of the form =?charset?Q?text?= or =?charset?B?text?=. The
		/// substring starts after the 3-character marker and drops the trailing '?=', e.g.
		/// '=?utf-8?B?xxxx?=' (16 chars, marker at index 7) keeps 16-7-5 = 4 chars from index 10.
		/// Base64 payloads are read as UTF-8 whatever the charset, and input not wrapped in =? and
		/// ?= is only cleaned.
		/// </summary>
		public static string DecodeName(string _input)
		{
			string val=_input.Trim();

			if(_input.StartsWith("=?") && _input.EndsWith("?="))
			{
				if(val.IndexOf("?Q?")!=-1)
				{
					val=val.Substring(val.IndexOf("?Q?")+3,val.Length-val.IndexOf("?Q?")-5);
					val=QuotedPrintable.Decode(val);
				}
				if(val.IndexOf("?B?")!=-1)
				{
					val=val.Substring(val.IndexOf("?B?")+3,val.Length-val.IndexOf("?B?")-5);
                    val = Encoding.UTF8.GetString(Convert.FromBase64String(val));
				}
			}

			return ReplaceInvalidChars(val);
		}

		/// <summary>
		/// Spaces become underscores, and each listed punctuation mark and accented letter is
		/// deleted; the final Trim only affects whitespace other than spaces, which are already
		/// replaced.
		/// </summary>
		public static string ReplaceInvalidChars(string _input)
		{
			return _input.Replace(" ","_").Replace("!","").Replace("%","").Replace("*","")
				.Replace("'","").Replace("&","").Replace("?","").Replace("#","")
				.Replace("=","").Replace("+","").Replace("|","").Replace("<","")
				.Replace(">","").Replace(":","").Replace(";","").Replace(",","")
				.Replace("\\","").Replace("/","").Replace("~","").Replace("(","")
				.Replace(")","").Replace("é","").Replace("è","").Replace("û","")
				.Replace("ç","").Trim();
		}
	}
}
