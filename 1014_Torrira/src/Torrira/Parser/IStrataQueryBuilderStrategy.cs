namespace Torrira.Parser
{
    /// <summary>
    /// The parts of a strata query that RespondentFilterGenerator.BuildStrataWithInsertFromTempQuery
    /// puts together: which respondents, what each counts for, and what is deleted, joined and
    /// filtered around the temporary stratum.
    /// </summary>
    public interface IStrataQueryBuilderStrategy
    {
        string BuildDeleteStratum();
        string BuildIncrementValue();
        string BuildRespondentsQuery();
        string BuildTempStratumJoin();
        string BuildTempStratumWhere();
    }
}
