/*
 * Builds strata query parts limited to the respondents listed in the #PrecompiledRespondent
 * temporary table. The delete removes only their stratum rows for the quota, and the respondent
 * query comes from the generator's precompiled variant; join, where and increment keep the base
 * behaviour.
 */
using System.Text;

namespace Torrira.Parser
{
    public class PrecompiledRespondentStrataQueryBuilderStrategy : StrataQueryBuilderStrategy
    {
        public PrecompiledRespondentStrataQueryBuilderStrategy(RespondentFilterGenerator respondentFilterGenerator, string projectNameWithUnderscore, ParsingResult parsingResult) : base(respondentFilterGenerator, projectNameWithUnderscore, parsingResult)
        {

        }
        public override string BuildDeleteStratum()
        {
            var builder = new StringBuilder();
            builder.AppendLine("SET NOCOUNT ON");
            // {0} and {1} stay literal placeholders. The temporary table must already exist in the
            // same session when this statement runs.
            builder.Append("DELETE FROM Stratum{0} WHERE StrQuotaId = {1} ");
            builder.AppendLine("AND StrRespondent IN (SELECT PcResRespondent FROM #PrecompiledRespondent)");
            return builder.ToString();
        }

        public override string BuildRespondentsQuery()
        {
            return this.RespondentFilterGenerator.BuildPrecompiledRespondentIdsQuery(this.ProjectNameWithUnderscore, this.ParsingResult, null, false);
        }
    }
}
