namespace Evsano.API.Projects
{
    using System.ComponentModel;

    public enum RulPriorityTypes
    {
        /// <summary>
        /// Declared order differs from the values; only Minus and Plus carry a Description equal to
        /// their number.
        /// </summary>
        None=-1,

        /// <summary>
        /// Minus or absolute
        /// </summary>
        [Description("2")]
        Minus=2,
        /// <summary>
        /// Equal is 0 and has no Description.
        /// </summary>
        Equal=0,
        /// <summary>
        /// Plus or addition
        /// </summary>
        [Description("1")]
        Plus=1
    }
}
