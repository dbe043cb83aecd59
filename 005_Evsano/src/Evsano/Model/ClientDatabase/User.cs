/*
 * Holds a user record as a data-contract entity: scalar columns plus navigation collections of
 * related entities, and it keeps both ends of each relationship in step in memory. Each collection
 * property creates a FixupCollection the first time it is read and subscribes the matching Fixup
 * handler to its CollectionChanged event. The setter moves that subscription whenever the
 * collection is replaced. When items are added or removed, the handler sets or clears the
 * back-reference on each item, or, for UserGroups, adds or removes this user in the group's own
 * Users collection.
 */
namespace Evsano.Model.ClientDatabase {
    using System;

    using System.Collections.Generic;


    using System.Data.Entity.Infrastructure;

    using System.Linq;


    using Evsano.Model;

    using Newtonsoft.Json;


    using System.Runtime.Serialization;

    

    /// <summary>

    /// There are no comments for User in the schema.

    /// </summary>

    [DataContract()]

    public partial class User

    {

        #region Primitive Properties

    

        /// <summary>

        /// There are no comments for Id in the schema.

        /// </summary>

        [DataMember()]

        public virtual int Id

        {

            // Plain auto-property. Changing Id later does not update the UserId held by related
            // items such as UserEventSubscription, which copies Id only at the moment its User is
            // assigned.
            get;

            set;

        }

    

        /// <summary>

        /// There are no comments for Email in the schema.

        /// </summary>

        [DataMember()]

        public virtual string Email

        {

            get;

            set;

        }

    

        /// <summary>

        /// There are no comments for FirstName in the schema.

        /// </summary>

        [DataMember()]

        public virtual string FirstName

        {

            get;

            set;

        }

    

        /// <summary>

        /// There are no comments for LastName in the schema.

        /// </summary>

        [DataMember()]

        public virtual string LastName

        {

            get;

            set;

        }

    

        /// <summary>

        /// There are no comments for Title in the schema.

        /// </summary>

        [DataMember()]

        public virtual string Title

        {

            get;

            set;

        }

    

        /// <summary>

        /// There are no comments for Description in the schema.

        /// </summary>

        [DataMember()]

        public virtual string Description

        {

            get;

            set;

        }

    

        /// <summary>

        /// There are no comments for Active in the schema.

        /// </summary>

        [DataMember()]

        public virtual bool Active

        {

            // A bool defaults to false, so a newly constructed User is inactive until Active is
            // set.
            get;

            set;

        }

    

        /// <summary>

        /// There are no comments for Language in the schema.

        /// </summary>

        [DataMember()]

        public virtual string Language

        {

            get;

            set;

        }

    

        /// <summary>

        /// There are no comments for TimeZoneName in the schema.

        /// </summary>

        [DataMember()]

        public virtual string TimeZoneName

        {

            get;

            set;

        }

    

        /// <summary>

        /// There are no comments for CreatedBy in the schema.

        /// </summary>

        [DataMember()]

        public virtual Nullable<int> CreatedBy

        {

            get;

            set;

        }

    

        /// <summary>

        /// There are no comments for CreationDate in the schema.

        /// </summary>

        [DataMember()]

        public virtual System.DateTime CreationDate

        {

            // This is non-nullable, unlike LastModificationDate and LastLoginTime, so a new User
            // holds DateTime.MinValue here until it is assigned.
            get;

            set;

        }

    

        /// <summary>

        /// There are no comments for LastModifiedBy in the schema.

        /// </summary>

        [DataMember()]

        public virtual Nullable<int> LastModifiedBy

        {

            get;

            set;

        }

    

        /// <summary>

        /// There are no comments for LastModificationDate in the schema.

        /// </summary>

        [DataMember()]

        public virtual Nullable<System.DateTime> LastModificationDate

        {

            get;

            set;

        }

    

        /// <summary>

        /// There are no comments for IsSystemUser in the schema.

        /// </summary>

        [DataMember()]

        public virtual bool IsSystemUser

        {

            get;

            set;

        }

    

        /// <summary>

        /// There are no comments for LastLoginTime in the schema.

        /// </summary>

        [DataMember()]

        public virtual Nullable<System.DateTime> LastLoginTime

        {

            // Null is the only way to express that no login has been recorded; there is no
            // sentinel date.
            get;

            set;

        }

    

        /// <summary>

        /// There are no comments for UserName in the schema.

        /// </summary>

        [DataMember()]

        public virtual string UserName

        {

            get;

            set;

        }

    

        /// <summary>

        /// There are no comments for RemoteAgentPhoneNumber in the schema.

        /// </summary>

        [DataMember()]

        public virtual string RemoteAgentPhoneNumber

        {

            get;

            set;

        }

    

        /// <summary>

        /// There are no comments for DefaultAudioMonitoringProject in the schema.

        /// </summary>

        [DataMember()]

        public virtual Nullable<int> DefaultAudioMonitoringProject

        {

            // Only the number is stored; no navigation property to a project is kept on this
            // class.
            get;

            set;

        }

    

        /// <summary>

        /// There are no comments for ExternalId in the schema.

        /// </summary>

        [DataMember()]

        public virtual Nullable<int> ExternalId

        {

            get;

            set;

        }

    

        /// <summary>

        /// There are no comments for MarketSightId in the schema.

        /// </summary>

        [DataMember()]

        public virtual string MarketSightId

        {

            get;

            set;

        }

    

        /// <summary>

        /// There are no comments for MarketSightActive in the schema.

        /// </summary>

        [DataMember()]

        public virtual bool MarketSightActive

        {

            get;

            set;

        }

    

        /// <summary>

        /// There are no comments for MarketSightEnableRelink in the schema.

        /// </summary>

        [DataMember()]

        public virtual Nullable<bool> MarketSightEnableRelink

        {

            // This is a three-state value: null is distinct from false, so callers that test it
            // must handle null separately.
            get;

            set;

        }

    

        #endregion

    

        #region Navigation Properties

    

        /// <summary>

        /// There are no comments for UserRecentSurveys in the schema.

        /// </summary>

        [DataMember()]

        private ICollection<UserRecentSurvey> _userRecentSurveys;

        /// <summary>
        /// The backing field above carries [DataMember], so data-contract serialization works on
        /// the field itself rather than going through this getter and setter.
        /// </summary>
        public virtual ICollection<UserRecentSurvey> UserRecentSurveys

        {

            get

            {

                // Reading never yields null. A null field, including one left null by assigning
                // null through the setter, is replaced here by a new empty FixupCollection.
                if (_userRecentSurveys == null)

                {

                    var newCollection = new FixupCollection<UserRecentSurvey>();

                    // The handler is subscribed before the collection is published, so every later
                    // Add or Remove on it passes through FixupUserRecentSurveys.
                    newCollection.CollectionChanged += FixupUserRecentSurveys;

                    _userRecentSurveys = newCollection;

                }

                return _userRecentSurveys;

            }

            set

            {

                // Assigning the instance already held is a no-op, so the subscription is left
                // exactly as it was.
                if (!ReferenceEquals(_userRecentSurveys, value))

                {

                    var previousValue = _userRecentSurveys as FixupCollection<UserRecentSurvey>;

                    if (previousValue != null)

                    {

                        // Detaching from the outgoing collection stops later edits to that
                        // collection from rewriting the User of its items.
                        previousValue.CollectionChanged -= FixupUserRecentSurveys;

                    }

                    _userRecentSurveys = value;

                    // Only a FixupCollection gets the handler. Any other ICollection is stored as
                    // given, and adding to or removing from it changes no back-references.
                    var newValue = value as FixupCollection<UserRecentSurvey>;

                    if (newValue != null)

                    {

                        // Items already inside the assigned collection are not fixed up here. Only
                        // items added or removed after this point reach the handler.
                        newValue.CollectionChanged += FixupUserRecentSurveys;

                    }

                }

            }

        }

    

        /// <summary>

        /// There are no comments for UserGroups in the schema.

        /// </summary>

        private ICollection<UserGroup> _userGroups;

        /// <summary>
        /// Unlike the surveys field, this backing field has no [DataMember], so group membership is
        /// not part of the serialized data contract. It is the many-to-many side paired with
        /// UserGroup.Users.
        /// </summary>
        public virtual ICollection<UserGroup> UserGroups

        {

            get

            {

                if (_userGroups == null)

                {

                    // Wiring follows the same pattern as UserRecentSurveys, but the handler edits
                    // the group's Users collection instead of setting a single reference.
                    var newCollection = new FixupCollection<UserGroup>();

                    newCollection.CollectionChanged += FixupUserGroups;

                    _userGroups = newCollection;

                }

                return _userGroups;

            }

            set

            {

                if (!ReferenceEquals(_userGroups, value))

                {

                    var previousValue = _userGroups as FixupCollection<UserGroup>;

                    if (previousValue != null)

                    {

                        previousValue.CollectionChanged -= FixupUserGroups;

                    }

                    _userGroups = value;

                    var newValue = value as FixupCollection<UserGroup>;

                    if (newValue != null)

                    {

                        newValue.CollectionChanged += FixupUserGroups;

                    }

                }

            }

        }

    

        /// <summary>

        /// There are no comments for UserEventSubscriptions in the schema.

        /// </summary>

        [DataMember()]

        private ICollection<UserEventSubscription> _userEventSubscriptions;

        /// <summary>
        /// This follows the same lazy-create and rewire pattern. Its handler is the one case here
        /// whose counterpart, UserEventSubscription.User, is shown: assigning that reference also
        /// syncs UserId and the collection on the previous user.
        /// </summary>
        public virtual ICollection<UserEventSubscription> UserEventSubscriptions

        {

            get

            {

                if (_userEventSubscriptions == null)

                {

                    // The new collection is empty, so no existing subscriptions are fixed up when
                    // it is created.
                    var newCollection = new FixupCollection<UserEventSubscription>();

                    newCollection.CollectionChanged += FixupUserEventSubscriptions;

                    _userEventSubscriptions = newCollection;

                }

                return _userEventSubscriptions;

            }

            set

            {

                if (!ReferenceEquals(_userEventSubscriptions, value))

                {

                    var previousValue = _userEventSubscriptions as FixupCollection<UserEventSubscription>;

                    if (previousValue != null)

                    {

                        previousValue.CollectionChanged -= FixupUserEventSubscriptions;

                    }

                    _userEventSubscriptions = value;

                    var newValue = value as FixupCollection<UserEventSubscription>;

                    if (newValue != null)

                    {

                        newValue.CollectionChanged += FixupUserEventSubscriptions;

                    }

                }

            }

        }

    

        /// <summary>

        /// There are no comments for UserRecentTemplates in the schema.

        /// </summary>

        [DataMember()]

        private ICollection<UserRecentTemplate> _userRecentTemplates;

        /// <summary>
        /// This follows the same pattern as UserRecentSurveys, and the backing field is a data
        /// member.
        /// </summary>
        public virtual ICollection<UserRecentTemplate> UserRecentTemplates

        {

            get

            {

                if (_userRecentTemplates == null)

                {

                    var newCollection = new FixupCollection<UserRecentTemplate>();

                    newCollection.CollectionChanged += FixupUserRecentTemplates;

                    _userRecentTemplates = newCollection;

                }

                return _userRecentTemplates;

            }

            set

            {

                if (!ReferenceEquals(_userRecentTemplates, value))

                {

                    var previousValue = _userRecentTemplates as FixupCollection<UserRecentTemplate>;

                    if (previousValue != null)

                    {

                        previousValue.CollectionChanged -= FixupUserRecentTemplates;

                    }

                    _userRecentTemplates = value;

                    var newValue = value as FixupCollection<UserRecentTemplate>;

                    if (newValue != null)

                    {

                        newValue.CollectionChanged += FixupUserRecentTemplates;

                    }

                }

            }

        }

    

        /// <summary>

        /// There are no comments for SocialMediaAccounts in the schema.

        /// </summary>

        [DataMember()]

        private ICollection<SocialMediaAccount> _socialMediaAccounts;

        /// <summary>
        /// This follows the same pattern. Items added here get their User set to this instance by
        /// FixupSocialMediaAccounts.
        /// </summary>
        public virtual ICollection<SocialMediaAccount> SocialMediaAccounts

        {

            get

            {

                if (_socialMediaAccounts == null)

                {

                    var newCollection = new FixupCollection<SocialMediaAccount>();

                    newCollection.CollectionChanged += FixupSocialMediaAccounts;

                    _socialMediaAccounts = newCollection;

                }

                return _socialMediaAccounts;

            }

            set

            {

                if (!ReferenceEquals(_socialMediaAccounts, value))

                {

                    var previousValue = _socialMediaAccounts as FixupCollection<SocialMediaAccount>;

                    if (previousValue != null)

                    {

                        previousValue.CollectionChanged -= FixupSocialMediaAccounts;

                    }

                    _socialMediaAccounts = value;

                    var newValue = value as FixupCollection<SocialMediaAccount>;

                    if (newValue != null)

                    {

                        newValue.CollectionChanged += FixupSocialMediaAccounts;

                    }

                }

            }

        }

    

        /// <summary>

        /// There are no comments for Offline_Contact in the schema.

        /// </summary>

        [DataMember()]

        private ICollection<Offline_Contact> _offline_Contact;

        /// <summary>
        /// The property name matches the entity type name Offline_Contact. The handler sets each
        /// contact's User back-reference.
        /// </summary>
        public virtual ICollection<Offline_Contact> Offline_Contact

        {

            get

            {

                if (_offline_Contact == null)

                {

                    var newCollection = new FixupCollection<Offline_Contact>();

                    newCollection.CollectionChanged += FixupOffline_Contact;

                    _offline_Contact = newCollection;

                }

                return _offline_Contact;

            }

            set

            {

                if (!ReferenceEquals(_offline_Contact, value))

                {

                    var previousValue = _offline_Contact as FixupCollection<Offline_Contact>;

                    if (previousValue != null)

                    {

                        previousValue.CollectionChanged -= FixupOffline_Contact;

                    }

                    _offline_Contact = value;

                    var newValue = value as FixupCollection<Offline_Contact>;

                    if (newValue != null)

                    {

                        newValue.CollectionChanged += FixupOffline_Contact;

                    }

                }

            }

        }

    

        /// <summary>

        /// There are no comments for Offline_Devices in the schema.

        /// </summary>

        [DataMember()]

        private ICollection<Offline_Device> _offline_Devices;

        /// <summary>
        /// This follows the same pattern. Each Offline_Device added here is pointed at this user
        /// through its User reference.
        /// </summary>
        public virtual ICollection<Offline_Device> Offline_Devices

        {

            get

            {

                if (_offline_Devices == null)

                {

                    var newCollection = new FixupCollection<Offline_Device>();

                    newCollection.CollectionChanged += FixupOffline_Devices;

                    _offline_Devices = newCollection;

                }

                return _offline_Devices;

            }

            set

            {

                if (!ReferenceEquals(_offline_Devices, value))

                {

                    var previousValue = _offline_Devices as FixupCollection<Offline_Device>;

                    if (previousValue != null)

                    {

                        previousValue.CollectionChanged -= FixupOffline_Devices;

                    }

                    _offline_Devices = value;

                    var newValue = value as FixupCollection<Offline_Device>;

                    if (newValue != null)

                    {

                        newValue.CollectionChanged += FixupOffline_Devices;

                    }

                }

            }

        }

    

        /// <summary>

        /// There are no comments for Offline_Message in the schema.

        /// </summary>

        private ICollection<Offline_Message> _offline_Message;

        /// <summary>
        /// There is no [DataMember] on this field, so messages are not serialized with the user.
        /// The back-reference this collection maintains is the item's Sender, not a User property.
        /// </summary>
        public virtual ICollection<Offline_Message> Offline_Message

        {

            get

            {

                if (_offline_Message == null)

                {

                    var newCollection = new FixupCollection<Offline_Message>();

                    newCollection.CollectionChanged += FixupOffline_Message;

                    _offline_Message = newCollection;

                }

                return _offline_Message;

            }

            set

            {

                if (!ReferenceEquals(_offline_Message, value))

                {

                    var previousValue = _offline_Message as FixupCollection<Offline_Message>;

                    if (previousValue != null)

                    {

                        previousValue.CollectionChanged -= FixupOffline_Message;

                    }

                    _offline_Message = value;

                    var newValue = value as FixupCollection<Offline_Message>;

                    if (newValue != null)

                    {

                        newValue.CollectionChanged += FixupOffline_Message;

                    }

                }

            }

        }

    

        /// <summary>

        /// There are no comments for Offline_MessageUser in the schema.

        /// </summary>

        private ICollection<Offline_MessageUser> _offline_MessageUser;

        /// <summary>
        /// There is no [DataMember] on this field either. The handler sets the item's single-valued
        /// Users reference, despite the plural name.
        /// </summary>
        public virtual ICollection<Offline_MessageUser> Offline_MessageUser

        {

            get

            {

                if (_offline_MessageUser == null)

                {

                    var newCollection = new FixupCollection<Offline_MessageUser>();

                    newCollection.CollectionChanged += FixupOffline_MessageUser;

                    _offline_MessageUser = newCollection;

                }

                return _offline_MessageUser;

            }

            set

            {

                if (!ReferenceEquals(_offline_MessageUser, value))

                {

                    var previousValue = _offline_MessageUser as FixupCollection<Offline_MessageUser>;

                    if (previousValue != null)

                    {

                        previousValue.CollectionChanged -= FixupOffline_MessageUser;

                    }

                    _offline_MessageUser = value;

                    var newValue = value as FixupCollection<Offline_MessageUser>;

                    if (newValue != null)

                    {

                        newValue.CollectionChanged += FixupOffline_MessageUser;

                    }

                }

            }

        }

    

        /// <summary>
        /// NewItems and OldItems are null for change kinds that carry no items of that sort (a
        /// reset carries neither), hence the two separate null checks. A replace carries both and
        /// is handled as a removal plus an addition.
        /// </summary>
        private void FixupUserRecentSurveys(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)

        {

            if (e.NewItems != null)

            {

                foreach (UserRecentSurvey item in e.NewItems)

                {

                    // The assignment is unconditional, so it overwrites whatever User the item
                    // held before.
                    item.User = this;

                }

            }

            if (e.OldItems != null)

            {

                foreach (UserRecentSurvey item in e.OldItems)

                {

                    // The identity check leaves an item alone once it has already been assigned to
                    // another user, so removing it from here does not wipe out its new owner.
                    if (ReferenceEquals(item.User, this))

                    {

                        item.User = null;

                    }

                }

            }

        }

    

        /// <summary>
        /// This maintains a many-to-many link: instead of a single reference, the group's own Users
        /// collection is edited. The Contains checks make the mirrored step a no-op once both sides
        /// already hold each other, so this handler and UserGroup.FixupUsers settle after one round
        /// without adding duplicates.
        /// </summary>
        private void FixupUserGroups(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)

        {

            if (e.NewItems != null)

            {

                foreach (UserGroup item in e.NewItems)

                {

                    // If this check were missing, a user already listed in the group would be
                    // appended again, because collections permit duplicates.
                    if (!item.Users.Contains(this))

                    {

                        item.Users.Add(this);

                    }

                }

            }

            if (e.OldItems != null)

            {

                foreach (UserGroup item in e.OldItems)

                {

                    // Removing only when present avoids raising a Remove event on the group for a
                    // user it never held.
                    if (item.Users.Contains(this))

                    {

                        item.Users.Remove(this);

                    }

                }

            }

        }

    

        /// <summary>
        /// Example of moving subscription S from user A to user B by calling
        /// B.UserEventSubscriptions.Add(S). This handler sets S.User = B, and S.FixupUser removes S
        /// from A's collection. A's handler then sees S.User is B and leaves it. S.FixupUser next
        /// finds S already in B's collection, so it skips the Add, and finally it sets UserId to
        /// B.Id.
        /// </summary>
        private void FixupUserEventSubscriptions(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)

        {

            if (e.NewItems != null)

            {

                foreach (UserEventSubscription item in e.NewItems)

                {

                    // Setting User runs UserEventSubscription.FixupUser, which keeps UserId and
                    // the previous user's collection consistent with this assignment.
                    item.User = this;

                }

            }

            if (e.OldItems != null)

            {

                foreach (UserEventSubscription item in e.OldItems)

                {

                    // This check matters during a move: by the time the old user's collection
                    // raises its Remove event, S.User already points at the new user, so nulling
                    // it here would undo the move.
                    if (ReferenceEquals(item.User, this))

                    {

                        // Clearing the reference goes through UserEventSubscription's User setter,
                        // whose FixupUser call finds S already gone from this collection and
                        // leaves UserId unchanged.
                        item.User = null;

                    }

                }

            }

        }

    

        /// <summary>
        /// This uses the same one-to-many fixup, applied to UserRecentTemplate.User.
        /// </summary>
        private void FixupUserRecentTemplates(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)

        {

            if (e.NewItems != null)

            {

                foreach (UserRecentTemplate item in e.NewItems)

                {

                    item.User = this;

                }

            }

            if (e.OldItems != null)

            {

                foreach (UserRecentTemplate item in e.OldItems)

                {

                    // Only a template that still points at this user is detached.
                    if (ReferenceEquals(item.User, this))

                    {

                        item.User = null;

                    }

                }

            }

        }

    

        /// <summary>
        /// This uses the same one-to-many fixup, applied to SocialMediaAccount.User.
        /// </summary>
        private void FixupSocialMediaAccounts(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)

        {

            if (e.NewItems != null)

            {

                foreach (SocialMediaAccount item in e.NewItems)

                {

                    item.User = this;

                }

            }

            if (e.OldItems != null)

            {

                foreach (SocialMediaAccount item in e.OldItems)

                {

                    if (ReferenceEquals(item.User, this))

                    {

                        item.User = null;

                    }

                }

            }

        }

    

        /// <summary>
        /// This uses the same one-to-many fixup, applied to Offline_Contact.User.
        /// </summary>
        private void FixupOffline_Contact(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)

        {

            if (e.NewItems != null)

            {

                foreach (Offline_Contact item in e.NewItems)

                {

                    item.User = this;

                }

            }

            if (e.OldItems != null)

            {

                foreach (Offline_Contact item in e.OldItems)

                {

                    if (ReferenceEquals(item.User, this))

                    {

                        item.User = null;

                    }

                }

            }

        }

    

        /// <summary>
        /// This uses the same one-to-many fixup, applied to Offline_Device.User.
        /// </summary>
        private void FixupOffline_Devices(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)

        {

            if (e.NewItems != null)

            {

                foreach (Offline_Device item in e.NewItems)

                {

                    item.User = this;

                }

            }

            if (e.OldItems != null)

            {

                foreach (Offline_Device item in e.OldItems)

                {

                    if (ReferenceEquals(item.User, this))

                    {

                        item.User = null;

                    }

                }

            }

        }

    

        /// <summary>
        /// Here the back-reference being kept in step is the message's Sender, so adding a message
        /// to this collection makes this user its sender.
        /// </summary>
        private void FixupOffline_Message(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)

        {

            if (e.NewItems != null)

            {

                foreach (Offline_Message item in e.NewItems)

                {

                    item.Sender = this;

                }

            }

            if (e.OldItems != null)

            {

                foreach (Offline_Message item in e.OldItems)

                {

                    // A message whose Sender has already been changed to another user keeps that
                    // sender.
                    if (ReferenceEquals(item.Sender, this))

                    {

                        item.Sender = null;

                    }

                }

            }

        }

    

        /// <summary>
        /// This is the same pattern, but the item's reference to this user is named Users.
        /// </summary>
        private void FixupOffline_MessageUser(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)

        {

            if (e.NewItems != null)

            {

                foreach (Offline_MessageUser item in e.NewItems)

                {

                    item.Users = this;

                }

            }

            if (e.OldItems != null)

            {

                foreach (Offline_MessageUser item in e.OldItems)

                {

                    if (ReferenceEquals(item.Users, this))

                    {

                        item.Users = null;

                    }

                }

            }

        }

    

        #endregion

    }

}
