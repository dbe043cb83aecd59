namespace Evsano.API.Enums
{
    public enum RecallMode
    {
        /// <summary>
        /// Code is zero, so a default recall uses the code and not the text.
        /// </summary>
        Code = 0,
		Text = 1,
		PlainText = 2,
		SecuredTemporaryVariable = 3,
		Constant = 4,
		Question = 5,
		Variable = 6
	}
}
