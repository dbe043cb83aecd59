// Stand-in for Twilio.TwiML's TwilioResponse (not served): only what the portal calls. The markup is written by the
// served Twilio package's MessagingResponse.
using Twilio.TwiML.Messaging;

namespace Twilio.TwiML
{
    public class TwilioResponse
    {
        private readonly MessagingResponse response = new MessagingResponse();

        /// <summary>Adds an SMS reply with the given text.</summary>
        public TwilioResponse Sms(string body)
        {
            response.Append(new Message(body));
            return this;
        }

        public override string ToString()
        {
            return response.ToString();
        }
    }
}
