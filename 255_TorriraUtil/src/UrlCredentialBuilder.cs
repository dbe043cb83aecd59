/*
 * Packs login details into one delimited string, encrypts it through Encrypter and encodes it for
 * use in a URL, then reverses that on the way back. Both SerializeCredentials overloads join the
 * fields in a fixed order with a single separator character built from byte 1.
 * DeserializeCredentials undoes the percent-escaping, decrypts with an optional key and vector,
 * and splits on the same separator. The result is read only by position, so the separator and
 * field order must match on both sides.
 */
using System;
using System.Text;
using System.Web;
using Torrira.Util;

namespace Torrira.Util
{
    public class UrlCredentialBuilder
    {
        /// <summary>
        /// Names the credential fields. Context to Password match positions 0 to 5 of the
        /// six-argument overload's output.
        /// </summary>
        public enum Attibutes
        {
            Context,
            Product,
            UserName,
            Language,
            TimeZone,
            Password,
            SessionId
        }

        #region Static Methods

        /// <summary>
        /// Serializes the credentials.
        /// </summary>
        /// <returns>Serialized Credentials as a string</returns>
        public static string SerializeCredentials(string _userName, string _password, string _product, string _context, string _language, string _timeZone)
        {
            // Product is not checked, so it may be empty and still takes up its position.
            if (string.IsNullOrEmpty(_userName))
            {
                throw (new Exception("_userName cannot be null or empty"));
            }
            if (string.IsNullOrEmpty(_context))
            {
                throw (new Exception("_context cannot be null or empty"));
            }
            if (string.IsNullOrEmpty(_language))
            {
                throw (new Exception("_language cannot be null or empty"));
            }
            if (string.IsNullOrEmpty(_timeZone))
            {
                throw (new Exception("_timeZone cannot be null or empty"));
            }

            // Fields go in the order context, product, user name, language in upper case, time
            // zone. For example "ctx","p","u","en","UTC" gives five fields with "EN" fourth.
            string outData = string.Format("{1}{0}{2}{0}{3}{0}{4}{0}{5}", Encoding.UTF8.GetString(new byte[] { 1 }), _context, _product, _userName, _language.ToUpper(), _timeZone);
            // The password is appended as a last field only when it is not equal to "". An empty
            // password therefore leaves five fields instead of six.
            if (_password != "")
            {
                outData += string.Format("{0}{1}", Encoding.UTF8.GetString(new byte[] { 1 }), _password);
            }
            // The encrypted text is HTML-encoded first and URL-encoded second.
            return HttpUtility.UrlEncode(HttpUtility.HtmlEncode(Encrypter.Encrypt(outData)));
        }

        /// <summary>
        /// Serializes the credentials.
        /// </summary>
        /// <param name="_userName">Name of the _user.</param>
        /// <param name="_password">The _password.</param>
        /// <param name="_product">The _product.</param>
        /// <param name="_context">The _context.</param>
        /// <param name="_language">The _language.</param>
        /// <param name="_timeZone">The _time zone.</param>
        /// <param name="_sessionId">The _session identifier.</param>
        /// <returns></returns>
        public static string SerializeCredentials(string _userName, string _password, string _product, string _context, string _language, string _timeZone, string _sessionId)
        {
            if (string.IsNullOrEmpty(_userName))
            {
                throw (new Exception("_userName cannot be null or empty"));
            }
            if (string.IsNullOrEmpty(_context))
            {
                throw (new Exception("_context cannot be null or empty"));
            }
            if (string.IsNullOrEmpty(_language))
            {
                throw (new Exception("_language cannot be null or empty"));
            }
            if (string.IsNullOrEmpty(_timeZone))
            {
                throw (new Exception("_timeZone cannot be null or empty"));
            }
            if (string.IsNullOrEmpty(_sessionId))
            {
                throw (new Exception("_sessionId cannot be null or empty"));
            }
            // Same layout as the shorter overload, with the session id added after the time zone.
            // This makes the password, when present, the seventh field.
            string outData = string.Format("{1}{0}{2}{0}{3}{0}{4}{0}{5}{0}{6}", Encoding.UTF8.GetString(new byte[] { 1 }), _context, _product, _userName, _language.ToUpper(), _timeZone, _sessionId);
            if (_password != "")
            {
                outData += string.Format("{0}{1}", Encoding.UTF8.GetString(new byte[] { 1 }), _password);
            }
            return HttpUtility.UrlEncode(HttpUtility.HtmlEncode(Encrypter.Encrypt(outData)));


        }

        /// <summary>
        /// Deserializes the credentials.
        /// </summary>
        /// <param name="_inData">The _in data.</param>
        /// <returns></returns>
        public static string[] DeserializeCredentials(string _inData, string _key = null, string _vector = null)
        {
            if (_inData != null)
            {
                // Both null and empty input return null rather than an empty array.
                if (_inData.Length == 0) return null;
                _inData = UrlCredentialBuilder.ConvertHttpSpecialCharacters(_inData);
                // Splitting on the separator character returns one element per field written by
                // SerializeCredentials.
                return Encrypter.Decrypt(_inData, _key, _vector).Split(Encoding.UTF8.GetString(new byte[] { 1 }).ToCharArray());
            }

            return null;
        }

        /// <summary>
        /// This will convert the %2B etc back to + etc
        /// </summary>
        /// <param name="_sIn"></param>
        /// <returns></returns>
        private static string ConvertHttpSpecialCharacters(string _sIn)
        {
            // Unescaping first and then scanning for '%' handles doubly encoded input. "a%252B"
            // becomes "a%2B" here and "a+" in the loop below.
            _sIn = System.Uri.UnescapeDataString(_sIn);
            // The upper-case copy lets "%2b" match "%2B". It is rebuilt after each replacement so
            // its indexes stay in line with _sIn.
            string sIn = _sIn.ToUpper();
            var searchStart = -1;
            // Each search starts one past the last '%' found, so a '%' produced from "%25" is not
            // scanned again.
            while ((searchStart = sIn.IndexOf('%', searchStart + 1)) != -1)
            {
                var pre = _sIn.Substring(0, searchStart);
                var post = _sIn.Substring(searchStart + 3);
                var c = string.Empty;

                string credit = sIn.Substring(searchStart, 3);

                // A code not in the list below is written back in its upper-case form.
                c = credit;

                if ("%2B" == credit)
                {
                    c = "+";
                }
                else if ("%2F" == credit)
                {
                    c = "/";
                }
                else if ("%3F" == credit)
                {
                    c = "?";
                }
                else if ("%25" == credit)
                {
                    c = "%";
                }
                else if ("%23" == credit)
                {
                    c = "#";
                }
                else if ("%26" == credit)
                {
                    c = "&";
                }
                else if ("%3D" == credit)
                {
                    c = "=";
                }

                _sIn = pre + c + post;
                sIn = _sIn.ToUpper();
            }
            return _sIn;
        }
        #endregion


    }
}
