/*
 * Holds one SMS sender account row; the provider is stored as a raw byte and the last connection
 * result as a nullable bool, and a getter turns each into a display form.
 */
using Evsano.API.DTO;
using Resources;
using System;

namespace Evsano.API.Email
{
    public class OutgoingSMSDTO
    {
        public int Id { get; set; }

        [DataTableSearchable]
        public string Client { get; set; }

        [DataTableSearchable]
        public byte Account { get; set; }

        /// <summary>
        /// A plain cast with no range check: Account 1 gives Mailjet, while Account 5 gives an
        /// undefined SMSProviderType value of 5.
        /// </summary>
        public SMSProviderType AccountType
        {
            get
            {
                return ((SMSProviderType)Account);
            }
        }

        [DataTableSearchable]
        public string Number { get; set; }

        [DataTableSearchable]
        public string Name { get; set; }
        
        public string AuthId { get; set; }

        public string AuthToken { get; set; }

        public bool? LastConnectionStatus { get; set; }

        /// <summary>
        /// Three states: null gives Labels.None, false gives Labels.Failed and true gives
        /// Labels.Succeeded.
        /// </summary>
        public string LastConnectionStatusDisplay
        {
            get
            {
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
    }

    public enum SMSProviderType : byte
    {
        Twilio,
        Mailjet,
        TorriraSmsHub,
    }
}
