namespace Evsano.API.Exceptions.SurveyEngine
{
    /// <summary>
    /// A redirection (termination or re-access URL) the survey engine was asked to follow is no
    /// valid URI; the URL as given is kept.
    /// </summary>
    public class InvalidUriRedirectionException : SurveyEngineException
    {
        public string Url { get; private set; }

        public InvalidUriRedirectionException(string url)
            : base(null)
        {
            this.Url = url;
        }

        public override string Message
        {
            get
            {
                return string.Format("##ErrorMessage_InvalidUriValue##:{0}", Url);
            }
        }

        public override Evsano.API.Enums.MessageCodeType ErrorMessageCode
        {
            get
            {
                return Evsano.API.Enums.MessageCodeType.InvalidUriValue;
            }
        }
    }
}
