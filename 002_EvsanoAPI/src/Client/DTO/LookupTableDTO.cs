using Evsano.API.DTO;
using System;

namespace Evsano.API.Client.DTO
{
    /// <summary>
    /// Summary of a lookup table, with audit fields that are null when unknown.
    /// </summary>
    public class LookupTableDTO
    {
        //#-s-#
        //#+m+#Identifiant de la table#-m-#
        public int Id { get; set; }
		
        //#-s-#
        //#+m+#Nom de la table#-m-#
        [DataTableSearchable]
        public string Name { get; set; }
		    
        //#+m+#Nombre de lignes#-m-#
        public int RowCount { get; set; }
		
        //#+m+#Date de création#-m-#
        public DateTime? CreationDate { get; set; }
		
        //#+m+#Date de modification#-m-#
        public DateTime? ModificationDate { get; set; }
		
        //#+m+#Identifiant de l'utilisateur créateur#-m-#
        public int? CreatedBy { get; set; }
		
        //#+m+#Identifiant de l'utilisateur modificateur#-m-#
        public int? ModifiedBy { get; set; }
		
        //#+m+#Nom de l'utilisateur créateur#-m-#
        public string CreatedByName { get; set; }
		
        //#+m+#Nom de l'utilisateur modificateur#-m-#
        public string ModifiedByName { get; set; }
    }
}
