/*
 * Applies SAML-related startup settings: it sets the claim type that antiforgery tokens use to
 * identify a user, and attaches a logger adapter to the Sustainsys SAML options.
 */
using Evsano.Data.Saml2;
using System;
using System.Web.Helpers;
using Evsano.Framework.Configuration;
using Sustainsys.Saml2.Configuration;
using Torrira.Diagnostic;

namespace Torrira.S2
{
    public static class Saml2Config
    {
        public static void Register()
        {
            // The SurveyEngineSamlAttribute setting overrides the claim type, with the standard
            // name-identifier claim as the fallback.
            AntiForgeryConfig.UniqueClaimTypeIdentifier = ConfigManager.ApplicationConfig.GetString("SurveyEngineSamlAttribute", "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/nameidentifier");

            /* For testing and troubleshooting the SAML code. Not recommended for production. */
            /* See https://sustainsys.github.io/Saml2/2.2/logging */
            try
            {
                // Reading Options.FromConfiguration can throw when the SAML configuration cannot
                // be loaded; such a failure is logged and startup continues.
                Options.FromConfiguration.SPOptions.Logger = new Saml2LoggerAdapter();
            }
            catch (Exception exc)
            {
                Logger.Error(exc);
            }
        }
    }
}
