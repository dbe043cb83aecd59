/*
 * Byte-backed condition modes from 0 to 5, with Empty as zero.
 */
namespace Evsano.API.Enums
{
    public enum ConditionType : byte
    {
        Empty  = 0,
        And    = 1,
        Or     = 2,
        Custom = 3,
        Syntax = 4,
        SpecificConditions = 5
    }
}
