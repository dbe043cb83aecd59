/*
 * Splits a URL into its base part and a table of query parameters, lets callers add or overwrite
 * parameters, and rebuilds the URL text on demand. The constructor parses the query once, and
 * SetParam and ToString then work only on the stored text and the parameter table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;


namespace Torrira.Util
{
    /// <summary>
    /// Refer this link to understand why to breakup URLs,http://www.ewsolutions.com/parisep.php/T53
    /// </summary>
    public class UrlBuilder
    {
        string originalUrl = "";
        /// <summary>
        /// Keyed by parameter name, so a name that repeats keeps only its last value.
        /// </summary>
        Dictionary<string, string> parameters = new Dictionary<string, string>();

        public UrlBuilder(string _url)
        {
            originalUrl = _url;
            Initialize(originalUrl);
        }

        #region Public Methods

        #region SetParam(string _paramName, string _paramValue)
        public void SetParam(string _paramName, string _paramValue)
        {
            parameters[_paramName] = _paramValue;
        } 
        #endregion

        public override string ToString()
        {
            // Everything after the first '?' is dropped here and replaced by the parameters from
            // the table.
            StringBuilder url = new StringBuilder(originalUrl.Split(new char[] { '?' })[0]);
            // The first parameter gets a '?' prefix and each later one gets '&'. An empty table
            // yields just the base part.
            string token = "?";
            foreach (var key in parameters.Keys)
            {
                url.Append(token + key + "=" + parameters[key]);
                token = "&";
            }
            return url.ToString();
        }

        #endregion

        #region Private Methods

        private void Initialize(string _url)
        {
            if (_url.Split(new char[] { '?' }).Length > 1)
            {
                // Only the text between the first and second '?' is read as the query.
                string[] urlParameters = _url.Split(new char[] { '?' })[1].Split(new char[] { '&' });
                foreach (string paramPair in urlParameters)
                {
                    string[] urlParam = paramPair.Split(new char[] { '=' });
                    // For "a=1&b" this stores a as "1" and b as "", because a pair without '='
                    // gets an empty value.
                    if (urlParam.Length > 1)
                    {
                        parameters[urlParam[0]] = urlParam[1];
                    }
                    else
                    {
                        parameters[urlParam[0]] = "";
                    }
                }
            }
        } 
        #endregion


    }
}
