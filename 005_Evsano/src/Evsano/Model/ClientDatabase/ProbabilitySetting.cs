/*
 * Holds a percentage for a choice and a variable, and ties it to its SimulationConfiguration. It
 * keeps SimulationConfigurationId, the reference and that configuration's ProbabilitySettings
 * collection consistent. The key setter and the reference setter call into each other through the
 * fixup method. The calls stop after one step, because each setter does nothing when the new value
 * equals the current one. The fixup also writes back an Id that already matches the reference, so
 * the reference is not cleared.
 */
using System;
using System.Data.Entity.Spatial;
using System.Runtime.Serialization;
namespace Evsano.Model.ClientDatabase
{
    [DataContract]
    public class ProbabilitySetting
    {
        #region Primitive Properties
        /// <summary>
        /// Unlike SimulationConfigurationId, this key has no matching reference, so changing it
        /// updates no collection.
        /// </summary>
        [DataMember]
        public virtual int ChoiceId
        {
            get;
            set;
        }
        [DataMember]
        private int _simulationConfigurationId;
        public virtual int SimulationConfigurationId
        {
            get { return _simulationConfigurationId; }
            set
            {
                if (_simulationConfigurationId != value)
                {
                    if (SimulationConfiguration != null && SimulationConfiguration.Id != value)
                    {
                        SimulationConfiguration = null;
                    }
                    _simulationConfigurationId = value;
                }
            }
        }
        [DataMember]
        public virtual double Percentage
        {
            get;
            set;
        }
        [DataMember]
        public virtual int VariableId
        {
            get;
            set;
        }

        #endregion
        #region Navigation Properties
        private SimulationConfiguration _simulationConfiguration;
        public virtual SimulationConfiguration SimulationConfiguration
        {
            get { return _simulationConfiguration; }
            set
            {
                // The comparison is by reference, so assigning the same instance again does
                // nothing. A distinct instance that compares equal still moves this setting to a
                // new collection.
                if (!ReferenceEquals(_simulationConfiguration, value))
                {
                    var previousValue = _simulationConfiguration;
                    _simulationConfiguration = value;
                    FixupSimulationConfiguration(previousValue);
                }
            }
        }

        #endregion
        #region Association Fixup
    
        private void FixupSimulationConfiguration(SimulationConfiguration previousValue)
        {
            // The Contains checks keep duplicates out of the collection, and they skip the removal
            // when this setting is absent.
            if (previousValue != null && previousValue.ProbabilitySettings.Contains(this))
            {
                previousValue.ProbabilitySettings.Remove(this);
            }
    
            if (SimulationConfiguration != null)
            {
                if (!SimulationConfiguration.ProbabilitySettings.Contains(this))
                {
                    SimulationConfiguration.ProbabilitySettings.Add(this);
                }
                // Only a non-null reference writes its Id back, so setting the reference to null
                // leaves the old key value in place.
                if (SimulationConfigurationId != SimulationConfiguration.Id)
                {
                    SimulationConfigurationId = SimulationConfiguration.Id;
                }
            }
        }

        #endregion
    }
}
