namespace Evsano.API.Panel
{
    #region System

    #endregion

    #region Libraries

    #endregion

    #region Application

    #endregion

    /// <summary>
    /// The type of email template.
    /// </summary>
    public enum EmailTemplateType : byte
    {
        /// <summary>
        /// Byte-backed; ActivationEmail is the default value 0.
        /// </summary>
        ActivationEmail = 0x0,
        ResetPassword
    }
}
