/*
 * Builds the Sustainsys.Saml2 Options for one client, combining the shared service-provider
 * settings with that client's identity-provider record. GetClientOptions creates the SP options,
 * attaches a signing certificate from either the client's record or the application configuration,
 * and then registers a single identity provider with its URLs, binding, signing rules, optional
 * validation key and metadata settings. Small private switch methods map the application's SAML
 * enums onto the library's binding types, signing behaviours and XML Signature algorithm
 * identifiers.
 */
using Evsano.API.Client.DTO;
using Evsano.API.DTO;
using Evsano.API.Enums.Settings;
using Evsano.Data;
using Evsano.Data.Saml2;
using Evsano.Framework.Configuration;
using System;
using System.Security.Cryptography.X509Certificates;
using Sustainsys.Saml2;
using Sustainsys.Saml2.Configuration;
using Sustainsys.Saml2.Metadata;

namespace TelvoTia.Helpers
{
    /// <summary>
    /// Helper for common SAML 2.0 operations
    /// </summary>
    public class SAMLHelper
    {
        #region Methods

        /// <summary>
        /// get the SAML Options based on the configuration of this SP and the IdP it is communicating with
        /// </summary>
        /// <param name="clientConfig"></param>
        /// <param name="spConfig"></param>
        /// <returns></returns>
        public static Options GetClientOptions(ClientSamlConfigDTO clientConfig, ServiceProviderSamlConfigDTO spConfig)
        {
            // Defaults to the shared Audience. A non-blank SpEntityId on the client replaces it,
            // so each client can present its own SP identity.
            var entityId = new EntityId(spConfig.Audience);
            if (!string.IsNullOrWhiteSpace(clientConfig.SpEntityId))
            {
                entityId = new EntityId(clientConfig.SpEntityId);
            }
            // new Uri throws when ReturnUrl is not a valid absolute URI. The client's algorithm is
            // used both for outgoing signatures and as the weakest algorithm accepted on incoming
            // ones.
            SPOptions spOption = new SPOptions
            {
                Logger = new Saml2LoggerAdapter(), // A logger that integrates with the application's logging.
                EntityId = entityId,
                ModulePath = spConfig.ModulePath,
                ReturnUrl = new Uri(spConfig.ReturnUrl),
                ValidateCertificates = clientConfig.ValidateCertificates,
                AuthenticateRequestSigningBehavior = GetSigningBehavior(clientConfig.SigningBehavior),
                OutboundSigningAlgorithm = GetSigningAlgorithm(clientConfig.SigningAlgorithm),
                MinIncomingSigningAlgorithm = GetSigningAlgorithm(clientConfig.SigningAlgorithm),
            };

            // Either overload adds nothing when the serial number is empty, the store name does
            // not parse, or no certificate matches. The options are still returned, just without a
            // service certificate.
            if (clientConfig.OverrideSigningCertificateSettings)
            {
                AddServiceProviderCertificate(clientConfig, spOption);
            }
            else
            {
                AddServiceProviderCertificate(spOption);
            }

            // SignInUrl must be a valid absolute URI, while an empty SignOutUrl leaves single
            // logout unset.
            var idp = new IdentityProvider(new EntityId(clientConfig.IdPEntityId), spOption)
            {
                AllowUnsolicitedAuthnResponse = clientConfig.AllowUnsolicitedAuthnResponse,
                SingleSignOnServiceUrl = new Uri(clientConfig.SignInUrl),
                SingleLogoutServiceUrl = String.IsNullOrEmpty(clientConfig.SignOutUrl) ? null : new Uri(clientConfig.SignOutUrl),
                Binding = GetSaml2BindingType(clientConfig.HttpBinding),
                OutboundSigningAlgorithm = GetSigningAlgorithm(clientConfig.SigningAlgorithm),
            };

            // Only SignAndVerifyIdPSignature marks the IdP as wanting signed requests, which pairs
            // with SigningBehavior.Always from GetSigningBehavior.
            if (clientConfig.SigningBehavior == SamlSigningBehavior.SignAndVerifyIdPSignature)
            {
                idp.WantAuthnRequestsSigned = true;
            }

            if (!string.IsNullOrWhiteSpace(clientConfig.ValidationCertificate))
            {
                // ValidationCertificate holds the raw certificate bytes as base64. Invalid base64
                // makes Convert throw a FormatException.
                var certificate = new X509Certificate2(Convert.FromBase64String(clientConfig.ValidationCertificate));
                idp.SigningKeys.AddConfiguredKey(certificate);
            }

            // Metadata is loaded only when the flag and a non-blank location are both set. A
            // location without the flag is ignored.
            if (clientConfig.LoadMetadata && !string.IsNullOrWhiteSpace(clientConfig.MetadataLocation))
            {
                idp.LoadMetadata = true;
                idp.MetadataLocation = clientConfig.MetadataLocation;
            }

            var options = new Options(spOption);
            options.IdentityProviders.Add(idp);
            // Returns false for any user agent, so the library never adds SameSite=None to its
            // cookies.
            options.Notifications.EmitSameSiteNone = (string _) => false; //Disable SAME Site

            return options;
        }

        /// <summary>
        /// Adds system service provider certificate to sp options based on web.config
        /// </summary>
        /// <param name="spOptions"></param>
        private static void AddServiceProviderCertificate(SPOptions spOptions)
        {
            // Store name and location are enum names read from application configuration. A
            // missing or unparsable location falls back to LocalMachine, but a bad store name
            // skips the certificate entirely.
            X509Certificate2 serviceCertificate;
            var serialNumber = ConfigManager.ApplicationConfig.GetString("SAMLSpCertificateSerialNumber");
            if (!string.IsNullOrEmpty(serialNumber)
                && Enum.TryParse(ConfigManager.ApplicationConfig.GetString("SAMLSpCertificateStoreName"), out StoreName storeName))
            {
                if (!Enum.TryParse(ConfigManager.ApplicationConfig.GetString("SAMLSpCertificateStoreLocation"), out StoreLocation storeLocation))
                {
                    storeLocation = StoreLocation.LocalMachine;
                }
                using (X509Store certificateStore = new X509Store(storeName, storeLocation))
                {
                    certificateStore.Open(OpenFlags.ReadOnly);
                    // validOnly is false, so expired or untrusted certificates also match. When
                    // several share the serial number, the first one is used.
                    var serviceCertificates = certificateStore.Certificates.Find(X509FindType.FindBySerialNumber, serialNumber, false);
                    if (serviceCertificates.Count > 0)
                    {
                        serviceCertificate = serviceCertificates[0];
                        spOptions.ServiceCertificates.Add(serviceCertificate);
                    }
                }
            }
        }

        /// <summary>
        /// Adds client service provider certificate to sp options based on Client DB configuration table
        /// </summary>
        /// <param name="clientConfig"></param>
        /// <param name="spOptions"></param>
        private static void AddServiceProviderCertificate(ClientSamlConfigDTO clientConfig, SPOptions spOptions)
        {
            // Mirrors the configuration-based overload, but takes the serial number and store from
            // the client record, so each client can sign with its own certificate.
            X509Certificate2 serviceCertificate;
            var serialNumber = clientConfig.SigningCertificateSerialNumber;
            if (!string.IsNullOrEmpty(serialNumber)
                && Enum.TryParse(clientConfig.SigningCertificateStoreName, out StoreName storeName))
            {
                if (!Enum.TryParse(clientConfig.SigningCertificateStoreLocation, out StoreLocation storeLocation))
                {
                    storeLocation = StoreLocation.LocalMachine;
                }
                using (X509Store certificateStore = new X509Store(storeName, storeLocation))
                {
                    certificateStore.Open(OpenFlags.ReadOnly);
                    var serviceCertificates = certificateStore.Certificates.Find(X509FindType.FindBySerialNumber, serialNumber, false);
                    if (serviceCertificates.Count > 0)
                    {
                        serviceCertificate = serviceCertificates[0];
                        spOptions.ServiceCertificates.Add(serviceCertificate);
                    }
                }
            }
        }

        /// <summary>
        /// converts saml http binding type enum from the database to the appropriate <see cref="Sustainsys.Saml2.WebSso.Saml2BindingType"/>
        /// </summary>
        /// <param name="samlHttpBinding">http binding type selected for this client</param>
        /// <returns>HTTP binding type for sustainsys</returns>
        private static Sustainsys.Saml2.WebSso.Saml2BindingType GetSaml2BindingType(SamlHttpBinding samlHttpBinding)
        {
            // Unknown values fall back to HttpRedirect, the same as the explicit redirect case.
            switch (samlHttpBinding)
            {
                case SamlHttpBinding.HttpRedirect:
                    return Sustainsys.Saml2.WebSso.Saml2BindingType.HttpRedirect;
                case SamlHttpBinding.HttpPost:
                    return Sustainsys.Saml2.WebSso.Saml2BindingType.HttpPost;
                default:
                    return Sustainsys.Saml2.WebSso.Saml2BindingType.HttpRedirect;
            }
        }

        /// <summary>
        /// Maps the stored option to the library's request-signing behaviour. Any value other than
        /// the two named cases signs only when the IdP asks for signed requests.
        /// </summary>
        private static SigningBehavior GetSigningBehavior(SamlSigningBehavior signingBehavior)
        {
            switch (signingBehavior)
            {
                case SamlSigningBehavior.SignAndVerifyIdPSignature:
                    return SigningBehavior.Always;
                case SamlSigningBehavior.Never:
                    return SigningBehavior.Never;
                default: //SamlSigningBehavior.IfIdPWantsAuthnRequestsSigned
                    return SigningBehavior.IfIdpWantAuthnRequestsSigned;
            }
        }

        /// <summary>
        /// Returns XML Signature algorithm identifier strings. Unrecognized values fall back to
        /// RSA-SHA256, the same as the explicit SHA-256 case.
        /// </summary>
        private static string GetSigningAlgorithm(SamlSigningAlgorithm signingAlgorithm)
        {
            switch (signingAlgorithm)
            {
                case SamlSigningAlgorithm.RSA_SHA256:
                    return "http://www.w3.org/2001/04/xmldsig-more#rsa-sha256";
                case SamlSigningAlgorithm.RSA_SHA384:
                    return "http://www.w3.org/2001/04/xmldsig-more#rsa-sha384";
                case SamlSigningAlgorithm.RSA_SHA512:
                    return "http://www.w3.org/2001/04/xmldsig-more#rsa-sha512";
                case SamlSigningAlgorithm.RSA_SHA1:
                    return "http://www.w3.org/2000/09/xmldsig#rsa-sha1";
                default:
                    return "http://www.w3.org/2001/04/xmldsig-more#rsa-sha256";
            }
        }
        #endregion Methods
    }
}
