/*
 * Packs login details into one separated string and passes it to Encrypter.Encrypt for use in a
 * URL. DeserializeCredentials reverses this, and its split order matches the Attibutes enum.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Web;

namespace Torrira.Util
{
	/// <summary>
	/// A Url builder that wraps login credentials in a string for obfuscation.
	/// </summary>
	public class UrlCredentialBuilder
	{
		/// <summary>
		/// Use SerializeCredentials to pass login credentials via a url.
        /// UserName
        /// Password
        /// Context
        /// Product
        /// Language
        /// TimeZone
        /// 
        /// throws Exception
		/// </summary>
		public static String SerializeCredentials(String _userName, String _password, String _product, String _context, String _language, String _timeZone)
		{
            if (String.IsNullOrEmpty(_userName))
            {
                throw new Exception("_userName cannot be null or empty");
            }
            if (String.IsNullOrEmpty(_context))
            {
                throw new Exception("_context cannot be null or empty");
            }
            if (String.IsNullOrEmpty(_language))
            {
                throw new Exception("_language cannot be null or empty");
            }
            if (String.IsNullOrEmpty(_timeZone))
            {
                throw new Exception("_timeZone cannot be null or empty");
            }

			// Fields are joined as context, product, user name, upper-cased language and time
			// zone, with a single-character separator made from byte 1. Product and password are
			// not validated.
			string s = String.Format("{1}{0}{2}{0}{3}{0}{4}{0}{5}", new object[] {
				Encoding.UTF8.GetString(new byte[] { 1 }), 
				_context, 
				_product, 
				_userName, 
				_language.ToUpper(),
				_timeZone});
			// A null password passes this test and appends a separator with nothing after it. Only
			// an empty string leaves the password out, giving five parts instead of six.
			if (_password != "")
			{
				s += String.Format("{0}{1}", Encoding.UTF8.GetString(new byte[] { 1 }), _password);
			}
			return Encrypter.Encrypt(s);
		}

		
		public static string[] DeserializeCredentials(string _inData)
		{
			if (_inData == null || _inData.Length == 0)
			{
				return null;
			}
			
			_inData = ConvertHttpSpecialCharacters(_inData);
			// The split parts are indexed as in Attibutes, from Context at 0 through Password at
			// 5.
			return Encrypter.Decrypt(_inData).Split(Encoding.UTF8.GetString(new byte[] { 1 }).ToCharArray());
		}

		/// <summary>
		/// After standard unescaping, any remaining listed percent escapes are decoded once more,
		/// matched case-insensitively, so double-encoded "%252B" becomes "%2B" and then "+".
		/// Unlisted escapes are kept in upper case.
		/// </summary>
		private static String ConvertHttpSpecialCharacters(String _sIn)
		{
			_sIn = Uri.UnescapeDataString(_sIn);
			String up = _sIn.ToUpper();
			int ix = -1;
			
			while ((ix = up.IndexOf('%', ix + 1)) != -1)
			{
				String pfx = _sIn.Substring(0, ix);
				String sfx = _sIn.Substring(ix + 3);
				
				String cnv = String.Empty;
				String pct = up.Substring(ix, 3);
				cnv = pct; 
				if (pct == "%2B") { cnv = "+"; }
				else if (pct == "%2F") { cnv = "/"; }
				else if (pct == "%3F") { cnv = "?"; }
				else if (pct == "%25") { cnv = "%"; }
				else if (pct == "%23") { cnv = "#"; }
				else if(pct == "%26") { cnv = "%"; }
				else if(pct == "%3D") { cnv = "="; }

				_sIn = pfx + cnv + sfx;
				up = _sIn.ToUpper();
			}
			
			return _sIn;
		}
		
		public enum Attibutes : int { Context, Product, UserName, Language,TimeZone, Password }
	}
}
