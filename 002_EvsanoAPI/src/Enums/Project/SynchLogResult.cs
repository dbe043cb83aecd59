namespace Evsano.API.Enums.Project
{
    /// <summary>
    /// Stored as a byte in a synch log.
    /// </summary>
    public enum SynchLogResult : byte
    {
        //No Processing
        None = 0,

        //Processed Succesfully
        Success = 1,

        //There was an error
        Error = 2
    }
}
