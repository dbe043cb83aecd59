/*
 * Defines a language entry with a string id, code and name. It also defines a Languages wrapper
 * that bundles the available entries with a flag telling whether a language question exists.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.Questionnaires
{
    [DataContract]
    public class Language
    {
        [DataMember]
        public string Id { get; set; }
        [DataMember]
        public string Code { get; set; }
        [DataMember]
        public string Name { get; set; }

    }
    [DataContract]
    public class Languages
    {
        [DataMember]
        public IEnumerable<Language> AvailableLanguages { get; set; }
        [DataMember]
        public bool IsLangQuestionExist { get; set; }
    }
}
