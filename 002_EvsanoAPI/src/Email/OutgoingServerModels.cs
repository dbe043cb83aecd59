/*
 * Holds one outgoing mail server setup, optionally tied to a client through a nullable ClientId;
 * the raw stored values (a byte server type, a nullable SSL flag and a nullable last connection
 * result) each have a getter that maps them to an enum, a plain bool or a resource label.
 */
using Evsano.API.DTO;
using Resources;
using System;

namespace Evsano.API.Email
{
    public class OutgoingMailDTO
    {
        public int Id { get; set; }

        [DataTableSearchable]
        public string Customer { get; set; }

        public int? ClientId { get; set; }

        [DataTableSearchable]
        public byte ServerType { get; set; }

        /// <summary>
        /// An unchecked cast: byte 2 gives ExchangeOnlineSMTP, and 3 or more gives an undefined
        /// enum value.
        /// </summary>
        public OutgoingServerType ServerTypeEnum
        {
            get
            {
                return ((OutgoingServerType)ServerType);
            }
        }

        [DataTableSearchable]
        public string ServerAddress { get; set; }

        public int? ServerPort { get; set; }

        public bool? UseSSL { get; set; }

        /// <summary>
        /// Null counts as false, so an unset SSL option reads as no SSL.
        /// </summary>
        public bool UseSSLValue
        {
            get
            {
                if(UseSSL != null)
                {
                    return (bool)UseSSL;
                }
                return false;
            }
        }

      
        [DataTableSearchable]
        public string Username { get; set; }

        public string TenantID { get; set; }

        public bool? LastConnectionStatus { get; set; }

        /// <summary>
        /// Null maps to Labels.None, false to Labels.Failed and true to Labels.Succeeded.
        /// </summary>
        public string LastConnectionStatusDisplay
        {
            get { 

                if (LastConnectionStatus != null)
                {
                    if (!LastConnectionStatus.Value)
                    {
                        return Labels.Failed;
                    }
                    return Labels.Succeeded;
                }
                return Labels.None;
            }
        }

        public DateTime? LastConnectionDate { get; set; }

        public bool Active { get; set; }



        public string DisplayName { get; set; }

        public bool DefaultConfiguration { get; set; }
    }

    /// <summary>
    /// SMTP is 0, so it is the value when ServerType is left unset.
    /// </summary>
    public enum OutgoingServerType : byte
    {
        SMTP,
        AmazonSES,
        ExchangeOnlineSMTP
    }
}
