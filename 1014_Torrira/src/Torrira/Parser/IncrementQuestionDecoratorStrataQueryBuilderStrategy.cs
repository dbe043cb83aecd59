/*
 * Wraps another strata query builder and adds a per-respondent increment read from one question's
 * response. Every part is passed through unchanged except the increment, which it replaces, and
 * the join, to which it appends the response row that the increment reads.
 */
using System.Text;

namespace Torrira.Parser
{
    public class IncrementQuestionDecoratorStrataQueryBuilderStrategy : IStrataQueryBuilderStrategy
    {
        private readonly IStrataQueryBuilderStrategy innerStrategy;

        public IncrementQuestionDecoratorStrataQueryBuilderStrategy(IStrataQueryBuilderStrategy innerStrategy)
        {
            this.innerStrategy = innerStrategy;
        }

        public string BuildDeleteStratum()
        {
            return this.innerStrategy.BuildDeleteStratum();
        }

        public string BuildIncrementValue()
        {
            // Numeric content counts, with a comma read as the decimal point, and the float-to-int
            // conversion truncates: '3,7' becomes 3.7 and then 3; non-numeric content gives 0.
            return "CASE WHEN ISNUMERIC(IncResponse.RpsContent) = 1 THEN CONVERT(int, CONVERT(float, REPLACE(IncResponse.RpsContent, ',', '.'))) ELSE 0 END";
        }

        public string BuildRespondentsQuery()
        {
            return this.innerStrategy.BuildRespondentsQuery();
        }

        public string BuildTempStratumJoin()
        {
            var builder = new StringBuilder();
            builder.AppendLine(this.innerStrategy.BuildTempStratumJoin());
            // LEFT JOIN keeps respondents with no matching response row; their RpsContent is NULL,
            // which ISNUMERIC reports as 0, so they add 0. The {0} and {3} placeholders are not
            // filled here.
            builder.AppendLine("LEFT JOIN Response{0} IncResponse WITH(NOLOCK) ON Resp.ResRespondent = IncResponse.RpsRespondent AND IncResponse.RpsQuestion = '{3}' AND IncResponse.RpsMatrix = 1 AND IncResponse.RpsMention = 1 AND IncResponse.RpsType = 0");
            return builder.ToString();
        }

        public string BuildTempStratumWhere()
        {
            return this.innerStrategy.BuildTempStratumWhere();
        }
    }
}
