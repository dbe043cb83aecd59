namespace Evsano.API.Client.DTO
{
    /// <summary>
    /// Login profile for a user, including API and command center tokens.
    /// </summary>
    public class UserLoginDTO
    {
        //#-s-#
        //#+m+#Identifiant#-m-#
        public int Id { get; set; }
		
        //#+m+#Nom d'utilisateur#-m-#
        public string UserName { get; set; }
		
        public string Email { get; set; }
		
        public string FirstName { get; set; }
		
        public string LastName { get; set; }
        
        /// <summary>
        /// Null when the user is not bound to a client.
        /// </summary>
        public int? ClientId { get; set; }
		
        public string ClientName { get; set; }
		
        public string APIToken { get; set; }
        
        //#+m+#Identifiant de l'utilisateur dans le centre de commande. Null si l'utilisateur n'est pas lié au centre de commande.#-m-#
        public int? CommandCenterId { get; set; }
		
        //#+m+#Identifiant du client dans le centre de commande. Null si l'utilisateur n'est pas lié au centre de commande.#-m-#
        public int? CommandCenterContextId { get; set; }
		
        //#+m+#Nom du contexte#-m-#
        public string CommandCenterContext { get; set; }
		
        //#+m+#Jeton de l'utilisateur dans le centre de commande#-m-#
        public string CommandCenterToken { get; set; }
		
        //#+m+#Indique si l'utilisateur est administrateur système#-m-#
        public bool IsSystemAdministrator { get; set; }
		
        //#+m+#Fuseau horaire de l'utilisateur#-m-#
        public string TimeZoneName { get; set; }
		
        //#+m+#Langue de l'utilisateur#-m-#
        public string Language { get; set; }
		
        //#+m+#Identifiant de l'espace de travail du client sur Torrira Analytics#-m-#
        public string MarketSightId { get; set; }
    }
}
