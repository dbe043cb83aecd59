/*
 * Byte-backed import formats, set explicitly from 0 to 12. Several names match ExtractionFormat
 * members, but the numbers differ, so a numeric cast between the two does not keep the meaning:
 * for example, CSV is 2 there and 4 here.
 */
namespace Evsano.API.Enums
{
    public enum ImportationFormat : byte
    {
        Access            = 0,
        EvsanoSurvey     = 1,
        CaseGenerator     = 2,
        CommandCenter     = 3,
        CSV               = 4,     
        TXT               = 5,
        OpenEndForCoding  = 6,
        Excel             = 7,
        XML               = 8,
        PNT               = 9,
        InterviewerSQL    = 10,
        Archive           = 11,
        WebServerData     = 12
    }
}
