/*
 * French display titles for the survey templates, held in Description attributes. Member names and
 * numbers match SurveyTemplatesEnglish, so the same number gives the English or the French title.
 */
using System.ComponentModel;

namespace Evsano.API.Enums
{
    public enum SurveyTemplatesFrench
    {
        [Description("Changement de culture d'entreprise")]
        CompanyCultureChange = 17,

        [Description("Enquête standard auprès des consommateurs")]
        StandardConsumerSurvey = 18,

        [Description("Service d'assistance à la satisfaction")]
        SatisfactionHelpdesk = 19,

        [Description("Loyauté")]
        Loyalty = 20,

        [Description("Compétitivité des prix - Télécommunications")]
        PriceCompetitivenessTelecommunications = 21,

        [Description("Compétitivité des prix - Cellulaire")]
        PriceCompetitivenessCellular = 22,

        [Description("Shopping Attitude Style de vie")]
        ShoppingAttitudeLifestyle = 23,

        [Description("Enquête sur les achats")]
        ShoppingSurvey = 24,

        [Description("Responsabilité sociale")]
        SocialResponsability = 25,

        [Description("Service de formation")]
        TrainingService = 26,

        [Description("Sondage transactionnel")]
        TransactionalSurvey = 27,

        [Description("Enquête sur la technologie\u00A0–\u00A0TV")]
        TechnologySurveyTV = 29,

        [Description("Enquête technologique - PC et Internet")]
        TechnologySurveyPCandInternet = 30,

        /// <summary>
        /// From 37 onward, the titles are the same strings that SurveyTemplatesDescriptionFrench
        /// uses as descriptions for these members.
        /// </summary>
        [Description("Questions de base")]
        BasicQuestions = 37,
        
        [Description("Sondage sur la satisfaction de la clientèle")]
        CustomerSatisfactionSurvey = 51,
        
        [Description("Enquête sur le service client")]
        CustomerServiceSurvey = 52,

        [Description("Enquête NPS")]
        NPSSurvey = 53,
        
        [Description("Enquête de satisfaction produit")]
        ProductSatisfactionSurvey = 54,

        [Description("Score d'effort client")]
        CustomerEffortScore = 55
    }
}
