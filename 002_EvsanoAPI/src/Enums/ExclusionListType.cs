namespace Evsano.API.Enums
{
    /// <summary>
    /// Exclusion list kinds and filters from 0 to 5, with None as zero.
    /// </summary>
    public enum ExclusionListType
    {
        None = 0,
        NotInExclusionList = 1,
        InExclusionList = 2,
        Both = 3,
        Client = 4,
        Project = 5,
    }
}
