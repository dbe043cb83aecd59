namespace Evsano.API.Enums
{
    public enum VariableType : byte
    {
        /// <summary>
        /// Discrete is zero, so a default variable is discrete.
        /// </summary>
        Discrete = 0,
        Continuous = 1,
        Computed = 2,
        System = 3,
        Unspecified = 4,
        Single = 5,
        TrueFalse = 6,
        YesNo = 7,
        OpenEndLong = 8,
        MultiNumerical = 9
    }
}
