/*
 * Supplies the default strata query parts: no delete statement, an increment of 1 per respondent,
 * no extra join or where clause, and a respondent query built by the filter generator from the
 * project name and parsing result. Subclasses override the virtual parts. BuildIncrementValue is
 * not virtual, so a different increment needs a wrapping IStrataQueryBuilderStrategy instead.
 */
namespace Torrira.Parser
{
    public class StrataQueryBuilderStrategy : IStrataQueryBuilderStrategy
    {
        protected RespondentFilterGenerator RespondentFilterGenerator { get; }
        protected string ProjectNameWithUnderscore { get; }
        protected ParsingResult ParsingResult { get; }

        public StrataQueryBuilderStrategy(RespondentFilterGenerator respondentFilterGenerator, string projectNameWithUnderscore, ParsingResult parsingResult)
        {
            this.RespondentFilterGenerator = respondentFilterGenerator;
            this.ProjectNameWithUnderscore = projectNameWithUnderscore;
            this.ParsingResult = parsingResult;
        }

        public virtual string BuildDeleteStratum()
        {
            return string.Empty;
        }

        public string BuildIncrementValue()
        {
            return "1";
        }

        public virtual string BuildRespondentsQuery()
        {
            return this.RespondentFilterGenerator.buildRespondentIdsQuery(this.ProjectNameWithUnderscore, this.ParsingResult, null, false);
        }

        public virtual string BuildTempStratumJoin()
        {
            return string.Empty;
        }

        public virtual string BuildTempStratumWhere()
        {
            return string.Empty;
        }
    }
}
