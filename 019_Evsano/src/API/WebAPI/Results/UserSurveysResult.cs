using System.Collections.Generic;
using System.Runtime.Serialization;

using System.ComponentModel;
using Evsano.API.WebAPI.Definition.Survey;

namespace Evsano.API.WebAPI.Results
{
    /// <summary>
    /// Result container for user surveys API call
    /// </summary>
    [DataContract]
    public class UserSurveysResult
    {
        /// <summary>
        /// User surveys
        /// </summary>
        [DataMember]
        [Description("User surveys")]
        public IList<Definition.Survey.Survey> Surveys { get; set; }
    }
}
