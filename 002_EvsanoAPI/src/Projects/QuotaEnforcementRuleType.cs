#region using

#endregion
namespace Evsano.API.Projects
{
    #region System

    #endregion

    #region Libraries

    #endregion

    #region Application

    #endregion

    /// <summary>
    /// Specifies what to do when running up against quota majority.
    /// The typed value is saved on DL214 QuotaEnforcement as int.
    /// </summary>
    public enum QuotaEnforcementRuleType
    {
        /// <summary>
        /// STRATA_GUARD_BYPASSED
        /// </summary>
        AllowOnClosedStrata = 0,

        /// <summary>
        /// STRATA_GUARD_BYPASSEDW
        /// </summary>
        AllowOnClosedStrataButWarn = 1,

        /// <summary>
        /// STRATA_GUARD_NO_BYPASS
        /// </summary>
        ProhibitInterviewsOnClosedStrata = 2
    }
}
