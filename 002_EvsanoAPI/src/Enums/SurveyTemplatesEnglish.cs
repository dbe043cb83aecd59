/*
 * Survey template identifiers with English display titles held in Description attributes, readable
 * only through reflection. Names and numbers match SurveyTemplatesFrench and
 * SurveyTemplatesDescriptionFrench, so casting a value between the three yields the same
 * template's French title or description.
 */
using System.ComponentModel;

namespace Evsano.API.Enums
{
    public enum SurveyTemplatesEnglish
    {
        [Description("Company Culture Change")]
        CompanyCultureChange = 17,

        [Description("Standard Consumer Survey")]
        StandardConsumerSurvey = 18,

        [Description("Satisfaction Helpdesk")]
        SatisfactionHelpdesk = 19,

        [Description("Loyalty")]
        Loyalty = 20,

        [Description("Price Competitiveness - Telecommunications")]
        PriceCompetitivenessTelecommunications = 21,

        [Description("Price Competitiveness - Cellular")]
        PriceCompetitivenessCellular = 22,

        [Description("Shopping Attitude Lifestyle")]
        ShoppingAttitudeLifestyle = 23,

        [Description("Shopping Survey")]
        ShoppingSurvey = 24,

        [Description("Social Responsability")]
        SocialResponsability = 25,

        [Description("Training Service")]
        TrainingService = 26,

        [Description("Transactional Survey")]
        TransactionalSurvey = 27,

        /// <summary>
        /// Numbers skip 28, 31 to 36 and 38 to 50. Casting an absent number gives a value with no
        /// field and so no Description.
        /// </summary>
        [Description("Technology Survey - TV")]
        TechnologySurveyTV = 29,

        [Description("Technology Survey - PC and Internet")]
        TechnologySurveyPCandInternet = 30,

        [Description("Basic Questions")]
        BasicQuestions = 37,
        
        [Description("Customer Satisfaction Survey")]
        CustomerSatisfactionSurvey = 51,
        
        [Description("Customer Service Survey")]
        CustomerServiceSurvey = 52,

        [Description("NPS Survey")]
        NPSSurvey = 53,
        
        [Description("Product Satisfaction Survey")]
        ProductSatisfactionSurvey = 54,

        [Description("Customer Effort Score")]
        CustomerEffortScore = 55
    }
}
