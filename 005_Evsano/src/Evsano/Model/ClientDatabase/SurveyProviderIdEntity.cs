/*
 * A serializable link between a provider and a ProviderId string that keeps SurveyProviderId and
 * the SurveyProvider reference in step. Changing the key drops a reference with a different Id.
 * Setting the reference moves this entity between providers' SurveyProviderIds collections and
 * copies the provider's Id into the key.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Runtime.Serialization;

namespace Evsano.Model.ClientDatabase
{
    [DataContract]
    public class SurveyProviderIdEntity
    {
        #region Primitive Properties

        [DataMember]
        public virtual int Id { get; set; }

        #endregion

        #region Foreign Keys

        [DataMember]
        private int _surveyProviderId;
        public virtual int SurveyProviderId
        {
            get
            {
                return _surveyProviderId;
            }
            set
            {
                // For example, with SurveyProvider.Id 3, setting this key to 4 clears
                // SurveyProvider, which removes this entity from provider 3's collection, and then
                // stores 4.
                if (_surveyProviderId != value)
                {
                    if (this.SurveyProvider != null && this.SurveyProvider.Id != value)
                    {
                        this.SurveyProvider = null;
                    }
                    _surveyProviderId = value;
                }
            }
        }
        [DataMember]
        public virtual string ProviderId { get; set; }

        #endregion

        #region Navigation Properties

        private SurveyProvider _surveyProvider;
        public virtual SurveyProvider SurveyProvider
        {
            get
            {
                return _surveyProvider;
            }
            set
            {
                if (!ReferenceEquals(_surveyProvider, value))
                {
                    var previousValue = _surveyProvider;
                    _surveyProvider = value;
                    FixupSurveyProvider(previousValue);
                }
            }
        }

        #endregion

        #region Association Fixup

        /// <summary>
        /// There is no branch for a null reference, so clearing SurveyProvider leaves
        /// SurveyProviderId at its last value. For the same reason the key setter needs no flag.
        /// The Contains checks skip a second Add or Remove when the entity is already in the
        /// expected state.
        /// </summary>
        private void FixupSurveyProvider(SurveyProvider previousValue)
        {
            if (previousValue != null && previousValue.SurveyProviderIds.Contains(this))
            {
                previousValue.SurveyProviderIds.Remove(this);
            }

            if (SurveyProvider != null)
            {
                if (!SurveyProvider.SurveyProviderIds.Contains(this))
                {
                    SurveyProvider.SurveyProviderIds.Add(this);
                }
                if (SurveyProviderId != SurveyProvider.Id)
                {
                    SurveyProviderId = SurveyProvider.Id;
                }
            }
        }

        #endregion
    }
}
