/*
 * One licensed feature: a type code, an enabled flag and an encrypted Data payload, linked to its
 * License with the same two-way fixup as the email child rows. FeatureTypeEnum gives a typed view
 * of the byte code. FeatureData decrypts Data with the client license key and vector and parses
 * the result as JSON into a LicenseFeatureDTO. RecordId exposes Id as a string for auditing.
 */
namespace Evsano.Model.ClientDatabase
{
    using Evsano.API.Client.DTO;
    using Evsano.API.Enums.Client;
    using Evsano.API.Interfaces;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;
    using Torrira.Util;

    [DataContract]
    public partial class Feature : IAuditable
    {
        [DataMember]
        private int _licenseId;
        private License _license;
        /// <summary>
        /// Cache behind FeatureData; it is not a data member, so it starts empty after
        /// deserialization and is rebuilt on first read.
        /// </summary>
        private LicenseFeatureDTO featureData;

        [DataMember]
        public virtual int Id { get; set; }
        [DataMember]
        public virtual byte FeatureType { get; set; }
        [DataMember]
        public virtual bool IsEnabled { get; set; }

        public virtual int LicenseId
        {
            get { return _licenseId; }
            set
            {
                if (_licenseId != value)
                {
                    // A key that disagrees with a loaded License clears the reference, which also
                    // removes this feature from that license's Features.
                    if (this.License != null && this.License.Id != value)
                    {
                        this.License = null;
                    }
                    _licenseId = value;
                }
            }
        }

        [DataMember]
        public virtual string Data { get; set; }

        public virtual License License
        {
            get
            {
                return _license;
            }
            set
            {
                if (!ReferenceEquals(_license, value))
                {
                    var previousValue = _license;
                    _license = value;
                    FixupLicense(previousValue);
                }
            }
        }

        /// <summary>
        /// LicenseId is an int and no branch handles a null License, so unlinking keeps the old
        /// key.
        /// </summary>
        private void FixupLicense(License previousValue)
        {
            if (previousValue != null && previousValue.Features.Contains(this))
            {
                previousValue.Features.Remove(this);
            }

            if (this.License != null)
            {
                if (!this.License.Features.Contains(this))
                {
                    this.License.Features.Add(this);
                }
                if (LicenseId != this.License.Id)
                {
                    LicenseId = this.License.Id;
                }
            }
        }

        public FeatureType FeatureTypeEnum
        {
            get
            {
                // Casts straight through, so a stored byte with no matching enum member still
                // comes back as that numeric value.
                return (FeatureType)this.FeatureType;
            }
            set
            {
                this.FeatureType = (byte)value;
            }
        }

        public LicenseFeatureDTO FeatureData
        {
            get
            {
                // Decrypts and parses only on first read and caches the result, so setting Data
                // afterwards does not refresh it. If parsing yields null, the cache stays empty
                // and the next read decrypts again.
                return featureData ?? (featureData = JsonConvert.DeserializeObject<LicenseFeatureDTO>(Encrypter.Decrypt(this.Data, EvsanoDatabase.ClientLicenseKeys.ENCRYPTION_KEY, EvsanoDatabase.ClientLicenseKeys.ENCRYPTION_VECTOR)));
            }
        }

        public string RecordId => Id.ToString();
    }
}
