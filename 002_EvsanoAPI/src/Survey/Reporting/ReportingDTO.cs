/*
 * Two data-transfer classes for reporting: ReportDTO describes a report, with its folder, type
 * text and audit fields, and PublishedItemDTO links a published item to a subscriber within a
 * portal. Their only logic is conversion. ReportDTO parses its Type string into an enum on each
 * read, and PublishedItemDTO stores item and subscriber kinds as ints, exposed both raw and as
 * enums.
 */
using System;
using Evsano.API.Enums;

namespace Evsano.API.Survey.Reporting
{
    #region ReportDTO
    public class ReportDTO
    {
        public ReportDTO()
        {
            // New instances start modifiable and deletable, so callers must clear these flags
            // explicitly.
            CanBeModified = true;
            CanBeDeleted = true;
        }

        public int Id { get; set; }
        public int FolderId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Folder { get; set; }
        public string Type { get; set; }

        /// <summary>
        /// Recomputed from Type on every read and read-only, so change Type to change it; null when
        /// Type is null or does not parse.
        /// </summary>
        public CommandCenterReportType? TypeEnum
        {
            get
            {
                CommandCenterReportType reportType;
                if (!Enum.TryParse(Type, out reportType))
                    return null;

                return reportType;
            }
        }

        public int PortalId { get; set; }
        public DateTime? CreatedOn { get; set; }
        public string ModifiedBy { get; set; }
        public DateTime? ModifiedOn { get; set; }
        public bool CanBeModified { get; set; }
        public bool CanBeDeleted { get; set; }
    }
    #endregion ReportDTO
    
    #region PublishedItemDTO
    public class PublishedItemDTO
    {
        /// <summary>
        /// Shared by ItemType and ItemTypeEnum, so writing either property changes both.
        /// </summary>
        private int itemType;
        private int subscriberType;

        public PublishedItemDTO() { }

        public int PortalId { get; set; }
        public string PortalName { get; set; }

        public int ItemType { get { return itemType; } set { itemType = value; } }
        /// <summary>
        /// The cast does no validation, so an int with no matching member comes back as an unnamed
        /// enum value.
        /// </summary>
        public ReportPublishItemType ItemTypeEnum { get { return (ReportPublishItemType)itemType; } set { itemType = (int)value; } }
        public int ItemId { get; set; }
        public string ItemName { get; set; }

        public int SubscriberType { get { return subscriberType; } set { subscriberType = value; } }
        public ReportPublishSubscriberType SubscriberTypeEnum { get { return (ReportPublishSubscriberType)subscriberType; } set { subscriberType = (int)value; } }
        public int SubscriberId { get; set; }
        public string SubscriberName { get; set; }
    }
    #endregion PublishedItemDTO
}
