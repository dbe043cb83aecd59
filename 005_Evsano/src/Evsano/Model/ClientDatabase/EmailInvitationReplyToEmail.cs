/*
 * One reply-to address for an invitation, with the same two-way linking as the history entries.
 * Setting VEM_EmailInvitation adds the row to the invitation's VEM_InvitationReplyToEmail and
 * copies the invitation's Id into InvitationId. The key is a non-nullable int and there is no
 * guard flag, so removing the reference leaves the old id in InvitationId.
 */
namespace Evsano.Model.ClientDatabase
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;

    [DataContract]
    public partial class EmailInvitationReplyToEmail
    {
        [DataMember]
        private int _invitationId;
        private EmailInvitation _vEM_EmailInvitation;
    
        [DataMember]
        public virtual int Id { get; set; }
    
        public virtual int InvitationId
        {
            get { return _invitationId; }
            set
            {
                if (_invitationId != value)
                {
                    // A new key that disagrees with a loaded invitation drops the reference, which
                    // also removes this row from that invitation's list; the key then takes the
                    // new value.
                    if (VEM_EmailInvitation != null && VEM_EmailInvitation.Id != value)
                    {
                        VEM_EmailInvitation = null;
                    }
                    _invitationId = value;
                }
            }
        }
    
        [DataMember]
        public virtual string Email { get; set; }
    
        #region Navigation Properties
    
        public virtual EmailInvitation VEM_EmailInvitation
        {
            get
            {
                return _vEM_EmailInvitation;
            }
            set
            {
                if (!ReferenceEquals(_vEM_EmailInvitation, value))
                {
                    var previousValue = _vEM_EmailInvitation;
                    _vEM_EmailInvitation = value;
                    FixupVEM_EmailInvitation(previousValue);
                }
            }
        }

        private void FixupVEM_EmailInvitation(EmailInvitation previousValue)
        {
            if (previousValue != null && previousValue.VEM_InvitationReplyToEmail.Contains(this))
            {
                previousValue.VEM_InvitationReplyToEmail.Remove(this);
            }
    
            if (VEM_EmailInvitation != null)
            {
                if (!VEM_EmailInvitation.VEM_InvitationReplyToEmail.Contains(this))
                {
                    VEM_EmailInvitation.VEM_InvitationReplyToEmail.Add(this);
                }
                if (InvitationId != VEM_EmailInvitation.Id)
                {
                    // Going through the property re-enters the setter, where the Id check finds a
                    // match and keeps the reference.
                    InvitationId = VEM_EmailInvitation.Id;
                }
            }
        }

        #endregion    
    }
}
