namespace Evsano.API.Client.DTO
{
    /// <summary>
    /// Panel provider along with its redirect URLs for completed, screened-out and over-quota
    /// respondents.
    /// </summary>
    public class SurveyProviderDTO
    {
        // #-s-#
        // #+m+#Identifiant du fournisseur de panel#-m-#
        public int Id { get; set; }

        // #+m+#Nom du fournisseur de panel#-m-#
        public string Name { get; set; }

        // The ids by which the provider's respondents arrive, one per line.
        public string ProviderIdList { get; set; }

        // #+m+#URl pour les répondants complètés#-m-#
        public string CompletedURL { get; set; }

        // #+m+#URl pour les répondants filtraggés#-m-#
        public string ScreenedOutURL { get; set; }

        // #+m+#URl pour les répondants avec quotas atteints#-m-#
        public string OutOfQuotaURL { get; set; }
    }
}
