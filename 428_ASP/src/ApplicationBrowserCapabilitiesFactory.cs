/*
 * Maps the page type to a session page-state compression adapter on every request, whatever the
 * headers say. DefaultProcessBrowsers hands off to one private matcher, which sets the adapter and
 * reports a match. Custom capabilities are left as they are, and the collection of matched headers
 * is left to the base class.
 */
using System;
using System.Web;
using System.Collections;
using System.Web.Configuration;
using System.Collections.Specialized;
using System.Collections.Generic;

namespace ASP
{
    public class ApplicationBrowserCapabilitiesFactory : System.Web.Configuration.BrowserCapabilitiesFactory {
        public override void ConfigureCustomCapabilities (System.Collections.Specialized.NameValueCollection headers, System.Web.HttpBrowserCapabilities browserCaps) {
            {
            }
        }
        
        /// <summary>
        /// ignoreApplicationBrowsers is never read, so the matcher runs on every call.
        /// </summary>
        protected override void DefaultProcessBrowsers (bool ignoreApplicationBrowsers, System.Collections.Specialized.NameValueCollection headers, System.Web.HttpBrowserCapabilities browserCaps) {
            DefaultrefbrowseridAProcess(headers, browserCaps);
        }
        
        private bool DefaultrefbrowseridAProcess (System.Collections.Specialized.NameValueCollection headers, System.Web.HttpBrowserCapabilities browserCaps) {
            bool defaultrefbrowseridAMouldMatch = false;
            System.Collections.IDictionary defaultrefbrowseridACapabilities = browserCaps.Capabilities;
            {
                // No header test comes before this assignment, so every request counts as a match.
                defaultrefbrowseridAMouldMatch = true;
                if ((defaultrefbrowseridAMouldMatch == true)) {
                    // This replaces any adapter already registered under the page type's
                    // assembly-qualified name, so pages render through the compression adapter.
                    browserCaps.Adapters[@"System.Web.UI.Page, System.Web, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a"] = @"Telerik.Web.UI.RadSessionPageStateCompression";
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// The matcher reads no headers, so nothing is added beyond what the base class collects.
        /// </summary>
        protected override void PopulateMatchedHeaders (System.Collections.IDictionary dictionary) {
            base.PopulateMatchedHeaders(dictionary);
        }
    }
}
