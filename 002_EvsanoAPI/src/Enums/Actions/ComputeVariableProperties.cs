namespace Evsano.API.Enums.Actions
{
    /// <summary>
    /// A placeholder mechanism to redirect logic to type-safe operations.
    /// The enumeration begins at zero, as we want to index into a property array for the Action.
    /// </summary>
    public enum ComputeVariableProperties
    {
        /// <summary>
        /// Each value is an index into the property array, so the order sets each slot.
        /// </summary>
        CalculatedVariableName = 0,
        ValueType = 1,
        Value = 2,
        VariableName = 3,
        Expression = 4,
        Variable = 5
    }

}
