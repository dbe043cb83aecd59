namespace Evsano.Model.ClientDatabase {
    using System;


    using System.Data.Entity.Infrastructure;

    using System.Linq;


    using Evsano.Model;

    using Newtonsoft.Json;


    using System.Runtime.Serialization;

    

    /// <summary>

    /// There are no comments for UserEventSubscription in the schema.

    /// </summary>

    [DataContract()]

    public partial class UserEventSubscription

    {

        #region Primitive Properties

    

        /// <summary>

        /// There are no comments for Id in the schema.

        /// </summary>

        [DataMember()]

        public virtual int Id

        {

            get;

            set;

        }

    

        /// <summary>

        /// There are no comments for EventType in the schema.

        /// </summary>

        [DataMember()]

        public virtual byte EventType

        {

            get;

            set;

        }

    

        /// <summary>

        /// There are no comments for UserId in the schema.

        /// </summary>

        [DataMember()]

        private int _userId;

        public virtual int UserId

        {

            get

            {

                return _userId;

            }

            set

            {

                // This equality check ends the loop with FixupUser, which writes UserId back.
                if (_userId != value)

                {

                    // A key that no longer matches the loaded User drops that reference. Clearing
                    // it removes this subscription from that user's collection before the new key
                    // is stored.
                    if (User != null && User.Id != value)

                    {

                        User = null;

                    }

                    _userId = value;

                }

            }

        }

    

        /// <summary>

        /// There are no comments for CreationDate in the schema.

        /// </summary>

        [DataMember()]

        public virtual System.DateTime CreationDate

        {

            get;

            set;

        }

    

        #endregion

    

        #region Navigation Properties

    

        /// <summary>

        /// There are no comments for User in the schema.

        /// </summary>

        private User _user;

        public virtual User User

        {

            get

            {

                return _user;

            }

            set

            {

                if (!ReferenceEquals(_user, value))

                {

                    var previousValue = _user;

                    // _user is assigned before FixupUser runs. When the old user's collection
                    // handler sees this item removed, User no longer points at that user, so the
                    // handler leaves it alone.
                    _user = value;

                    FixupUser(previousValue);

                }

            }

        }

    

          

    

        /// <summary>
        /// Setting User to null only detaches this item from the previous user; UserId keeps its
        /// old value.
        /// </summary>
        private void FixupUser(User previousValue)

        {

            if (previousValue != null && previousValue.UserEventSubscriptions.Contains(this))

            {

                previousValue.UserEventSubscriptions.Remove(this);

            }

    

            if (User != null)

            {

                if (!User.UserEventSubscriptions.Contains(this))

                {

                    // Add triggers User.FixupUserEventSubscriptions. That reassigns the same User,
                    // which returns at the ReferenceEquals check.
                    User.UserEventSubscriptions.Add(this);

                }

                if (UserId != User.Id)

                {

                    UserId = User.Id;

                }

            }

        }

    

        #endregion

    }

}
