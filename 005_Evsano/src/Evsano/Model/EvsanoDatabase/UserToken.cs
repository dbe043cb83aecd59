/*
 * Holds one token tied to a UserLogin, serializable with references preserved, and keeps the
 * UserLogin navigation, its UserLoginId key and the login's UserTokens collection in step. Setting
 * UserLogin runs FixupUserLogin, while setting UserLoginId to another login's Id first drops the
 * current UserLogin.
 */
namespace Evsano.Model.EvsanoDatabase
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    
    [DataContract(IsReference=true)]
    public class UserToken
    {
        #region Primitive Properties
        [DataMember]
        public virtual System.Guid Selector
        {
            get;
            set;
        }

        [DataMember]
        public virtual byte[] ValidatorHash
        {
            get;
            set;
        }

        /// <summary>
        /// The backing field is the DataMember, so deserialization sets the key without fixup.
        /// </summary>
        [DataMember]
        private int _userLoginId;
        public virtual int UserLoginId
        {
            get { return _userLoginId; }
            set
            {
                // For example, a token attached to login 3 that gets UserLoginId 8 has its
                // UserLogin set to null, which removes it from login 3's UserTokens, and then the
                // key becomes 8.
                if (_userLoginId != value)
                {
                    if (UserLogin != null && UserLogin.Id != value)
                    {
                        UserLogin = null;
                    }
                    _userLoginId = value;
                }
            }
        }
    
        [DataMember]
        public virtual System.DateTime ExpirationDate
        {
            get;
            set;
        }

        #endregion

        #region Navigation Properties
        /// <summary>
        /// No DataMember here, so only the key is serialized.
        /// </summary>
        private UserLogin _userLogin;
        public virtual UserLogin UserLogin
        {
            get { return _userLogin; }
            set
            {
                if (!ReferenceEquals(_userLogin, value))
                {
                    var previousValue = _userLogin;
                    _userLogin = value;
                    FixupUserLogin(previousValue);
                }
            }
        }

        #endregion

        #region Association Fixup
        /// <summary>
        /// Unlike the Client fixup in UserLogin, clearing UserLogin leaves UserLoginId at its old
        /// value, since the key is a non-nullable int.
        /// </summary>
        private void FixupUserLogin(UserLogin previousValue)
        {
            if (previousValue != null && previousValue.UserTokens.Contains(this))
            {
                previousValue.UserTokens.Remove(this);
            }
    
            if (UserLogin != null)
            {
                if (!UserLogin.UserTokens.Contains(this))
                {
                    UserLogin.UserTokens.Add(this);
                }
                if (UserLoginId != UserLogin.Id)
                {
                    UserLoginId = UserLogin.Id;
                }
            }
        }

        #endregion
    }
}
