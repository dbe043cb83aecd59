/*
 * Holds a stored license whose content sits in Value as encrypted text. ClientLicense decrypts
 * that text with the ClientLicenseKeys values and parses the result as JSON into a ClientLicense
 * on first read.
 */
using System;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;

namespace Evsano.Model.EvsanoDatabase
{
    using Evsano.API.Client;
    using Newtonsoft.Json;
    using Torrira.Util;

    [DataContract(IsReference = true)]
    [Serializable()]
    public class License
    {
        #region Primitive Properties

        [DataMember]
        public virtual int Id
        {
            get;
            set;
        }

        [DataMember]
        public virtual string CustomerName
        {
            get;
            set;
        }

        [DataMember]
        public virtual string RequestToken
        {
            get;
            set;
        }

        [DataMember]
        public virtual System.DateTime CreatedDate
        {
            get;
            set;
        }

        [DataMember]
        public virtual System.DateTime ExpirationDate
        {
            get;
            set;
        }

        [DataMember]
        public virtual string Value
        {
            get;
            set;
        }

        #endregion

        private ClientLicense clientLicense = null;
        public ClientLicense ClientLicense
        {
            get
            {
                // Decoded only on the first read and cached in the field above; later reads return
                // that object without looking at Value again.
                if (clientLicense == null)
                    clientLicense = JsonConvert.DeserializeObject<ClientLicense>(Encrypter.Decrypt(this.Value, ClientLicenseKeys.ENCRYPTION_KEY, ClientLicenseKeys.ENCRYPTION_VECTOR));
                return clientLicense;
            }
        }

        public DateTime? ExpirationDateDisplay
        {
            // The date part of DateTime.MaxValue marks a license without expiry and is shown as
            // null; any other ExpirationDate is returned as it is.
            get { return ExpirationDate == DateTime.MaxValue.Date ? null : (DateTime?)ExpirationDate; }
            set { }
        }

	}
}
