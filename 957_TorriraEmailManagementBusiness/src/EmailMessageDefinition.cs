/*
 * Holds one email definition for a client and survey. It carries a header, a default template, and
 * optional conditional templates whose condition strings are compiled into parser expressions as
 * they are added. The variable data provider and expression parser are created lazily on the first
 * AddConditionalTemplates call, so VariableDataProvider and ConditionalTemplates stay null until
 * then. GetParserQuotaProvider builds a quota provider from the supplied unit of work on its first
 * call and returns that same instance afterwards.
 */
using Evsano.Data;
using System.Collections.Generic;
using System.Linq;
using Torrira.SurveyEngine.Parser;


namespace Torrira.EmailManagement.Business
{
    public class EmailMessageDefinition
    {
        private ExpressionParser expressionParser;

        private IVariableDataProvider variableDataProvider;

        private ParserQuotasProvider parserQuotasProvider;

        private List<TorriraEmailMessageConditionalTemplate> conditionalTemplates;

        public EmailMessageDefinition(int clientId, int surveyId,
            TorriraEmailMessageHeader header, TorriraEmailMessageTemplate defaultTemplate)
        {
            this.clientId = clientId;
            this.surveyId = surveyId;
            Header = header;
            DefaultTemplate = defaultTemplate;
        }

        public TorriraEmailMessageHeader Header { get; private set; }

        public TorriraEmailMessageTemplate DefaultTemplate { get; private set; }

        public List<TorriraEmailMessageConditionalTemplate> ConditionalTemplates { get => conditionalTemplates; }

        public IVariableDataProvider VariableDataProvider
        {
            get
            {
                return variableDataProvider;
            }
        }

        /// <summary>
        /// The list, provider and parser are built once on the first call; later calls append to
        /// the same list and compile with the same parser.
        /// </summary>
        public void AddConditionalTemplates(TorriraEmailMessageConditionalTemplate[] conditionalTemplates)
        {
            if (this.conditionalTemplates == null)
            {
                this.conditionalTemplates = new List<TorriraEmailMessageConditionalTemplate>();

                variableDataProvider = new VariableDataProvider(clientId, surveyId);

                // The client setting is read with true passed as the default value, and the result
                // is handed to the parser.
                bool useLegacyParser = DataContext.Current.Configuration.GetClientSetting<bool>("UseLegacyExpressionParser", true);
                expressionParser = new ExpressionParser(variableDataProvider, useLegacyParser);
            }

            // A template with a null or empty Condition keeps a null Expression but is still added
            // below.
            foreach (TorriraEmailMessageConditionalTemplate template in conditionalTemplates)
            {
                if (!string.IsNullOrEmpty(template.Condition))
                {
                    template.Expression = expressionParser.CreateExpression(template.Condition);
                }
            }

            this.conditionalTemplates.AddRange(conditionalTemplates);
        }

        private int clientId, surveyId;

        public ParserQuotasProvider GetParserQuotaProvider(Evsano.Model.SurveyData.IUnitOfWork entities)
        {
            if (parserQuotasProvider == null)
            {
                // Quotas whose StratumId is 0 are left out. Because the result is cached, the
                // entities argument of later calls is ignored.
                Evsano.Data.SurveyDataModel.Quota[] quotaList = (from quota in entities.Quotas where quota.StratumId != 0 select quota).ToArray();

                parserQuotasProvider = new ParserQuotasProvider(quotaList);
            }

            return parserQuotasProvider;
        }
    }
}
