namespace Evsano.API.Enums.Actions
{
    /// <summary>
    /// A placeholder mechanism to redirect logic to type-safe operations.
    /// The enumeration begins at zero, as we want to index into a property array for the Action.
    /// </summary>
    public enum BranchToProperties
    {
        /// <summary>
        /// Each value is an index into the action's property array, so the values must stay
        /// contiguous from zero.
        /// </summary>
        Question = 0,
        Relative = 1,
        AutoClean = 2,
        QuestionIdToBranchTo = 3,
        BranchTo = 4,
        BranchToType = 5,
        JumpToValueType = 6,
        Lastpage = 7
    }

    /// <summary>
    /// A collection of properties that are required for the BranchTo action.
    /// </summary>
    public enum BranchToRequiredProperties
	{
        /// <summary>
        /// These values must equal the matching BranchToProperties members, so the same index works
        /// for both.
        /// </summary>
        Question = 0, // Inherited from the concrete type base.
        Relative = 1
    }

}
