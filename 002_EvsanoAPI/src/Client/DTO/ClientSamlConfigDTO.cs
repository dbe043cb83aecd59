/*
 * Holds a client's SAML settings: metadata loading, certificate validation, binding and signing
 * choices, sign-in and sign-out addresses, entity ids for both sides, the attributes to read, and
 * optional signing certificate store details.
 */
using Evsano.API.Enums.Settings;
using System.ComponentModel.DataAnnotations;

namespace Evsano.API.Client.DTO
{
    public class ClientSamlConfigDTO
    {
        [Required]
        public bool LoadMetadata { get; set; } = true;

        /// <summary>
        /// ValidateCertificates and the other flags start as false.
        /// </summary>
        public bool ValidateCertificates { get; set; }

        public string MetadataLocation { get; set; }


        [Required]
        public bool AllowUnsolicitedAuthnResponse { get; set; }

        public SamlHttpBinding HttpBinding { get; set; }

        public SamlSigningBehavior SigningBehavior { get; set; }

        public SamlSigningAlgorithm SigningAlgorithm { get; set; }

        public string SignInUrl { get; set; }

        public string SignOutUrl { get; set; }

        public string SpEntityId { get; set; }

        public string IdPEntityId { get; set; }

        public string ValidationCertificate { get; set; }

        public string UserIdAttribute { get; set; }

        public string ContextAttribute { get; set; }

        public bool OverrideSigningCertificateSettings { get; set; }

        public string SigningCertificateSerialNumber { get; set; }

        public string SigningCertificateStoreName { get; set; }

        public string SigningCertificateStoreLocation { get; set; }


    }
}
