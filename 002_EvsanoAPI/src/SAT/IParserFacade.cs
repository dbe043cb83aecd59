namespace Evsano.API.SAT
{
    /// <summary>
    /// This interface is used to make the public sat parser classes available 
    /// to classes that we will run the parser newly implemented in the survey engine (NewParser)
    /// </summary>
    public interface IParserFacade
    {
        /// <summary>
        /// Evaluates an advanced expression for one respondent and returns whether it holds.
        /// </summary>
        bool ExecuteAdvanced(int respondentId, string expression);
    }
}
