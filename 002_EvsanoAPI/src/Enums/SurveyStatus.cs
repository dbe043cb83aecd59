namespace Evsano.API.Enums
{
    public enum SurveyStatus : byte
    {
        /// <summary>
        /// There is no zero member; RecycleBin (6) and Deleted (7) come after the lifecycle states.
        /// </summary>
        Stopped = 1,
        Paused = 2,
        Active = 3,
        NotOnline = 4,
        Completed = 5,
        RecycleBin = 6,
        Deleted = 7,
        Archived = 8,
        Closed = 9,
        InLab = 10,
        Live = 11,
        Recycled = RecycleBin,
        Running = Active,
        Started = 14,
        // The names the portal's module models give a module not yet opened, still editable.
        NotOpened = NotOnline,
        Development = NotOnline,
        Editable = NotOnline,
        NotYetPublished = NotOnline,
        Stop = Stopped,
    }
}
