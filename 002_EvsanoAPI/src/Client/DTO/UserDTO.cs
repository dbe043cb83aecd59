/*
 * Carries a user's profile, status, audit details, permission flags and MarketSight settings.
 * Besides stored properties, it derives a display name, a name alias and a localized active label
 * on each read, so none of these can be set directly.
 */
using Evsano.API.DTO;
using Resources;
using System;

namespace Evsano.API.Client.DTO
{
    public class UserDTO
    {
        //#-s-#
        //#+m+#Identifiant de l'utilisateur#-m-#
        public int Id { get; set; }
		
        //#+m+#Identifiant externe de l'utilisateur#-m-#
        public int? ExternalId { get; set; }
		
        //#+m+#Nom d'utilisateur#-m-#
        [DataTableSearchable]
        public string UserName { get; set; }

        /// <summary>
        /// Firstname, Lastname, UserName and Email carry DataTableSearchable, the same attribute
        /// ResultsQuestion puts on Name and Text.
        /// </summary>
        [DataTableSearchable]
        public string Firstname { get; set; }

        [DataTableSearchable]
        public string Lastname { get; set; }

        public string DisplayName 
        {
            get
            {
                // Joins first and last name with one space; String.Format writes null as empty, so
                // Firstname "X" with Lastname null gives "X " and two nulls give a single space.
                return String.Format("{0} {1}", this.Firstname, this.Lastname);
            }
        }

        public string Name
        {
            get
            {
                // Read-only alias of UserName.
                return this.UserName;
            }
        }

        [DataTableSearchable]
        public string Email { get; set; }
        
        //#-s-#
        //#+m+#Titre de l'utilisateur#-m-#
        public string Title { get; set; }
		
        public bool Active { get;set; }

        /// <summary>
        /// Picks the Active or Inactive entry from the Labels resources, so the text is localized
        /// rather than stored.
        /// </summary>
        public string ActiveLabel { get { return (Active ? Labels.Active : Labels.Inactive); } }
		
        public string Language { get; set; }
		
        public string TimeZoneName { get; set; }
		
        public bool IsSystemUser { get; set; }
		
        public bool HasSurveys { get; set; }
		
        public string RemoteAgentPhoneNumber { get; set; }
		
        public int? DefaultAudioMonitoringProject { get; set; }
        //#-s-#
        //#+m+#Date de dernière connexion#-m-#
        public DateTime? LastLoginTime { get; set; }
		
        //#-s-#
        //#+m+#Date de création#-m-#
        public DateTime CreationDate { get; set; }
		
        //#-s-#
        //#+m+#Date de modification#-m-#
        public DateTime? LastModificationDate { get; set; }
		
        //#-s-#
        //#+m+#Identifiant du créateur#-m-#
        public int? CreatedBy { get; set; }
		
        //#-s-#
        //#+m+#Identifiant du modificateur#-m-#
        public int? LastModifiedBy { get; set; }
		
        //#-s-#
        //#+m+#Nom du créateur#-m-#
        public string CreatedByName { get; set; }
		
        //#-s-#
        //#+m+#Nom du modificateur#-m-#
        public string LastModifiedByName { get; set; }
		
        /// <summary>
        /// CanView, CanModify and CanDelete are plain flags set by whoever fills the DTO; nothing
        /// here computes them.
        /// </summary>
        public bool CanView { get; set; }

        public bool CanModify { get; set; }
		
        public bool CanDelete { get; set; }
		
        public bool MarketSightActive { get; set; }
		
        public string MarketSightId { get; set; }
		
        public bool? MarketSightEnableRelink { get; set; }
    }
}
