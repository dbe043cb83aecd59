/*
 * A serializable provider entity holding three return URLs and audit fields, plus a collection of
 * SurveyProviderIdEntity items. The collection is a FixupCollection whose change handler points
 * each added item back at this provider and detaches removed items. The item's own setter then
 * copies this provider's Id into its SurveyProviderId, so a change made through the collection
 * also ends with a matching key.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data.Entity;
using System.Runtime.Serialization;

namespace Evsano.Model.ClientDatabase
{
    [DataContract]
    public class SurveyProvider
    {
        #region Primitive Properties

        [DataMember]
        public virtual int Id { get; set; }
        [DataMember]
        public virtual string Name { get; set; }
        [DataMember]
        public virtual string CompletedURL { get; set; }
        [DataMember]
        public virtual string ScreenedOutURL { get; set; }
        [DataMember]
        public virtual string OutOfQuotaURL { get; set; }
        [DataMember]
        public virtual int CreatedBy { get; set; }
        [DataMember]
        public virtual DateTime CreationDate { get; set; }
        [DataMember]
        public virtual int ModifiedBy { get; set; }
        [DataMember]
        public virtual DateTime ModificationDate { get; set; }

        #endregion

        #region Navigation Properties

        /// <summary>
        /// Serialized through the field, so filling it during deserialization does not run the
        /// setter below.
        /// </summary>
        [DataMember]
        private ICollection<SurveyProviderIdEntity> _surveyProviderIds;
        /// <summary>
        /// Created on first read with the fixup handler attached. The setter moves the handler from
        /// an old FixupCollection to the new one and stores any other ICollection without it.
        /// </summary>
        public virtual ICollection<SurveyProviderIdEntity> SurveyProviderIds
        {
            get
            {
                if (_surveyProviderIds == null)
                {
                    var newCollection = new FixupCollection<SurveyProviderIdEntity>();
                    newCollection.CollectionChanged += FixupSurveyProviderIds;
                    _surveyProviderIds = newCollection;
                }
                return _surveyProviderIds;
            }
            set
            {
                if (!ReferenceEquals(_surveyProviderIds, value))
                {
                    var previousValue = _surveyProviderIds as FixupCollection<SurveyProviderIdEntity>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupSurveyProviderIds;
                    }
                    _surveyProviderIds = value;
                    var newValue = value as FixupCollection<SurveyProviderIdEntity>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupSurveyProviderIds;
                    }
                }
            }
        }

        #endregion

        #region Association Fixup

        /// <summary>
        /// Added items are pointed at this provider. Removed items are cleared only if they still
        /// reference this instance, so an item already reassigned to another provider keeps that
        /// provider.
        /// </summary>
        private void FixupSurveyProviderIds(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (SurveyProviderIdEntity item in e.NewItems)
                {
                    item.SurveyProvider = this;
                }
            }

            if (e.OldItems != null)
            {
                foreach (SurveyProviderIdEntity item in e.OldItems)
                {
                    if (ReferenceEquals(item.SurveyProvider, this))
                    {
                        item.SurveyProvider = null;
                    }
                }
            }
        }

        #endregion
    }
}
