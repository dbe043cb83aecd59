/*
 * Holds an Amazon SES region for an outgoing mail configuration and keeps a two-way link to that
 * configuration consistent with its own id. Assigning a configuration copies its id here, and
 * changing the id drops a linked configuration whose id no longer matches.
 */
namespace Evsano.Model.EvsanoDatabase
{
    using System.Runtime.Serialization;
    
    [DataContract]
    public class AmazonSesOutgoingMailConfiguration
    {
        /// <summary>
        /// The backing field, not the Id property, is the serialized member, so deserialization
        /// writes it directly and skips the setter's fixup.
        /// </summary>
        [DataMember] private int _id;
    
        public virtual int Id
        {
            get { return _id; }
            set
            {
                if (_id != value)
                {
                    // Only a linked configuration with a different id is dropped; linked to id 5,
                    // setting Id to 5 keeps it.
                    if (OutgoingMailConfiguration != null && OutgoingMailConfiguration.Id != value)
                    {
                        OutgoingMailConfiguration = null;
                    }
                    _id = value;
                }
            }
        }

        private OutgoingMailConfiguration _outgoingMailConfiguration;

        [DataMember]
        public virtual string Region { get; set; }

        public virtual OutgoingMailConfiguration OutgoingMailConfiguration
        {
            get { return _outgoingMailConfiguration; }
            set
            {
                // The reference check stops a repeat assignment from rerunning the fixup.
                if (!ReferenceEquals(_outgoingMailConfiguration, value))
                {
                    var previousValue = _outgoingMailConfiguration;
                    _outgoingMailConfiguration = value;
                    FixupOutgoingMailConfiguration(previousValue);
                }
            }
        }

        private void FixupOutgoingMailConfiguration(OutgoingMailConfiguration previousValue)
        {
            // Clear the old configuration's back-reference only if it still points here, so one
            // already relinked elsewhere is left alone.
            if (previousValue != null && ReferenceEquals(previousValue.AmazonSesOutgoingMailConfiguration, this))
            {
                previousValue.AmazonSesOutgoingMailConfiguration = null;
            }
    
            if (OutgoingMailConfiguration != null)
            {
                OutgoingMailConfiguration.AmazonSesOutgoingMailConfiguration = this;
                if (Id != OutgoingMailConfiguration.Id)
                {
                    // This goes through the Id setter, and since the ids now match the link
                    // survives; linked to id 5 while Id is 3, Id becomes 5.
                    Id = OutgoingMailConfiguration.Id;
                }
            }
        }
    }
}
