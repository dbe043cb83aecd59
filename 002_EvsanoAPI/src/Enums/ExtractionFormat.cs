namespace Evsano.API.Enums
{
    /// <summary>
    /// Export formats numbered implicitly 0 to 10, so inserting a member shifts every later number.
    /// </summary>
    public enum ExtractionFormat
    {
        Access,
        EvsanoSurvey,
        CSV,
        SAV,
        TXT,
        OpenEndForCoding,
        Excel,
        Archive,
        MarketSight,
        VOAFile,
        XML
    }
}
