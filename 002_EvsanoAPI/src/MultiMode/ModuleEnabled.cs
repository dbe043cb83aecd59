namespace Evsano.API.MultiMode
{
    #region System

    #endregion

    #region Libraries

    #endregion

    #region Application

    #endregion

    /// <summary>
    /// An enumeration of API enabled points.
    /// </summary>
    public enum ModuleEnabled
    {
        /// <summary>
        /// These are ordinal values, not bit flags: ENABLED_ANY is 7 by position, not the OR of the
        /// others.
        /// </summary>
        NO_MODULE = 0x0,
        ENABLED_CATI = 0x1,
        ENABLED_CAPI = 0x2,
        ENABLED_CAWI = 0x3,
        ENABLED_A4S = 0x4,
        ENABLED_PRONTO = 0x5,
        ENABLED_MANUAL = 0x6,
		ENABLED_ANY = 0x7,
		/// <summary>
		/// HAS_WEBSURVEY comes after ENABLED_ANY, so it is not covered by it.
		/// </summary>
		HAS_WEBSURVEY = 0x8,
        AnyEnabled = 9,
        Automated = 10,
        CAPI = 11,
        CATI = 12,
        CAWI = 13,
        Manual = 14,
        Pronto = 15,
        // The project page itself, no single module's page (the portal's project model).
        Page = 16,
	};
}
