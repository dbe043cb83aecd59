namespace Evsano.API.Enums
{
    public enum TranslationMessageType
    {
        /// <summary>
        /// SystemDefault is zero, so a default message is the system one.
        /// </summary>
        SystemDefault = 0,
		UserDefined = 1,
		/// <summary>
		/// The survey's error messages, which the portal's messages translator lists (new value).
		/// </summary>
		ErrorMessage = 2
	}
}
