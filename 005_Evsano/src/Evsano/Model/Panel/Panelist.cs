using System;
using System.Collections.Generic;
using System.Linq;
using Evsano.API.Panel;

namespace Evsano.Model.Panel
{
    public class Panelist
    {
        /// <summary>
        /// Points starts at zero and every collection starts empty, so a new panelist can be filled
        /// in and saved without null checks.
        /// </summary>
        public Panelist()
        {
            Points = 0;
            Groups = new HashSet<Group>();
            ActivityHistories = new HashSet<ActivityHistory>();
            PanelistRespondents = new HashSet<PanelistRespondent>();
            Samples = new HashSet<Sample>();
            PanelistAttributes = new HashSet<PanelistAttribute>();
            PanelistSurveyResponses = new HashSet<PanelistSurveyResponse>();
            Versions = new HashSet<PanelistVersion>();
            PanelistAttributeModifLogss = new HashSet<PanelistAttributeModifLog>();
            PanelistModifLogss = new HashSet<PanelistModifLog>();
        }

        public int Id { get; set; }
        public string UserName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public Gender Gender { get; set; }
        public DateTime? DateOfBirth { get; set; }
        public string Language { get; set; }
        public Boolean IsAnonymized { get; set; }
        public PanelistStatus Status { get; set; }
        public PanelistResolution Resolution { get; set; }
        public int? PanelistImportId { get; set; }
        public int? ImportError { get; set; }
        public string ActivationCode { get; set; }
        public Boolean HasExpiredPassword { get; set; }
        public int Points { get; set; }
        public string TimeZone { get; set; }
        public bool Active { get; set; }
        public string Phone { get; set; }
        public int ModifiedBy { get; set; }
        public DateTime ModifiedOn { get; set; }
        public DateTime CreatedOn { get; set; }
        public DateTime? ConfirmedOn { get; set; }
        public byte[] Salt { get; set; }
        public byte[] PasswordHash { get; set; }
        public bool IsObfuscated { get;  set; }
        /// <summary>
        /// Ignores Status and looks only at Active: Active true gives PanelistStatus.Active, and
        /// false gives PanelistStatus.Inactive.
        /// </summary>
        public PanelistStatus MappedStatus
        {
            get { return Active ? PanelistStatus.Active : PanelistStatus.Inactive; }
        }
        public virtual ICollection<Group> Groups { get; set; }
        public virtual ICollection<ActivityHistory> ActivityHistories { get; set; }
        public virtual ICollection<PanelistRespondent> PanelistRespondents { get; set; }
        public virtual Panel Panel { get; set; }
        public virtual ICollection<Sample> Samples { get; set; }
        public virtual ICollection<PanelistAttribute> PanelistAttributes { get; set; }
        public virtual ICollection<PanelistSurveyResponse> PanelistSurveyResponses { get; set; }
        public virtual ICollection<PanelistVersion> Versions { get; set; }
        public virtual PanelistImport PanelistImport { get; set; }
        public virtual ICollection<PanelistAttributeModifLog> PanelistAttributeModifLogss { get; set; }
        public virtual ICollection<PanelistModifLog> PanelistModifLogss { get; set; }

        /// <summary>
        /// Changes only the in-memory entity; nothing reaches the database until the owning context
        /// saves. UserName, DateOfBirth, Gender, Language and the password fields are left as they
        /// are.
        /// </summary>
        public void ObfuscatePrivateInformation(string placeholder)
        {
            FirstName = placeholder;
            LastName = placeholder;
            Phone = placeholder;
            Email = placeholder;
            
            // Each attribute's AttributeDefinition must be loaded, or lazily loadable, because the
            // filter reads IsAnonymizable from it. Both the stored value and the imported value
            // are overwritten, so neither keeps the original.
            foreach (var anonymizable in PanelistAttributes.Where(a => a.AttributeDefinition.IsAnonymizable))
            {
                anonymizable.Value = placeholder;
                anonymizable.ImportValue = placeholder;
            }
            IsObfuscated = true;
        }
    }
}
