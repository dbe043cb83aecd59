using System;

namespace Torrira.DTS.Adaptor
{
    /// <summary>
    /// Base of the system information variables (record number, agent, call data...): the
    /// exports write them from the respondent's attributes instead of from the questionnaire.
    /// </summary>
    [Serializable]
    public class DTSExportSystemInformationVariable : DTSExportVariable
    {
    }

    [Serializable]
    public class DTSExportVariableProjectName : DTSExportSystemInformationVariable
    {
        public DTSExportVariableProjectName()
        {
            name = "ProjectName";
            shortName = "Project";
            displayName = "##Global_ProjectName##";
            fieldLength = 25;
            isSqlBase = false;
            Alias = "ProjectName";
        }
    }

    /// <summary>
    /// The record number: the respondent id, mapped from the "$Q" interview field.
    /// </summary>
    [Serializable]
    public class DTSExportVariableRecordNo : DTSExportSystemInformationVariable
    {
        public DTSExportVariableRecordNo()
        {
            name = "resRespondent";
            shortName = "RecNo";
            displayName = "##Global_RecordNo##";
            fieldLength = 10;
            isSqlBase = true;
            Alias = "$Q";
        }
    }

    [Serializable]
    public class DTSExportVariablePriority : DTSExportSystemInformationVariable
    {
        public DTSExportVariablePriority()
        {
            name = "resPriority";
            shortName = "Priority";
            displayName = "##Global_Priority##";
            fieldLength = 3;
            isSqlBase = true;
            Alias = "resPriority";
        }
    }
}
