/*
 * Carries a company record together with its primary contact's name, email and phone number. The
 * Column attributes tie the four short contact property names to their longer PrimaryContact
 * column names, while Id and Name keep their own names.
 */
using CommandCenter.API.Attributes;
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.Portal
{
    [DataContract]
    public class Company
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        [Column(Name = "PrimaryContactFirstName")]
        public string FirstName { get; set; }

        [DataMember]
        [Column(Name = "PrimaryContactLastName")]
        public string LastName { get; set; }

        [DataMember]
        [Column(Name = "PrimaryContactEmail")]
        public string Email { get; set; }

        [DataMember]
        [Column(Name = "PrimaryContactPhoneNumber")]
        public string PhoneNumber { get; set; }
    }
}
