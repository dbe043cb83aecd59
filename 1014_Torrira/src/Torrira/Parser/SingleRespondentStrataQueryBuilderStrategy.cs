/*
 * Builds strata query parts for a single respondent. Both the delete and the temp-stratum filter
 * compare against the given respondent ID; the respondent query, join and increment come from the
 * base class.
 */
using System.Text;

namespace Torrira.Parser
{
    public class SingleRespondentStrataQueryBuilderStrategy : StrataQueryBuilderStrategy
    {
        private readonly string respondentId;

        public SingleRespondentStrataQueryBuilderStrategy(RespondentFilterGenerator respondentFilterGenerator, string projectNameWithUnderscore, ParsingResult parsingResult, string respondentId) : base(respondentFilterGenerator, projectNameWithUnderscore, parsingResult)
        {
            // Doubling single quotes keeps the ID inside its SQL literal, so ab'c becomes ab''c. A
            // null ID stays null and is formatted as an empty string.
            this.respondentId = respondentId?.Replace("'", "''");
        }

        public override string BuildDeleteStratum()
        {
            var builder = new StringBuilder();
            builder.AppendLine("SET NOCOUNT ON");
            builder.Append("DELETE FROM Stratum{0} WHERE StrQuotaId = {1} ");
            // Only this call formats, so the {0} and {1} in the previous Append stay literal
            // placeholders, while this {0} takes the respondent ID.
            builder.AppendFormat("AND StrRespondent='{0}'", this.respondentId);
            builder.AppendLine();
            return builder.ToString();
        }

        public override string BuildTempStratumWhere()
        {
            return string.Format("WHERE Resp.ResRespondent='{0}'", this.respondentId);
        }
    }
}
