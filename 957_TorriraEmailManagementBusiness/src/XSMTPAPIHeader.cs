/*
 * Holds the tracking ids and API credentials sent in the X-SMTPAPI header as a unique_args object.
 * The DataMember names reuse the same short key constants as ToJson, so data contract
 * serialization and the hand-built JSON share one set of keys.
 */
using System.Runtime.Serialization;

namespace Torrira.EmailManagement.Business
{
    [DataContract]
    public class XSMTPAPIHeader
    {
        public const string CLIENTID_KEY = "cid";
        public const string SURVEYID_KEY = "sid";
        public const string INVITATIONID_KEY = "iid";
        public const string SERVERID_KEY = "srid";
        public const string RESPONDENTID_KEY = "rid";
        public const string API_KEY = "akey";
        public const string API_SECRET = "asecret";

        [DataMember(Name = SERVERID_KEY)]
        public int ServerId { get; set; }

        [DataMember(Name = CLIENTID_KEY)]
        public int ClientId { get; set; }

        [DataMember(Name = SURVEYID_KEY)]
        public int SurveyId { get; set; }

        [DataMember(Name = INVITATIONID_KEY)]
        public int InvitationId { get; set; }

        [DataMember(Name = RESPONDENTID_KEY)]
        public int RespondentId { get; set; }

        [DataMember(Name = API_KEY)]
        public string ApiKey { get; set; }

        [DataMember(Name = API_SECRET)]
        public string ApiSecret { get; set; }

        /// <summary>
        /// Builds the JSON by string formatting rather than a serializer, so every value, numbers
        /// included, is written as a quoted string. For example, ClientId 5 gives "cid":"5", and a
        /// null ApiKey gives "akey":"". The newlines and spaces inside the verbatim literal remain
        /// in the output.
        /// </summary>
        public string ToJson()
        {
            return string.Format(@"{{""unique_args"":{{""{0}"":""{1}"",
                                        ""{2}"":""{3}"", 
                                        ""{4}"":""{5}"", 
                                        ""{6}"":""{7}"", 
                                        ""{8}"":""{9}"",
                                        ""{10}"":""{11}"",
                                        ""{12}"":""{13}""
                                      }}
                      }}", CLIENTID_KEY, ClientId, SURVEYID_KEY, SurveyId, INVITATIONID_KEY, InvitationId,
                      SERVERID_KEY, ServerId, RESPONDENTID_KEY, RespondentId, API_KEY, ApiKey, API_SECRET, ApiSecret);
        }
    }
}
