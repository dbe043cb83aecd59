using Evsano.API.DTO;
using System;
using System.Collections.Generic;

namespace Evsano.API.Client.DTO
{
    /// <summary>
    /// A user group with its members, audit data and the current user's rights on it.
    /// </summary>
    public class UserGroupDTO
    {
        //#-s-#
        //#+m+#Identifiant du groupe#-m-#
        public int Id { get; set; }
		
        //#-s-#
        //#+m+#Identifiant externe du groupe#-m-#
        public int? ExternalId { get; set; }
		
        //#-s-#
        //#+m+#Nom du groupe#-m-#
        [DataTableSearchable]
        public string Name { get; set; }
        
        //#-s-#
        //#+m+#Indique s'il s'agit d'un groupe système#-m-#
        public bool IsSystemGroup { get; set; }
        
        //#-s-#
        //#+m+#Indique si les utilisateurs du groupe sont soumis à la double authentification#-m-#
        public bool MfaActive { get; set; }
		
        //#-s-#
        //#+m+#Nombre d'utilisateurs du groupe#-m-#
        public int UsersCount { get; set; }
        
        //#-s-#
        //#+m+#Les utilisateurs du groupe#-m-#
        public IEnumerable<UserDTO> Users { get; set; }
        
        //#-s-#
        //#+m+#Créateur#-m-#
        public int? CreatedBy { get; set; }
		
        //#-s-#
        //#+m+#Modificateur#-m-#
        public int? LastModifiedBy { get; set; }
		
        //#-s-#
        //#+m+#Nom du créateur#-m-#
        public string CreatedByName { get; set; }

        public string LastModifiedByName { get; set; }
		
        //#-s-#
        //#+m+#Date de création#-m-#
        public DateTime CreationDate { get; set; }
		
        //#-s-#
        //#+m+#Date de modification#-m-#
        public DateTime? LastModificationDate { get; set; }
		
        /// <summary>
        /// These flags hold the caller's permissions on this group, not properties of the group
        /// itself.
        /// </summary>
        public bool CanView { get; set; }
		
        public bool CanCreate { get; set; }
		
        public bool CanModify { get; set; }
		
        public bool CanDelete { get; set; }
    }
}
