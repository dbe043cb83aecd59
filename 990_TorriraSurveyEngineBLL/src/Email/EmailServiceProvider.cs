namespace Torrira.SurveyEngine.BLL.Email
{
    /// <summary>
    /// Offer access to the an instance of the <see cref="IEmailService"/>
    /// </summary>
    public class EmailServiceProvider
    {
        private static IEmailService emailServiceInstance;

        /// <summary>
        /// Initialize the email service of the SurveyEngine that can create survey email jobs
        /// </summary>
        /// <param name="emailService"> A messenger for SurveyEngine to create email job</param>
        public static void Initialize(IEmailService emailService)
        {
            // A later call replaces the earlier service. GetService returns null until this has
            // been called.
            emailServiceInstance = emailService;
        }

        /// <summary>
        /// Returns an instance of the email service
        /// </summary>
        /// <returns>An instance of the email service</returns>
        public static IEmailService GetService()
        {
            return emailServiceInstance;
        }
    }
}
