/*
 * Holds the settings for generating simulated survey cases: how many to generate, whether to use
 * no-disposition sample and whether to disable backward branching. It also records run state,
 * progress, the last run's times and message, and the number of respondents generated. Each
 * configuration belongs to one Survey through SurveyId and the Survey reference. Assigning Survey
 * moves this object between the surveys' SimulationConfigurations and copies the Id, and a
 * mismatching SurveyId drops the reference. It also owns ProbabilitySettings, whose items are
 * pointed at this configuration as they are added and unlinked as they are removed.
 */
namespace Evsano.Model.ClientDatabase
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Evsano.Model;
    using System.Collections.Specialized;
    
    [DataContract]
    public class SimulationConfiguration
    {
        public SimulationConfiguration()
        {
        }
    
        [DataMember]
        public virtual int Id { get; set; }
    
        [DataMember]
        public virtual int NumberOfCaseToGenerate { get; set; }
    
        /// <summary>
        /// _surveyId is the serialized member, so deserialization restores it without the setter's
        /// comparison against Survey.
        /// </summary>
        [DataMember]
        private int _surveyId;
    
        [DataMember]
        public virtual bool UseNoDispositionSample { get; set; }
    
        public virtual int SurveyId
        {
            get
            {
                return _surveyId;
            }
            set
            {
                // For example, if Survey.Id is 12 and SurveyId is set to 15, Survey becomes null,
                // which removes this configuration from survey 12's SimulationConfigurations, and
                // then 15 is stored. Setting 12 afterwards only stores the number, because no
                // survey is attached any more.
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
        public virtual string Name { get; set; }
    
        [DataMember]
        public virtual Nullable<System.DateTime> LastExecutionDateTime { get; set; }
    
        [DataMember]
        public virtual Nullable<System.DateTime> LastCompletedExecutionDateTime { get; set; }
    
        /// <summary>
        /// _state is the serialized member. The State property reads and writes it with no checks,
        /// so any byte value is accepted.
        /// </summary>
        [DataMember]
        private byte _state;
 
        public virtual byte State
        {
            get
            {
                return _state;
            }
            set
            {
                _state = value;
            }
        }
    
        [DataMember]
        public virtual Nullable<int> GeneratedRespondentCount { get; set; }
    
        [DataMember]
        public virtual Nullable<byte> ExecutionProgression { get; set; }
    
        [DataMember]
        public virtual string LastExecutionMessage { get; set; }
    
        [DataMember]
        public virtual bool DisableBackwardBranching { get; set; }
    
        public virtual ICollection<ProbabilitySetting> ProbabilitySettings
        {
            get
            {
                // The collection is created lazily with FixupProbabilitySettings subscribed, so
                // settings added through the first read are linked back to this configuration.
                if (_probabilitySettings == null)
                {
                    var newCollection = new FixupCollection<ProbabilitySetting>();
                    newCollection.CollectionChanged += FixupProbabilitySettings;
                    _probabilitySettings = newCollection;
                }
                return _probabilitySettings;
            }
            set
            {
                // Replacing the collection moves only the handler. Settings already in the old or
                // new collection keep their current SimulationConfiguration reference, and a
                // non-FixupCollection value is not watched.
                if (!ReferenceEquals(_probabilitySettings, value))
                {
                    var previousValue = _probabilitySettings as FixupCollection<ProbabilitySetting>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupProbabilitySettings;
                    }
                    _probabilitySettings = value;
                    var newValue = value as FixupCollection<ProbabilitySetting>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupProbabilitySettings;
                    }
                }
            }
        }
        /// <summary>
        /// This backing field is serialized directly, so a deserialized instance holds whatever
        /// collection the serializer assigned, set without going through the property setter.
        /// </summary>
        [DataMember]
        private ICollection<ProbabilitySetting> _probabilitySettings;
    
        public virtual Survey Survey
        {
            get
            {
                return _survey;
            }
            set
            {
                if (!ReferenceEquals(_survey, value))
                {
                    var previousValue = _survey;
                    _survey = value;
                    FixupSurvey(previousValue);
                }
            }
        }
        private Survey _survey;

        private void FixupSurvey(Survey previousValue)
        {
            // The configuration is removed from the previous survey first, and only if that survey
            // still lists it.
            if (previousValue != null && previousValue.SimulationConfigurations.Contains(this))
            {
                previousValue.SimulationConfigurations.Remove(this);
            }
    
            // When the survey is set to null, only the removal above runs, and SurveyId keeps its
            // last value.
            if (Survey != null)
            {
                if (!Survey.SimulationConfigurations.Contains(this))
                {
                    Survey.SimulationConfigurations.Add(this);
                }
                if (SurveyId != Survey.Id)
                {
                    // This goes through the SurveyId setter, and since the value equals Survey.Id,
                    // the mismatch check there keeps the survey just assigned.
                    SurveyId = Survey.Id;
                }
            }
        }

        private void FixupProbabilitySettings(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (ProbabilitySetting item in e.NewItems)
                {
                    // The back-reference is assigned unconditionally, so adding a setting here
                    // takes it over even if it pointed at another configuration.
                    item.SimulationConfiguration = this;
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (ProbabilitySetting item in e.OldItems)
                {
                    // The ReferenceEquals check leaves alone a setting that has already been moved
                    // to a different configuration, clearing only settings that still point here.
                    if (ReferenceEquals(item.SimulationConfiguration, this))
                    {
                        item.SimulationConfiguration = null;
                    }
                }
            }
        }
    }
}
