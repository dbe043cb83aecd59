namespace Evsano.API.Enums
{
    /// <summary>
    /// The numeric values are fixed explicitly, so reordering members keeps the stored numbers;
    /// changing a number changes how existing data is read.
    /// </summary>
    public enum OperatorType
    {
        /// <summary>
        /// =
        /// </summary>
        Equals = 0,
        /// <summary>
        /// !=
        /// </summary>
        DifferentThan = 1,
        /// <summary>
        /// >
        /// </summary>
        MoreThan = 2,
        /// <summary>
        /// <
        /// </summary>
        LessThan = 3,
        /// <summary>
        /// >=
        /// </summary>
        MoreThanOrEqual = 4,
        /// <summary>
        /// <=
        /// </summary>
        LessThanOrEqual = 5,
        /// <summary>
        /// LIKE
        /// </summary>
        Like = 6,
        /// <summary>
        /// NOT LIKE
        /// </summary>
        NotLike = 7
    };
}
