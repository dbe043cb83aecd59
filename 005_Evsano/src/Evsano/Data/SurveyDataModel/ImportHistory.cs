/*
 * Groups respondents under one import entry and keeps each Respondent's ImportHistory reference
 * pointing back at the entry that lists it. The Respondents collection is created lazily as a
 * FixupCollection whose CollectionChanged event runs FixupRespondents. Adding an item sets its
 * back reference, and removing an item clears that reference only if it still points here.
 */
using System.Runtime.Serialization;
using Evsano.API.Enums;
using System.Collections.Generic;
using System.Collections.Specialized;
using Evsano.Model;
using System;
namespace Evsano.Data.SurveyDataModel
{
    /// <summary>
    /// There are no comments for ImportHistory in the schema.
    /// </summary>
    [DataContract]
    public  class ImportHistory
    {
        /// <summary>
        /// Not marked as a data member, so the respondents are not serialized with the entry.
        /// </summary>
        private ICollection<Respondent> _respondents;
        
        [DataMember]
        public virtual int Number
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual Nullable<System.DateTime> DateTime
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual string FileName
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual Nullable<int> ModifiedBy
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual int TaskId
        {
            get;
            set;
        }
    
        public virtual ICollection<Respondent> Respondents
        {
            get
            {
                if (_respondents == null)
                {
                    var newCollection = new FixupCollection<Respondent>();
                    newCollection.CollectionChanged += FixupRespondents;
                    _respondents = newCollection;
                }
                return _respondents;
            }
            set
            {
                if (!ReferenceEquals(_respondents, value))
                {
                    // Only FixupCollection instances can be wired. Any other ICollection assigned
                    // here is stored without a handler, so changes to it leave the respondents'
                    // back references untouched.
                    var previousValue = _respondents as FixupCollection<Respondent>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupRespondents;
                    }
                    _respondents = value;
                    var newValue = value as FixupCollection<Respondent>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupRespondents;
                    }
                }
            }
        }

        private void FixupRespondents(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (Respondent item in e.NewItems)
                {
                    item.ImportHistory = this;
                }
            }

            if (e.OldItems != null)
            {
                foreach (Respondent item in e.OldItems)
                {
                    // A respondent already moved to another import entry keeps that newer link.
                    // Only one still pointing at this entry is cleared.
                    if (ReferenceEquals(item.ImportHistory, this))
                    {
                        item.ImportHistory = null;
                    }
                }
            }
        }
}
}
