/*
 * Extends a template with a condition string and its compiled ParserExpression.
 * EmailMessageDefinition.AddConditionalTemplates fills Expression from Condition, leaving it null
 * when Condition is null or empty.
 */
using Torrira.SurveyEngine.Parser;

namespace Torrira.EmailManagement.Business
{
    public class TorriraEmailMessageConditionalTemplate : TorriraEmailMessageTemplate
    {
        public TorriraEmailMessageConditionalTemplate(string subject, string textBody, string htmlBody, string condition)
               : base(subject, textBody, htmlBody)
        {
            Condition = condition;
        }

        public string Condition { get; set; }

        public ParserExpression Expression { get; set; }
    }
}
