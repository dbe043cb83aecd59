using System.Runtime.Serialization;

namespace Evsano.API.WebAPI.Results
{
    /// <summary>
    /// An import's result with the message that goes with it (success text or the reason it failed).
    /// </summary>
    [DataContract]
    public class ResultMessage<TResult, TMessage>
    {
        public ResultMessage(TResult result, TMessage message)
        {
            Result = result;
            Message = message;
        }

        [DataMember]
        public TResult Result { get; set; }

        [DataMember]
        public TMessage Message { get; set; }
    }
}
