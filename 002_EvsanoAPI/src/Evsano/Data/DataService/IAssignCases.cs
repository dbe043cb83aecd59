namespace Evsano.Data.DataService
{
    /// <summary>
    /// Service used to determine if a respondent should be assigned more cases
    /// </summary>
    public interface IAssignCases
    {
        /// <summary>
        /// Evaluates if the respondent needs to be assigned more cases and assigns them if necessary.
        /// </summary>
        /// <param name="respondentId">The respondent to evaluate</param>
        /// <returns></returns>
        EvaluateResult Evaluate(int respondentId);
    }
}
