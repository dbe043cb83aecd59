/*
 * One entry in an invitation's history, holding recipient, status, timestamp and message values.
 * The InvitationId key and the VEM_EmailInvitation reference are kept in step. Setting the
 * reference adds the entry to the invitation's VEM_InvitationHistory and copies the invitation's
 * Id. Setting a key that does not match drops the reference. The _settingFK flag stops the
 * reference fixup from nulling the key while the key setter is running.
 */
namespace Evsano.Model.ClientDatabase
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;

    [DataContract]
    public partial class EmailInvitationHistory
    {
        [DataMember]
        private Nullable<int> _invitationId;
        private EmailInvitation _vEM_EmailInvitation;
        /// <summary>
        /// True only while the InvitationId setter runs; FixupVEM_EmailInvitation reads it to tell
        /// a key change from a plain unlink.
        /// </summary>
        private bool _settingFK = false;
    
        [DataMember]
        public virtual int Id { get; set; }
    
        public virtual Nullable<int> InvitationId
        {
            get { return _invitationId; }
            set
            {
                try
                {
                    _settingFK = true;
                    if (_invitationId != value)
                    {
                        // Example: the reference points to invitation 3 and InvitationId is set to
                        // 5. The reference is cleared and the entry leaves invitation 3's list.
                        // The key ends as 5 rather than null because the flag is set.
                        if (VEM_EmailInvitation != null && VEM_EmailInvitation.Id != value)
                        {
                            VEM_EmailInvitation = null;
                        }
                        _invitationId = value;
                    }
                }
                finally
                {
                    // The finally block resets the flag even if a fixup throws, so later unlinks
                    // can still null the key.
                    _settingFK = false;
                }
            }
        }
    
        [DataMember]
        public virtual Nullable<int> RespondentId { get; set; }
        [DataMember]
        public virtual string RecipientEmail { get; set; }
        [DataMember]
        public virtual string Status { get; set; }
        [DataMember]
        public virtual Nullable<System.DateTime> TimeStampGMT { get; set; }
        [DataMember]
        public virtual string Message { get; set; }
        [DataMember]
        public virtual string MessageId { get; set; }
    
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
            // Unhooks from the old invitation before linking the new one, so the entry never stays
            // listed under two invitations.
            if (previousValue != null && previousValue.VEM_InvitationHistory.Contains(this))
            {
                previousValue.VEM_InvitationHistory.Remove(this);
            }
    
            if (VEM_EmailInvitation != null)
            {
                if (!VEM_EmailInvitation.VEM_InvitationHistory.Contains(this))
                {
                    VEM_EmailInvitation.VEM_InvitationHistory.Add(this);
                }
                if (InvitationId != VEM_EmailInvitation.Id)
                {
                    InvitationId = VEM_EmailInvitation.Id;
                }
            }
            else if (!_settingFK)
            {
                // Reached only on a direct unlink, so the key is cleared together with the
                // reference.
                InvitationId = null;
            }
        }

        #endregion    
    }
}
