using Evsano.API.DTO;

namespace Evsano.API.Client.DTO
{
    /// <summary>
    /// Client account data. The Searchable attributes mark which columns a data table can search.
    /// </summary>
    public class ClientDTO
    {
        //#-s-#
        //#+m+#Identifiant du client#-m-#
        [DataTableSearchable]
        public int Id { get; set; }
        
        //#-s-#
        //#+m+#Nom du client#-m-#
        [DataTableSearchable]
        public string Name { get; set; }
        
        public bool Active { get; set; }
        
        public string AdminEmail { get; set; }
        
        public string Language { get; set; }
        
        public string TimeZone { get; set; }
        
        //#-s-#
        //#+m+#Indique si le client a accès aux panels#-m-#
        public bool HasPanelAccess { get; set; }
        
        public bool HasLicense { get; set; }
        
        public bool UseADAuthentication { get; set; }
        
        public string ADDomain { get; set; }
        
        public bool DisableRespondentIpPersistence { get; set; }
        
        //#-s-#
        //#+m+#URL du serveur de sondages où sont hébergés les sondages du client#-m-#
        public string CustomSurveyEngineURL { get; set; }
        
        public string MarketSightId { get; set; }
        
        public string MarketSightClientId { get; set; }
        
        public string MarketSightClientSecret { get; set; }
        
        public string MarketSightBaseUrl { get; set; }
        
        /// <summary>
        /// True exactly when MarketSightId is non-empty; it is not stored separately.
        /// </summary>
        public bool HasTorriraAnalytics { get { return !string.IsNullOrEmpty(MarketSightId); }}
    }
}
