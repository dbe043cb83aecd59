namespace Evsano.API.Enums
{
    public enum SystemAnswerType : byte
    {
        /// <summary>
        /// Language is zero, so a default system answer reads as Language.
        /// </summary>
        Language = 0,
        TimeZone = 1,
        Email = 2,
        Phone = 3,
        Appointment = 4
    }
}
