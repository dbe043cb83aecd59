/*
 * Keeps a folder entity and its related objects consistent in memory. Setting a key, a reference
 * or a collection member also updates the matching reference, key or collection on the other side.
 * ParentFolderId pairs with SurveyFolder2, whose SurveyFolder1 collection receives this folder. Id
 * pairs with SurveySeed, and Surveys items get their SurveyFolder pointed back here. Each key
 * setter drops a reference whose Id no longer matches, and each reference setter copies that
 * reference's Id into the key. The _settingFK flag tells these two directions apart, and recursion
 * stops because each setter returns early when given the object it already holds.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data.Entity;
using System.Linq;
using System.Runtime.Serialization;

namespace Evsano.Model.ClientDatabase
{
    [DataContract]
    public class SurveyFolder
    {
        #region Primitive Properties

        /// <summary>
        /// The key fields and the Surveys collection are serialized through their backing fields,
        /// so the data contract serializer fills them without running the fixup setters below.
        /// </summary>
        [DataMember]
        private int _id;
        [DataMember]
        private Nullable<int> _parentFolderId;
        [DataMember]
        private ICollection<Survey> _surveys;

        public virtual int Id
        {
            get
            {
                return _id;
            }
            set
            {
                // A new Id that differs from SurveySeed.Id drops SurveySeed before storing. For
                // example, with SurveySeed.Id 4, setting Id to 9 sets SurveySeed to null and then
                // stores 9. The finally block resets _settingFK even if dropping the reference
                // throws.
                try
                {
                    _settingFK = true;
                    if (_id != value)
                    {
                        if (this.SurveySeed != null && this.SurveySeed.Id != value)
                        {
                            this.SurveySeed = null;
                        }
                        _id = value;
                    }
                }
                finally
                {
                    _settingFK = false;
                }
            }
        }
        [DataMember]
        public virtual string Name { get; set; }
        [DataMember]
        public virtual string Description { get; set; }
        public virtual Nullable<int> ParentFolderId
        {
            get
            {
                return _parentFolderId;
            }
            set
            {
                try
                {
                    // The flag is raised before SurveyFolder2 is cleared, so FixupSurveyFolder2
                    // skips its else branch and does not wipe the key being assigned. For example,
                    // with SurveyFolder2.Id 5, setting ParentFolderId to 7 removes this folder
                    // from the old folder's SurveyFolder1, keeps the key, and then stores 7.
                    _settingFK = true;
                    if (_parentFolderId != value)
                    {
                        // The nullable comparison is lifted, so assigning null while SurveyFolder2
                        // is set counts as a mismatch and clears SurveyFolder2.
                        if (SurveyFolder2 != null && SurveyFolder2.Id != value)
                        {
                            SurveyFolder2 = null;
                        }
                        _parentFolderId = value;
                    }
                }
                finally
                {
                    _settingFK = false;
                }
            }
        }
        [DataMember]
        public virtual int CreatedBy { get; set; }
        [DataMember]
        public virtual DateTime CreationDate { get; set; }
        [DataMember]
        public virtual Nullable<int> LastModifiedBy { get; set; }
        [DataMember]
        public virtual Nullable<DateTime> LastModificationDate { get; set; }
        [DataMember]
        public virtual int Status { get; set; }
        [DataMember]
        public virtual Nullable<int> DefaultThemeId { get; set; }
        [DataMember]
        public virtual bool PublicDefaultTheme { get; set; }

        #endregion

        #region Navigation Properties

        public virtual ICollection<Survey> Surveys
        {
            // Created on first read with the handler already attached, so Surveys added through it
            // are pointed at this folder.
            get
            {
                if (_surveys == null)
                {
                    var newCollection = new FixupCollection<Survey>();
                    newCollection.CollectionChanged += FixupSurveys;
                    _surveys = newCollection;
                }
                return _surveys;
            }
            // Moves the handler from an old FixupCollection to the new one. Any other collection
            // type is stored without a handler, and items already inside the assigned collection
            // are not fixed up here.
            set
            {
                if (!ReferenceEquals(_surveys, value))
                {
                    var previousValue = _surveys as FixupCollection<Survey>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupSurveys;
                    }
                    _surveys = value;
                    var newValue = value as FixupCollection<Survey>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupSurveys;
                    }
                }
            }
        }
        private ICollection<SurveyFolder> _surveyFolder1;
        public virtual ICollection<SurveyFolder> SurveyFolder1
        {
            get
            {
                if (_surveyFolder1 == null)
                {
                    var newCollection = new FixupCollection<SurveyFolder>();
                    newCollection.CollectionChanged += FixupSurveyFolder1;
                    _surveyFolder1 = newCollection;
                }
                return _surveyFolder1;
            }
            set
            {
                if (!ReferenceEquals(_surveyFolder1, value))
                {
                    var previousValue = _surveyFolder1 as FixupCollection<SurveyFolder>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupSurveyFolder1;
                    }
                    _surveyFolder1 = value;
                    var newValue = value as FixupCollection<SurveyFolder>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupSurveyFolder1;
                    }
                }
            }
        }

        private SurveyFolder _surveyFolder2;
        public virtual SurveyFolder SurveyFolder2
        {
            get
            {
                return _surveyFolder2;
            }
            // The field is assigned before the fixup runs, so the other side sees the final value
            // when called back and stops on its own ReferenceEquals guard.
            set
            {
                if (!ReferenceEquals(_surveyFolder2, value))
                {
                    var previousValue = _surveyFolder2;
                    _surveyFolder2 = value;
                    FixupSurveyFolder2(previousValue);
                }
            }
        }

        private SurveySeed _surveySeed;
        public virtual SurveySeed SurveySeed
        {
            get
            {
                return _surveySeed;
            }
            set
            {
                if (!ReferenceEquals(_surveySeed, value))
                {
                    var previousValue = _surveySeed;
                    _surveySeed = value;
                    FixupSurveySeed(previousValue);
                }
            }
        }

        #endregion

        #region Association Fixup

        /// <summary>
        /// True only while Id or ParentFolderId is being assigned. FixupSurveyFolder2 reads it to
        /// tell a reference cleared by a key change from one cleared directly.
        /// </summary>
        private bool _settingFK = false;

        private void FixupSurveyFolder2(SurveyFolder previousValue)
        {
            if (previousValue != null && previousValue.SurveyFolder1.Contains(this))
            {
                previousValue.SurveyFolder1.Remove(this);
            }

            if (SurveyFolder2 != null)
            {
                if (!SurveyFolder2.SurveyFolder1.Contains(this))
                {
                    SurveyFolder2.SurveyFolder1.Add(this);
                }
                if (ParentFolderId != SurveyFolder2.Id)
                {
                    ParentFolderId = SurveyFolder2.Id;
                }
            }
            else if (!_settingFK)
            {
                // Reached only when SurveyFolder2 was set to null directly, so the key is cleared
                // to match.
                ParentFolderId = null;
            }
        }

        /// <summary>
        /// Points the seed back at this folder and copies the seed's Id into Id. The Id setter then
        /// keeps the seed because the Ids now match. Setting SurveySeed to null leaves Id
        /// unchanged.
        /// </summary>
        private void FixupSurveySeed(SurveySeed previousValue)
        {
            if (previousValue != null && previousValue.SurveyFolder == this)
            {
                previousValue.SurveyFolder = null;
            }

            if (SurveySeed != null)
            {
                SurveySeed.SurveyFolder = this;
                if (Id != SurveySeed.Id)
                {
                    Id = SurveySeed.Id;
                }
            }
        }

        /// <summary>
        /// Runs on each change to Surveys. Added items get this folder. Removed items are detached
        /// only if they still point here, so a Survey already moved to another folder keeps that
        /// folder.
        /// </summary>
        private void FixupSurveys(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (Survey item in e.NewItems)
                {
                    item.SurveyFolder = this;
                }
            }

            if (e.OldItems != null)
            {
                foreach (Survey item in e.OldItems)
                {
                    if (ReferenceEquals(item.SurveyFolder, this))
                    {
                        item.SurveyFolder = null;
                    }
                }
            }
        }

        /// <summary>
        /// Added folders get SurveyFolder2 set to this folder, and through FixupSurveyFolder2 their
        /// ParentFolderId becomes this Id.
        /// </summary>
        private void FixupSurveyFolder1(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (SurveyFolder item in e.NewItems)
                {
                    item.SurveyFolder2 = this;
                }
            }

            if (e.OldItems != null)
            {
                foreach (SurveyFolder item in e.OldItems)
                {
                    if (ReferenceEquals(item.SurveyFolder2, this))
                    {
                        item.SurveyFolder2 = null;
                    }
                }
            }
        }

        #endregion
    }
}
