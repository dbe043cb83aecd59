/*
 * Records that a user accessed a survey at AccessDate, keeping UserId and SurveyId in step with
 * the User and Survey references and the UserRecentSurveys collections on both. Setting a key
 * drops a reference whose Id differs; setting a reference moves this entry between the parents'
 * collections and copies the parent's Id into the key.
 */
namespace Evsano.Model.ClientDatabase
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;
    using Evsano.Model;
    
    #pragma warning disable 1591
    
    [DataContract(IsReference = true)]
    public class UserRecentSurvey
    {
        [DataMember]
        public virtual int Id
        {
            get;
            set;
        }
    
        /// <summary>
        /// Serialized as a field, so deserialization restores the key without touching User.
        /// </summary>
        [DataMember]
        private int _userId;
        public virtual int UserId
        {
            get { return _userId; }
            set
            {
                if (_userId != value)
                {
                    // A User with a different Id is detached first, which removes this from that
                    // user's UserRecentSurveys; e.g. User.Id 4 and UserId set to 9 leaves User
                    // null and UserId 9.
                    if (User != null && User.Id != value)
                    {
                        User = null;
                    }
                    _userId = value;
                }
            }
        }
    
        [DataMember]
        private int _surveyId;
        public virtual int SurveyId
        {
            get { return _surveyId; }
            set
            {
                if (_surveyId != value)
                {
                    if (Survey != null && Survey.Id != value)
                    {
                        Survey = null;
                    }
                    _surveyId = value;
                }
            }
        }
    
        [DataMember]
        public virtual System.DateTime AccessDate
        {
            get;
            set;
        }
    
        /// <summary>
        /// The references are not data members, so they start null after deserialization and only
        /// the ids survive.
        /// </summary>
        private Survey _survey;
        public virtual Survey Survey
        {
            get { return _survey; }
            set
            {
                // Same-instance assignment is a no-op, and the saved previous value lets
                // FixupSurvey detach this from the old survey.
                if (!ReferenceEquals(_survey, value))
                {
                    var previousValue = _survey;
                    _survey = value;
                    FixupSurvey(previousValue);
                }
            }
        }
    
        private User _user;
        public virtual User User
        {
            get { return _user; }
            set
            {
                if (!ReferenceEquals(_user, value))
                {
                    var previousValue = _user;
                    _user = value;
                    FixupUser(previousValue);
                }
            }
        }
    
        /// <summary>
        /// Removes this from the old survey's UserRecentSurveys, adds it to the new one's with a
        /// duplicate check, and copies Survey.Id into SurveyId; clearing Survey leaves SurveyId
        /// unchanged because the key is not nullable.
        /// </summary>
        private void FixupSurvey(Survey previousValue)
        {
            if (previousValue != null && previousValue.UserRecentSurveys.Contains(this))
            {
                previousValue.UserRecentSurveys.Remove(this);
            }
    
            if (Survey != null)
            {
                if (!Survey.UserRecentSurveys.Contains(this))
                {
                    Survey.UserRecentSurveys.Add(this);
                }
                if (SurveyId != Survey.Id)
                {
                    SurveyId = Survey.Id;
                }
            }
        }
    
        /// <summary>
        /// Same sequence for User; after it runs, UserId equals User.Id, so the UserId setter keeps
        /// the reference.
        /// </summary>
        private void FixupUser(User previousValue)
        {
            if (previousValue != null && previousValue.UserRecentSurveys.Contains(this))
            {
                previousValue.UserRecentSurveys.Remove(this);
            }
    
            if (User != null)
            {
                if (!User.UserRecentSurveys.Contains(this))
                {
                    User.UserRecentSurveys.Add(this);
                }
                if (UserId != User.Id)
                {
                    UserId = User.Id;
                }
            }
        }
    }
    
    #pragma warning restore 1591
}
