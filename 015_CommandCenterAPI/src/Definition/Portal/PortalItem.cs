/*
 * Describes one publication of an item on a portal to one subscriber, carrying each id next to its
 * display name. The item type and subscriber type are each exposed twice: as a raw integer and as
 * an enum view over that integer.
 */
using CommandCenter.API.Enums;
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.Portal
{
    [DataContract]
    public class PortalItem
    {
        [DataMember]
        public int PortalId { get; set; }

        [DataMember]
        public string PortalName { get; set; }

        [DataMember]
        public int ItemType { get; set; }
        /// <summary>
        /// Reads and writes ItemType through a plain cast, so the two always match; an integer with
        /// no matching enum member still casts without error, and when both are set, whichever is
        /// assigned last wins.
        /// </summary>
        [DataMember]
        public ReportPublishItemType ItemTypeEnum { get { return (ReportPublishItemType)ItemType; } set { ItemType = (int)value; } }

        [DataMember]
        public int ItemId { get; set; }

        [DataMember]
        public string ItemName { get; set; }

        [DataMember]
        public int SubscriberType { get; set; }
        /// <summary>
        /// Same pattern as ItemTypeEnum: backed entirely by SubscriberType, with no range check on
        /// the cast.
        /// </summary>
        [DataMember]
        public ReportPublishSubscriberType SubscriberTypeEnum { get { return (ReportPublishSubscriberType)SubscriberType; } set { SubscriberType = (int)value; } }

        [DataMember]
        public int SubscriberId { get; set; }

        [DataMember]
        public string SubscriberName { get; set; }

    }
}
