/*
 * Survey engine exception for a numeric code with no error message; it stores the code and appends
 * it to a placeholder token in Message.
 */
namespace Evsano.API.Exceptions.SurveyEngine
{
    public class ErrorMessageNotFoundException : SurveyEngineException
    {
        public int Code { get; set; }

        public ErrorMessageNotFoundException(int code)
        {
            Code = code;
        }

        public ErrorMessageNotFoundException(Enums.MessageCodeType code)
        {
            Code = (int)code;
        }

        /// <summary>
        /// Overrides the base's empty message; for example, code 42 yields the token followed by
        /// ":42".
        /// </summary>
        public override string Message => $"##ErrorMessage_ErrorMessageNotFound##:{Code}";

        public override Enums.MessageCodeType ErrorMessageCode => Enums.MessageCodeType.ErrorMessageNotFound;
    }
}
