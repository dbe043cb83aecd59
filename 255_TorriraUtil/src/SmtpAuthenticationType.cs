namespace Torrira.Util
{
    /// <summary>
    /// SmtpAuthenticationType can be used to if the SMTP server requires Authentication before sending mails
    /// </summary>
    public enum SmtpAuthenticationType
    {
        /// <summary>
        /// when the STMP server requires login authentication
        /// </summary>
        LOGIN,
        /// <summary>
        /// when the STMP server requires PLAIN authentication
        /// </summary>
        PLAIN,
        /// <summary>
        /// when STMP server requires CRAM_MD5 authentication
        /// </summary>
        CRAM_MD5,
    }
}
