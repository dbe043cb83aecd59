namespace Evsano.API.Enums
{
    /// <summary>
    /// Extraction version, implicitly numbered from zero.
    /// </summary>
    public enum ExtractionVersion
    {
        CC3,
        OnLine4,
        A4S,
        /// <summary>
        /// Versions of the respondent XML file that the XML import reads (its Project element
        /// names the version it was written in) and that the XML export writes.
        /// </summary>
        Version_4_2 = 3,
        Version_5_6_0 = 4,
        Version_5_6_1 = 5,
        WithHistoric = 6,
        Acuity3 = 7,
        /// <summary>
        /// The extraction of the Web API (019).
        /// </summary>
        ParallelizedExtract = 8
    }
}
