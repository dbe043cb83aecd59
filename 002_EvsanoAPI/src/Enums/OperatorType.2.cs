/*
 * Comparison operators numbered 1 to 26 and stored in one byte. Paired members such as Contains
 * and DoesNotContain, or In and NotIn, sit on adjacent numbers.
 */
namespace Evsano.API.Enums
{
    /// <summary>
    /// No member has the value 0, so default(OperatorType) names no operator.
    /// </summary>
    public enum OperatorType : byte
    {
        Equals = 1,
        DifferentThan = 2,
        LessThan = 3,
        MoreThan = 4,
        LessThanOrEqual = 5,
        MoreThanOrEqual = 6,
        Contains = 7,
        DoesNotContain = 8,
        Empty = 9,
        NotEmpty = 10,
        In = 11,
        NotIn = 12,
        Like = 13,
        NotLike = 14,
        IsJoinedInTimeRange = 15,
        IsNotJoinedInTimeRange = 16,
        InGroup = 17,
        NotInGroup = 18,
        Answered = 19,
        HasNoResponse = 20,
        HasResponse = 21,
        MatchPattern = 22,
        NotAnswered = 23,
        NotMatchPattern = 24,
        StartsWith = 25,
        NotStartsWith = 26
    }
}
