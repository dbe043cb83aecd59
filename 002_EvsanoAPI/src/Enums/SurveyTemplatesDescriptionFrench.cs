/*
 * French descriptions of the survey templates, held in Description attributes and readable only
 * through reflection. Member names and numbers match SurveyTemplatesEnglish and
 * SurveyTemplatesFrench, so one template number selects its title in either language as well as
 * this longer text. Members 17 to 30 each carry a paragraph. Members 37 and 51 to 55 carry only a
 * short title, the same string as in SurveyTemplatesFrench, so a caller expecting a paragraph gets
 * a few words for them. The trailing comments on members are French labels, not the attribute
 * text.
 */
using System.ComponentModel;

namespace Evsano.API.Enums
{
    public enum SurveyTemplatesDescriptionFrench
    {
        /// <summary>
        /// Describes a survey that collects employee feedback on workload, career development,
        /// engagement and work environment, to guide change in the organisation.
        /// </summary>
        [Description("Cette enquête est idéale pour solliciter les commentaires de vos employés sur des sujets tels que la charge de travail, le développement de carrière, l'engagement, l'environnement de travail, etc. Cette enquête contient une série de questions soigneusement élaborées qui vous aideront à recueillir les données dont vous avez besoin pour apporter des changements positifs dans ton organisation.")]
        CompanyCultureChange = 17, // changer de culture d'enterprise

        /// <summary>
        /// Describes a demographic and household survey covering age, sex, education, household
        /// size, income, housing, travel, occupation and language, for market or demographic
        /// analysis.
        /// </summary>
        [Description("Cette enquête couvre une gamme de sujets liés aux informations personnelles et sur le ménage, y compris des données démographiques telles que l'âge, le sexe et le niveau d'éducation, ainsi que des informations sur la taille du ménage, le revenu et la situation de logement. L'enquête pose également des questions sur les habitudes de déplacement, la profession et l'utilisation de la langue au sein du ménage.Le but de cette enquête est susceptible de recueillir des données pour des études de marché ou des analyses démographiques.Les informations collectées pourraient être utilisées pour aider les entreprises à mieux comprendre leur public cible, à identifier les tendances du comportement des consommateurs ou à développer des stratégies de marketing basées sur les besoins et les préférences de différents groupes de personnes.")]
        StandardConsumerSurvey = 18, // Enquête standard auprès des consommateurs

        /// <summary>
        /// Describes a customer survey on satisfaction with a helpdesk service and on the areas it
        /// could improve.
        /// </summary>
        [Description("L'enquête vise à recueillir les commentaires des clients afin d'évaluer leur niveau de satisfaction à l'égard du service d'assistance et d'identifier les domaines susceptibles d'être améliorés.")]
        SatisfactionHelpdesk = 19, // Service d'assistance à la satisfaction

        /// <summary>
        /// Describes a survey that measures employee loyalty through views of the employer,
        /// willingness to recommend it and job satisfaction, to support retention and performance.
        /// </summary>
        [Description("L'enquête est conçue pour mesurer le niveau de fidélité des employés envers l'entreprise pour laquelle ils travaillent. Les questions portent sur les opinions des employés sur l'entreprise en tant qu'employeur, leur volonté de recommander l'entreprise à d'autres et leur satisfaction à l'égard de leur travail.L'intérêt de cette enquête est d'aider l'entreprise à évaluer le niveau de fidélité et de satisfaction au travail de ses employés. Cela peut également aider à identifier les domaines dans lesquels des améliorations peuvent être apportées pour accroître la satisfaction et la fidélité des employés, ce qui peut conduire à une meilleure performance au travail, à des taux de rétention des employés plus élevés et, finalement, à une productivité et une rentabilité accrues pour l'entreprise.")]
        Loyalty = 20, // Loyauté

        /// <summary>
        /// Describes a survey of how customers see a telecommunications provider's price
        /// competitiveness, to inform its pricing and future offers.
        /// </summary>
        [Description("L'enquête vise à recueillir les opinions et les perceptions des clients concernant la compétitivité des prix des services de télécommunications offerts par une entreprise spécifique.Il fournit à l'entreprise des informations précieuses sur les perceptions des clients quant à sa compétitivité tarifaire, ce qui peut aider l'entreprise à apporter les modifications nécessaires à ses politiques de tarification.L'informatique aide également l'entreprise à comprendre les besoins et les préférences des clients, ce qui peut éclairer les futures offres de prix et de produits / services.")]
        PriceCompetitivenessTelecommunications = 21, // Concurrentialité - Télécommunications

        /// <summary>
        /// Describes a survey that rates satisfaction with cellular prices such as roaming, SMS
        /// bundles and prepaid plans, and the company's image as socially responsible.
        /// </summary>
        [Description("Cette enquête est conçue pour recueillir des commentaires sur la compétitivité des prix des services cellulaires offerts par une entreprise spécifique. Les participants sont invités à évaluer leur satisfaction à l'égard des prix de divers services tels que les frais d'itinérance, les forfaits SMS, les forfaits prépayés, etc.L'intérêt de cette enquête est de recueillir les commentaires des clients sur la tarification des services de l'entreprise et d'évaluer leur perception de l'image de l'entreprise en tant qu'organisation socialement responsable.")]
        PriceCompetitivenessCellular = 22, // coucorrentialité - cellulaire

        /// <summary>
        /// Describes a clothing shopping survey that the text says has 13 questions, on buying
        /// frequency, fashion attitudes, brand preferences, advertising and demographics; it keeps
        /// the English survey name.
        /// </summary>
        [Description("L'enquête Shopping Attitude Lifestyle est conçue pour recueillir des informations sur les comportements d'achat, les attitudes et les préférences des consommateurs lors de l'achat de vêtements. Il se compose de 13 questions, qui couvrent des sujets tels que la fréquence d'achat et leurs attitudes envers la mode et les vêtements, les préférences de marque et l'importance de la publicité dans leurs décisions d'achat, les caractéristiques démographiques des répondants.Cette enquête est un outil précieux pour comprendre les attitudes et les préférences des consommateurs en matière d'achat de vêtements. Les informations recueillies peuvent être utilisées par les détaillants, les marques de mode et les chercheurs pour améliorer leur compréhension du marché, identifier les tendances et les opportunités et prendre des décisions éclairées qui profiteront à la fois à l'industrie et aux consommateurs.")]
        ShoppingAttitudeLifestyle = 23, // Attitude d'achat style de vie

        /// <summary>
        /// Describes a survey of people who bought workwear in stores; the text says it has 18
        /// questions, on buying criteria, store satisfaction and demographics.
        /// </summary>
        [Description("Cette enquête vise à recueillir des informations auprès des particuliers qui ont acheté des vêtements de travail dans des magasins ou des boutiques spécialisées. L'enquête se compose de 18 questions qui couvrent des sujets tels que l'importance de divers critères lors de l'achat de vêtements de travail, la satisfaction à l'égard des magasins où les vêtements de travail sont achetés et les informations démographiques des répondants.Les résultats de l'enquête peuvent éclairer la prise de décision stratégique et améliorer la satisfaction des clients dans l'industrie des vêtements de travail.")]
        ShoppingSurvey = 24, // Enquête sur les achats

        /// <summary>
        /// Describes a survey of opinions on a company's image as a socially responsible
        /// organisation.
        /// </summary>
        [Description("Cette enquête est conçue pour recueillir les opinions des individus sur l'image d'une entreprise en particulier en tant qu'organisation socialement responsable.Les résultats de l'enquête aideront l'entreprise à renforcer sa réputation d'organisation socialement responsable et à établir des relations plus solides avec ses parties prenantes.")]
        SocialResponsability = 25, // Responsabilité sociale

        /// <summary>
        /// Describes a survey on the quality of a training service: satisfaction, the trainer,
        /// teaching methods, facilities and content.
        /// </summary>
        [Description("Cette enquête a pour but de recueillir des retours sur la qualité d'un service de formation dispensé par une entreprise. Elle couvre différents aspects de la formation, notamment le niveau de satisfaction vis-à-vis de la formation, le formateur, les méthodes pédagogiques, les installations et le contenu de la formation.L'objectif de ce sondage est de recueillir les commentaires des personnes qui ont récemment suivi une formation au sein de l'entreprise.Les réponses au sondage serviront à évaluer l'efficacité du service de formation et à identifier les domaines à améliorer.")]
        TrainingService = 26, // Service de formation

        /// <summary>
        /// Describes a transactional survey of customers who recently completed a transaction,
        /// covering service quality from first contact to completion.
        /// </summary>
        [Description("Cette enquête est une enquête transactionnelle qui demande les commentaires des clients qui ont récemment conclu une transaction avec l'entreprise. L'enquête vise à évaluer la qualité du service que les clients ont reçu lors de leur transaction, depuis le moment où ils ont contacté l'entreprise jusqu'à la réalisation de leur transaction.")]
        TransactionalSurvey = 27, // Sondage transactionnel

        /// <summary>
        /// Describes a survey on television services: the service type, satisfaction with the
        /// provider and the likelihood of subscribing to HD or switching provider. Number 28 is
        /// skipped before it.
        /// </summary>
        [Description("Cette enquête est une étude sur le rôle des nouvelles technologies dans la vie des gens, en se concentrant spécifiquement sur les services de télévision. L'enquête vise à recueillir des informations sur le type de service de télévision que les gens utilisent, leur satisfaction à l'égard du fournisseur de services et leur probabilité de s'abonner à un service de télévision HD ou de changer de fournisseur de services de télévision.L'avantage de cette enquête est de donner un aperçu de l'état actuel des services de télévision et des attitudes des consommateurs à l'égard des nouvelles technologies. Les résultats de l'enquête peuvent être utilisés par les entreprises pour améliorer leurs services de télévision et par les chercheurs pour mieux comprendre l'impact de la technologie sur la vie des gens.")]
        TechnologySurveyTV = 29, // Enquête sur la technologie – TV

        /// <summary>
        /// Describes a survey on the role of PCs and the Internet in people's lives and on usage
        /// trends.
        /// </summary>
        [Description("Cette enquête est conçue pour recueillir des informations sur le rôle des nouvelles technologies, en particulier les PC et Internet, dans la vie des gens.L'objectif de cette enquête est de mieux comprendre la manière dont les nouvelles technologies affectent la vie des gens et d'identifier les tendances et les modèles d'utilisation de ces technologies. Les données recueillies à partir de cette enquête peuvent être utilisées pour éclairer le développement de produits, les stratégies de marketing et les initiatives de service client dans l'industrie technologique.Il peut également être utilisé par les décideurs politiques et les chercheurs pour mieux comprendre les impacts sociaux et économiques des nouvelles technologies sur la société dans son ensemble.")]
        TechnologySurveyPCandInternet = 30, // Enquête sur la technologie - PC et Internet

        /// <summary>
        /// BasicQuestions at 37 follows a gap from 31 to 36. Casting one of those numbers gives a
        /// value with no field and so no Description attribute.
        /// </summary>
        [Description("Questions de base")]
        BasicQuestions = 37,
        
        [Description("Sondage sur la satisfaction de la clientèle")]
        CustomerSatisfactionSurvey = 51,
        
        [Description("Enquête sur le service client")]
        CustomerServiceSurvey = 52,

        /// <summary>
        /// The French title keeps the abbreviation NPS as it stands.
        /// </summary>
        [Description("Enquête NPS")]
        NPSSurvey = 53,
        
        [Description("Enquête de satisfaction produit")]
        ProductSatisfactionSurvey = 54,

        [Description("Score d'effort client")]
        CustomerEffortScore = 55
    }
}
