/*
 * A typed list of DTSExportVariable kept in CollectionBaseCustom's List. Variables enter through
 * AddVariable, either as an existing instance or built from a name, display name and length. They
 * leave through RemoveVariable, by index or by reference. AddAllSystemInformationVariables appends
 * one instance of each system-information variable in a fixed order. GetExportVariablesList calls
 * it before copying the list out, so its result always ends with that block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torrira.Common.Collections;

namespace Torrira.DTS.Adaptor
{
	[Serializable]
    public class DTSExportVariables : CollectionBaseCustom
    {
        public DTSExportVariables() { }

        /// <summary>
        /// Read-only typed indexer. The cast relies on stored items being DTSExportVariable
        /// instances, which both AddVariable overloads ensure.
        /// </summary>
        public DTSExportVariable this[ int _index ]
        {
            get { return (DTSExportVariable)this.List[_index]; }
        }

        /// <summary>
        /// Returns the same instance it was given, so a caller can keep configuring it after
        /// adding.
        /// </summary>
        public DTSExportVariable AddVariable(DTSExportVariable _variable)
        {
            this.List.Add( _variable );
            return _variable;
        }

        /// <summary>
        /// Each call appends another full set of 27 system variables before copying. Repeated
        /// calls, or a list already filled by AddAllSystemInformationVariables, therefore end up
        /// with duplicates. The returned List is a new list, but the variables in it are the same
        /// objects as in this collection.
        /// </summary>
        public List<DTSExportVariable> GetExportVariablesList()
        {
            AddAllSystemInformationVariables();
            return this.List.Cast<DTSExportVariable>().ToList();
        }

        /// <summary>
        /// Builds the variable with zeroed positions from the two-argument constructor, then stores
        /// the length before appending it.
        /// </summary>
        public DTSExportVariable AddVariable(string _name, string _displayName, int _fieldLength)
        {
            DTSExportVariable variable = new DTSExportVariable(_name, _displayName);
            variable.FieldLength = _fieldLength;
            return this.AddVariable( variable );
        }

        public void RemoveVariable(int _index)
        {
            this.List.RemoveAt( _index );
        }

        public void RemoveVariable(DTSExportVariable _variable)
        {
            this.List.Remove( _variable );
        }


        /// <summary>
        /// Appends 27 new instances in exactly this order, with no check for variables already
        /// present. Each call creates fresh objects, so earlier entries are never reused.
        /// </summary>
        public void AddAllSystemInformationVariables()
        {
            this.AddVariable( new DTSExportVariableProjectName() );
            this.AddVariable( new DTSExportVariableRecordNo() );
            this.AddVariable( new DTSExportVariableAgentId() );
            this.AddVariable( new DTSExportVariableAgentUserName() );
            this.AddVariable( new DTSExportVariablePhoneNo() );
            this.AddVariable( new DTSExportVariableLanguage() );
            this.AddVariable( new DTSExportVariableLastCallDate() );
            this.AddVariable( new DTSExportVariableLastCallWeekDay() );
            this.AddVariable( new DTSExportVariableLastCallStartTime() );
            this.AddVariable( new DTSExportVariableCallDurationInSeconds() );
            this.AddVariable( new DTSExportVariableCallDurationInMinutes() );
            this.AddVariable( new DTSExportVariableLastQuestionFilled() );
            this.AddVariable( new DTSExportVariableCallCount() );
            this.AddVariable( new DTSExportVariableLastCallResult() );
            this.AddVariable( new DTSExportVariableWaveNo() );
            this.AddVariable( new DTSExportVariablePriority() );
            this.AddVariable( new DTSExportVariableRecordLineNumber() );
            this.AddVariable(new DTSExportVariableDialingMode());
            this.AddVariable(new DTSExportVariableCompleted());
            this.AddVariable(new DTSExportVariableIntLevel());
            this.AddVariable(new DTSExportVariableTimeZone());
            this.AddVariable(new DTSExportVariableCallNote());
            this.AddVariable(new DTSExportVariableRestrictionOverride());
            this.AddVariable(new DTSExportVariableTimeSlot());
            this.AddVariable(new DTSExportVariableCaseResult());
            this.AddVariable(new DTSExportVariableCyclePhoneNumber());
            this.AddVariable(new DTSExportVariableManualDialing());
        }

    }
}
