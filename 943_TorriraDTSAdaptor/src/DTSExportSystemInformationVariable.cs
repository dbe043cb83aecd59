/*
 * Declares the system-information export variables, one Serializable DTSExportVariable subclass
 * per value. Each parameterless constructor fills in all six descriptive settings (name,
 * shortName, displayName, fieldLength, isSqlBase and Alias), so an instance needs no further
 * setup. DTSExportVariables.AddAllSystemInformationVariables creates one of each, along with a few
 * others, and appends them in a fixed order. DTSRespondent builds its own list the same way. Other
 * code compares on the Alias: DTSRespondent.GetResponses(true) drops any response whose question
 * alias equals one of these aliases, ignoring case. Only the phone number entry flags personal
 * information, and only the record line number entry clears isSqlBase.
 */
using System;

namespace Torrira.DTS.Adaptor
{
    /// <summary>
    /// SerializableAttribute is not inherited, so each subclass needs its own copy to stay
    /// serializable like its DTSExportVariable base.
    /// </summary>
    [Serializable]
    public class DTSExportVariableAgentId : DTSExportSystemInformationVariable
    {
        public DTSExportVariableAgentId()
        {
            // name, shortName and Alias are three separate strings. For this entry all three
            // differ, while most later entries reuse name as Alias.
            name = "ResIntervCall";
            shortName = "AgentId";
            // displayName holds a ##...## token rather than readable text, and it is stored
            // exactly as written.
            displayName = "##Global_AgentId##";
            // The base constructor runs first and sets fieldLength to 0, and this assignment then
            // replaces it with 6.
            fieldLength = 6;
            isSqlBase = true;
            // Alias is set through the property rather than the field. The effect is the same,
            // since the setter only stores the value.
            Alias = "$I";
        }
    }

    [Serializable]
    public class DTSExportVariableAgentUserName : DTSExportSystemInformationVariable
    {
        public DTSExportVariableAgentUserName()
        {
            name = "ResIntervCallName";
            shortName = "AgentUserName";
            displayName = "##Global_AgentUserName##";
            fieldLength = 20;
            isSqlBase = true;
            Alias = "$IN";
        }
    }

    [Serializable]
    public class DTSExportVariablePhoneNo : DTSExportSystemInformationVariable
    {
        public DTSExportVariablePhoneNo()
        {
            name = "ResPhone";
            shortName = "PhoneNo";
            displayName = "##Global_PhoneNo##";
            fieldLength = 20;
            isSqlBase = true;
            Alias = "$N";
            // This is the only constructor in this file that sets IsPersonalInformation. Every
            // other constructor leaves the auto-property at false.
            IsPersonalInformation = true;
        }
    }

    [Serializable]
    public class DTSExportVariableLanguage : DTSExportSystemInformationVariable
    {
        public DTSExportVariableLanguage()
        {
            name = "ResLanguage";
            shortName = "Language";
            displayName = "##Global_Language##";
            fieldLength = 2;
            isSqlBase = true;
            Alias = "$L";
        }
    }

    [Serializable]
    public class DTSExportVariableLastCallDate : DTSExportSystemInformationVariable
    {
        public DTSExportVariableLastCallDate()
        {
            name = "ResLastCallDate";
            shortName = "LtCallDt";
            displayName = "##Global_LastCallDate##";
            fieldLength = 10;
            isSqlBase = true;
            // Here the Alias equals name, so DTSRespondent's system-variable filter matches
            // responses stored under the question alias "ResLastCallDate", in any letter case.
            Alias = "ResLastCallDate";
        }
    }

    [Serializable]
    public class DTSExportVariableLastCallWeekDay : DTSExportSystemInformationVariable
    {
        public DTSExportVariableLastCallWeekDay()
        {
            name = "LastCallWeekDay";
            shortName = "LtCallWd";
            displayName = "##Global_LastCallWeekDay##";
            fieldLength = 2;
            isSqlBase = true;
            Alias = "LastCallWeekDay";
        }
    }

    [Serializable]
    public class DTSExportVariableLastCallStartTime : DTSExportSystemInformationVariable
    {
        public DTSExportVariableLastCallStartTime()
        {
            name = "LastCallStartTime";
            shortName = "LtCallST";
            displayName = "##Global_LastCallStartTime##";
            fieldLength = 8;
            isSqlBase = true;
            Alias = "LastCallStartTime";
        }
    }

    [Serializable]
    public class DTSExportVariableCallDurationInSeconds : DTSExportSystemInformationVariable
    {
        public DTSExportVariableCallDurationInSeconds()
        {
            name = "CallDurationInSeconds";
            shortName = "CallDurS";
            displayName = "##Global_CallDurationInSeconds##";
            fieldLength = 5;
            isSqlBase = true;
            Alias = "CallDurationInSeconds";
        }
    }

    [Serializable]
    public class DTSExportVariableCallDurationInMinutes : DTSExportSystemInformationVariable
    {
        public DTSExportVariableCallDurationInMinutes()
        {
            name = "CallDurationInMinutes";
            shortName = "CallDurM";
            displayName = "##Global_CallDurationInMinutes##";
            fieldLength = 5;
            isSqlBase = true;
            Alias = "CallDurationInMinutes";
        }
    }

    [Serializable]
    public class DTSExportVariableLastQuestionFilled : DTSExportSystemInformationVariable
    {
        public DTSExportVariableLastQuestionFilled()
        {
            name = "resLastCompQuest";
            shortName = "LtQuestF";
            displayName = "##Global_LastQuestionFilled##";
            fieldLength = 4;
            isSqlBase = true;
            Alias = "resLastCompQuest";
        }
    }

    [Serializable]
    public class DTSExportVariableCallCount : DTSExportSystemInformationVariable
    {
        public DTSExportVariableCallCount()
        {
            name = "resCallCount";
            shortName = "CallCnt";
            displayName = "##Global_CallCount##";
            fieldLength = 3;
            isSqlBase = true;
            Alias = "resCallCount";
        }
    }

    [Serializable]
    public class DTSExportVariableWaveNo : DTSExportSystemInformationVariable
    {
        public DTSExportVariableWaveNo()
        {
            name = "resWaveNo";
            shortName = "WaveNo";
            // Unlike its neighbours, this displayName token uses the CallBackRules_ prefix instead
            // of Global_.
            displayName = "##CallBackRules_WaveNo##";
            fieldLength = 2;
            isSqlBase = true;
            Alias = "resWaveNo";
        }
    }

    [Serializable]
    public class DTSExportVariableLastCallResult : DTSExportSystemInformationVariable
    {
        public DTSExportVariableLastCallResult()
        {
            name = "resCodeResult";
            shortName = "LtCallR";
            displayName = "##Global_LastCallResult##";
            fieldLength = 2;
            isSqlBase = true;
            Alias = "resCodeResult";
        }
    }

    [Serializable]
    public class DTSExportVariableCaseResult : DTSExportSystemInformationVariable
    {
        public DTSExportVariableCaseResult()
        {
            name = "CaseResult";
            shortName = "LtCaseR";
            displayName = "##Global_CaseResult##";
            fieldLength = 10;
            isSqlBase = true;
            Alias = "CaseResult";
        }
    }

    [Serializable]
    public class DTSExportVariableRecordLineNumber : DTSExportSystemInformationVariable
    {
        public DTSExportVariableRecordLineNumber()
        {
            name = "recLineNumber";
            shortName = "RcLineN";
            displayName = "##Global_RecordLineNumber##";
            fieldLength = 3;
            // This is the only entry in this file with isSqlBase set to false.
            isSqlBase = false;
            Alias = "recLineNumber";
        }
    }

    [Serializable]
    public class DTSExportVariableDialingMode : DTSExportSystemInformationVariable
    {
        public DTSExportVariableDialingMode()
        {
            name = "DialingMode";
            shortName = "DialingMode";
            displayName = "##Global_DialingMode##";
            fieldLength = 2;
            isSqlBase = true;
            // Alias returns to a '$' code here even though name and shortName are the same string.
            Alias = "$G";
        }
    }

    [Serializable]
    public class DTSExportVariableCompleted : DTSExportSystemInformationVariable
    {
        public DTSExportVariableCompleted()
        {
            name = "ResCompleted";
            shortName = "ResCompleted";
            displayName = "##Global_ResCompleted##";
            fieldLength = 1;
            isSqlBase = true;
            Alias = "ResCompleted";
        }
    }

    [Serializable]
    public class DTSExportVariableIntLevel : DTSExportSystemInformationVariable
    {
        public DTSExportVariableIntLevel()
        {
            name = "IntLevel";
            shortName = "IntLevel";
            displayName = "##Global_IntLevel##";
            fieldLength = 5;
            isSqlBase = true;
            Alias = "IntLevel";
        }
    }

    [Serializable]
    public class DTSExportVariableTimeZone : DTSExportSystemInformationVariable
    {
        public DTSExportVariableTimeZone()
        {
            name = "ResTimeZone";
            shortName = "ResTimeZone";
            displayName = "##Global_ResTimeZone##";
            fieldLength = 5;
            isSqlBase = true;
            Alias = "ResTimeZone";
        }
    }

    [Serializable]
    public class DTSExportVariableCallNote : DTSExportSystemInformationVariable
    {
        public DTSExportVariableCallNote()
        {
            name = "CallNotes";
            shortName = "CallNotes";
            // Like the RestrictionOverride token, this displayName token drops the Global_ prefix
            // the other entries use.
            displayName = "##CALLNOTE##";
            // 100 is the largest fieldLength in this file. Every other entry ranges from 1 to 20.
            fieldLength = 100;
            isSqlBase = true;
            // Alias "Notes" does not match name "CallNotes". DTSRespondent's alias filter
            // therefore treats responses stored under "Notes", not "CallNotes", as this system
            // variable.
            Alias = "Notes";
        }
    }

    [Serializable]
    public class DTSExportVariableRestrictionOverride : DTSExportSystemInformationVariable
    {
        public DTSExportVariableRestrictionOverride()
        {
            name = "RestrictionOverride";
            shortName = "RestrictionOverride";
            displayName = "##LIFT_TIMESLOT_RESTRICTION##";
            fieldLength = 1;
            isSqlBase = true;
            Alias = "RestrictionOverride";
        }
    }

    [Serializable]
    public class DTSExportVariableTimeSlot : DTSExportSystemInformationVariable
    {
        public DTSExportVariableTimeSlot()
        {
            name = "ResTimeSlot";
            shortName = "ResTimeSlot";
            displayName = "##Global_TimeSlot##";
            fieldLength = 5;
            isSqlBase = true;
            Alias = "ResTimeSlot";
        }
    }

    [Serializable]
    public class DTSExportVariableCyclePhoneNumber : DTSExportSystemInformationVariable
    {
        public DTSExportVariableCyclePhoneNumber()
        {
            name = "CyclePhoneNumber";
            shortName = "CyclePhoneNumber";
            // This token is spelled with upper-case GLOBAL_, as is ManualDialing's, unlike the
            // Global_ tokens elsewhere in the file.
            displayName = "##GLOBAL_CyclePhoneNumber##";
            fieldLength = 1;
            isSqlBase = true;
            Alias = "$CLCA";
        }
    }

    [Serializable]
    public class DTSExportVariableManualDialing : DTSExportSystemInformationVariable
    {
        public DTSExportVariableManualDialing()
        {
            name = "ManualDialing";
            shortName = "ManualDialing";
            displayName = "##GLOBAL_ManualDialing##";
            fieldLength = 1;
            isSqlBase = true;
            Alias = "$MD";
        }
    }
}
