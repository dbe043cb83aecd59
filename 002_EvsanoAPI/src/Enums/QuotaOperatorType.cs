/*
 * Quota comparison operators. Values 1 to 6 share names and numbers with OperatorType, and 7 to 13
 * add further spellings.
 */
namespace Evsano.API.Enums
{
    public enum QuotaOperatorType : byte
    {
        Equals = 1,
        DifferentThan = 2,
        LessThan = 3,
        MoreThan = 4,
        LessThanOrEqual = 5,
        MoreThanOrEqual = 6,
        Greater = 7,
        GreaterEqual = 8,
        GreaterThan = 9,
        GreaterThanOrEqual = 10,
        Less = 11,
        LessEqual = 12,
        NotEqual = 13,
    }
}
