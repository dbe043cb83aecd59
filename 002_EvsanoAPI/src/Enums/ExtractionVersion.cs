namespace Evsano.API.Enums
{
    /// <summary>
    /// Extraction version, implicitly numbered from zero.
    /// </summary>
    public enum ExtractionVersion
    {
        CC3,
        OnLine4,
        A4S
    }
}
