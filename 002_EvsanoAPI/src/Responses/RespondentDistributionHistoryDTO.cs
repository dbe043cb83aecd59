using System;
using Evsano.API.Enums;

namespace Evsano.API.Responses
{
    /// <summary>
    /// Wraps a logic about the distributions of a respondent
    /// </summary>
    public class RespondentDistributionHistoryDTO
    {
        /// <summary>
        /// Gets or sets the date when the distribution was sent
        /// </summary>
        public DateTime DateTime { get; set; }

        /// <summary>
        /// Gets or sets the distribution name
        /// </summary>
        public string DistributionName { get; set; }

        /// <summary>
        /// Gets or sets the distribution type
        /// </summary>
        public DistributionType DistributionType { get; set; }

        /// <summary>
        /// Gets or sets the distribution item status
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// Gets the enum status for the distribution
        /// </summary>
        public DistributionItemStatus StatusEnum
        {
            get
            {
                var statusEnum = 0;

                if (DistributionType == DistributionType.SMS)
                {
                    // SMS statuses are numeric text shifted by 20 so they land in a separate range
                    // of DistributionItemStatus; "3" becomes 23, and unparsable text becomes 0.
                    if (!int.TryParse(Status, out statusEnum))
                    {
                        statusEnum = 0;
                    }
                    else
                    {
                        statusEnum = statusEnum + 20;
                    }
                }
                else
                {
                    // Every non-SMS type is read as an email status name, case-insensitive;
                    // unknown names map to None.
                    EmailInvitationStatus status = EmailInvitationStatus.None;
                    // Enum.TryParse also accepts numeric strings, including numbers that name no
                    // member, which then pass through unchanged.
                    if (!Enum.TryParse(Status, ignoreCase: true, result: out status))
                    {
                        status = EmailInvitationStatus.None;
                    }
                    statusEnum = (int)status;
                }

                // The byte cast wraps large values: an SMS status of 240 gives 260, which becomes
                // 4.
                return (DistributionItemStatus)(byte)statusEnum;
            }
        }
    }

}
