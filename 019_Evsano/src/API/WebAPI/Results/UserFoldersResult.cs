/*
 * Data contract returning the user's folders as Folder objects from the survey definitions
 * namespace.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using Evsano.API.WebAPI.Definition.Survey;

namespace Evsano.API.WebAPI.Results
{
    [DataContract]
    public class UserFoldersResult
    {
        [DataMember]
        [Description("User folders")]
        public IList<Folder> Folders { get; set; }
    }
}
