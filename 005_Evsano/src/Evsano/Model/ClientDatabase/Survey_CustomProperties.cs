/*
 * Models per-survey custom property values. SurveyCustomPropertyDefinition describes a property
 * with a name and a default value. Each SurveyCustomProperty pairs one Survey with one definition
 * and stores a Value. The value entity keeps two key-and-reference pairs in step and updates each
 * side's SurveyCustomProperties collection when a reference changes. On the definition side, a
 * FixupCollection handler points added values at the definition and detaches removed ones, so a
 * change can start from either the collection or the reference and still end with the collection,
 * the reference and the key all matching.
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
    public class SurveyCustomProperty
    {
        /// <summary>
        /// Only the two keys and Value are serialized. The Survey and definition references are
        /// not, so a deserialized value carries only the Ids.
        /// </summary>
        [DataMember]
        private int _surveyId;
        [DataMember]
        private int _surveyCustomPropertyDefinitionId;

        private Survey _survey;
        private SurveyCustomPropertyDefinition _surveyCustomPropertyDefinitions;

        public virtual int SurveyId
        {
            get
            {
                return _surveyId;
            }
            set
            {
                // A key that differs from the current Survey's Id clears Survey before being
                // stored. For example, with Survey.Id 12, setting 15 clears Survey, which removes
                // this value from survey 12's collection, and then stores 15.
                if (_surveyId != value)
                {
                    if (this.Survey != null && this.Survey.Id != value)
                    {
                        this.Survey = null;
                    }
                    _surveyId = value;
                }
            }
        }

        public virtual int SurveyCustomPropertyDefinitionId
        {
            get
            {
                return _surveyCustomPropertyDefinitionId;
            }
            set
            {
                // Applies the same rule to the definition key, and a definition whose Id equals
                // the new key is kept.
                if (_surveyCustomPropertyDefinitionId != value)
                {
                    if (SurveyCustomPropertyDefinitions != null && SurveyCustomPropertyDefinitions.Id != value)
                    {
                        SurveyCustomPropertyDefinitions = null;
                    }
                    _surveyCustomPropertyDefinitionId = value;
                }
            }
        }

        [DataMember]
        public virtual string Value { get; set; }

        public virtual Survey Survey
        {
            get
            {
                return _survey;
            }
            set
            {
                // The field is assigned before the fixup runs, so when the other side calls back
                // it sees the new reference and stops on its ReferenceEquals guard.
                if (!ReferenceEquals(_survey, value))
                {
                    var previousValue = _survey;
                    _survey = value;
                    FixupSurvey(previousValue);
                }
            }
        }

        public virtual SurveyCustomPropertyDefinition SurveyCustomPropertyDefinitions
        {
            get
            {
                return _surveyCustomPropertyDefinitions;
            }
            set
            {
                if (!ReferenceEquals(_surveyCustomPropertyDefinitions, value))
                {
                    var previousValue = _surveyCustomPropertyDefinitions;
                    _surveyCustomPropertyDefinitions = value;
                    FixupSurveyCustomPropertyDefinitions(previousValue);
                }
            }
        }

        /// <summary>
        /// Moves this value from the previous Survey's collection to the new one and copies the new
        /// Survey's Id into SurveyId. There is no null branch, so clearing Survey leaves SurveyId
        /// unchanged.
        /// </summary>
        private void FixupSurvey(Survey previousValue)
        {
            if (previousValue != null && previousValue.SurveyCustomProperties.Contains(this))
            {
                previousValue.SurveyCustomProperties.Remove(this);
            }

            if (Survey != null)
            {
                if (!Survey.SurveyCustomProperties.Contains(this))
                {
                    Survey.SurveyCustomProperties.Add(this);
                }
                if (SurveyId != Survey.Id)
                {
                    SurveyId = Survey.Id;
                }
            }
        }

        /// <summary>
        /// Adding this value to a definition's collection calls back here through its handler. When
        /// the value is already in that collection, the Contains check skips the Add and only the
        /// key is copied.
        /// </summary>
        private void FixupSurveyCustomPropertyDefinitions(SurveyCustomPropertyDefinition previousValue)
        {
            if (previousValue != null && previousValue.SurveyCustomProperties.Contains(this))
            {
                previousValue.SurveyCustomProperties.Remove(this);
            }

            if (SurveyCustomPropertyDefinitions != null)
            {
                if (!SurveyCustomPropertyDefinitions.SurveyCustomProperties.Contains(this))
                {
                    SurveyCustomPropertyDefinitions.SurveyCustomProperties.Add(this);
                }
                if (SurveyCustomPropertyDefinitionId != SurveyCustomPropertyDefinitions.Id)
                {
                    SurveyCustomPropertyDefinitionId = SurveyCustomPropertyDefinitions.Id;
                }
            }
        }
    }

    [DataContract]
    public class SurveyCustomPropertyDefinition
    {
        #region Primitive Properties

        [DataMember]
        public virtual int Id { get; set; }
        [DataMember]
        public virtual string Name { get; set; }
        [DataMember]
        public virtual string DefaultValue { get; set; }
        [DataMember]
        public virtual Nullable<int> CreatedBy { get; set; }
        [DataMember]
        public virtual Nullable<DateTime> CreationDate { get; set; }
        [DataMember]
        public virtual Nullable<int> ModifiedBy { get; set; }
        [DataMember]
        public virtual Nullable<DateTime> ModifiedDate { get; set; }

        #endregion

        #region Navigation Properties

        /// <summary>
        /// Serialized through the field, so the setter below does not run during deserialization.
        /// </summary>
        [DataMember]
        private ICollection<SurveyCustomProperty> _surveyCustomProperties;
        public virtual ICollection<SurveyCustomProperty> SurveyCustomProperties
        {
            // Created lazily with the handler attached. The setter moves the handler to a new
            // FixupCollection and stores any other collection type without one.
            get
            {
                if (_surveyCustomProperties == null)
                {
                    var newCollection = new FixupCollection<SurveyCustomProperty>();
                    newCollection.CollectionChanged += FixupSurveyCustomProperties;
                    _surveyCustomProperties = newCollection;
                }
                return _surveyCustomProperties;
            }
            set
            {
                if (!ReferenceEquals(_surveyCustomProperties, value))
                {
                    var previousValue = _surveyCustomProperties as FixupCollection<SurveyCustomProperty>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupSurveyCustomProperties;
                    }
                    _surveyCustomProperties = value;
                    var newValue = value as FixupCollection<SurveyCustomProperty>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupSurveyCustomProperties;
                    }
                }
            }
        }

        #endregion

        #region Association Fixup

        /// <summary>
        /// Added values get this definition as their reference, which also sets their key to this
        /// Id. Removed values are detached only if they still point at this instance.
        /// </summary>
        private void FixupSurveyCustomProperties(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (SurveyCustomProperty item in e.NewItems)
                {
                    item.SurveyCustomPropertyDefinitions = this;
                }
            }

            if (e.OldItems != null)
            {
                foreach (SurveyCustomProperty item in e.OldItems)
                {
                    if (ReferenceEquals(item.SurveyCustomPropertyDefinitions, this))
                    {
                        item.SurveyCustomPropertyDefinitions = null;
                    }
                }
            }
        }

        #endregion
    }
}
