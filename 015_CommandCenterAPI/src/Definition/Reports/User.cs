/*
 * Defines a user account and three link records that tie one user id to a set of portal ids, group
 * ids or right names. The optional company and default portal each appear on User as a nullable id
 * next to a display name. User also carries its own Rights list, alongside the separate UserRights
 * record.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
namespace CommandCenter.API.Definition.Reports
{
    [DataContract]
    public class User
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string UserName { get; set; }

        [DataMember]
        public string FirstName { get; set; }

        [DataMember]
        public string MiddleName { get; set; }

        [DataMember]
        public string LastName { get; set; }

        [DataMember]
        public string Email { get; set; }

        /// <summary>
        /// Nullable, so a user need not belong to a company; CompanyName is a separate field and is
        /// not derived from this id here.
        /// </summary>
        [DataMember]
        public int? CompanyId { get; set; }

        [DataMember]
        public string CompanyName { get; set; }

        /// <summary>
        /// Nullable like CompanyId; DefaultPortalName travels beside it and is not derived from
        /// this id here.
        /// </summary>
        [DataMember]
        public int? DefaultPortalId { get; set; }

        [DataMember]
        public string DefaultPortalName { get; set; }

        [DataMember]
        public string Language { get; set; }

        [DataMember]
        public string TimeZone { get; set; }

        [DataMember]
        public string Password { get; set; }

        [DataMember]
        public bool Active { get; set; }

        /// <summary>
        /// Has the same shape as UserRights.Rights, but the two are separate fields and nothing
        /// here keeps them in step.
        /// </summary>
        [DataMember]
        public IEnumerable<string> Rights { get; set; }
    }

    /// <summary>
    /// Pairs one user id with the ids of the portals tied to that user, in the same shape that
    /// GroupPortals uses for groups.
    /// </summary>
    [DataContract]
    public class UserPortals
    {
        [DataMember]
        public int UserId { get; set; }

        [DataMember]
        public IEnumerable<int> PortalIds { get; set; }
    }

    [DataContract]
    public class UserGroups
    {
        [DataMember]
        public int UserId { get; set; }

        [DataMember]
        public IEnumerable<int> GroupIds { get; set; }
    }

    [DataContract]
    public class UserRights
    {
        [DataMember]
        public int UserId { get; set; }
        [DataMember]
        public IEnumerable<string> Rights { get; set; }
    }
}
