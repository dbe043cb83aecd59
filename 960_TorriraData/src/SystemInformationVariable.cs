namespace Torrira.Data
{
    /// <summary>
    /// This class represents a system variable
    /// </summary>
    public class SystemInformationVariable : Variable
    {
        /// <summary>
        /// Create a new instance of system variable
        /// </summary>
        public SystemInformationVariable() { }
    }

    /// <summary>
    /// Represents the priority system varaible
    /// </summary>
    public class SystemVariablePriority : SystemInformationVariable
    {
        /// <summary>
        /// Create a new instance of the system variable priority
        /// </summary>
        public SystemVariablePriority()
        {
            this.name = "ResPriority";
            this.shortName = "Priority";
            // The text between the ## markers looks like a key to be translated before display,
            // not the text shown as is.
            this.displayName = "##Global_Priority##";
            // An empty dollar name means this variable has no dollar form to resolve by.
            this.dollarName = string.Empty;
            this.fieldLength = 4;
            this.isSqlBase = true;
            this.sqlFieldName = "ResPriority";
            this.sqlTableName = "Respondent";
        }

        /// <summary>
        /// Create a clone of the system variable priority
        /// </summary>
        public SystemVariablePriority Clone()
        {
            // This Clone hides Variable.Clone rather than overriding it. It only runs when called
            // through the SystemVariablePriority type, and it rebuilds the defaults instead of
            // copying the current values.
            return new SystemVariablePriority();
        }
    }

    /// <summary>
    /// Represents the projectname system destination
    /// </summary>
    public class SystemVariableProjectName : SystemInformationVariable
    {
        /// <summary>
        /// Create a new instance of the system destination that contains the project name 
        /// </summary>
        public SystemVariableProjectName()
        {
            this.name = "ProjectName";
            this.shortName = "PrjName";
            this.displayName = "##Global_ProjectName##";
            this.fieldLength = 255;
            this.dollarName = string.Empty;
            // The variable is flagged as SQL based, yet it has no field or table name.
            this.isSqlBase = true;
            this.sqlFieldName = string.Empty;
            this.sqlTableName = string.Empty;
        }

        /// <summary>
        /// Create a clone of the system variable
        /// </summary>
        public SystemVariableProjectName Clone()
        {
            return new SystemVariableProjectName();
        }
    }

    /// <summary>
    /// Represents the record number 
    /// </summary>
    public class SystemVariableRecordNo : SystemInformationVariable
    {
        /// <summary>
        /// Create a new instance of the system destination that represents the record number
        /// </summary>
        public SystemVariableRecordNo()
        {
            // Name and SqlFieldName hold the same column name here.
            this.name = "resRespondent";
            this.shortName = "RecordNo";
            this.displayName = "##Global_RecordNo##";
            this.fieldLength = 10;
            this.dollarName = "$Q";
            this.isSqlBase = true;
            this.sqlFieldName = "resRespondent";
            this.sqlTableName = "Respondent";
        }

        /// <summary>
        /// Creates a clone of the record number system variable
        /// </summary>
        public SystemVariableRecordNo Clone()
        {
            return new SystemVariableRecordNo();
        }
    }

    /// <summary>
    /// Represents the agent id
    /// </summary>
    public class SystemVariableAgentId : SystemInformationVariable
    {
        /// <summary>
        /// Create a new instance of the system destination that represents the agent id
        /// </summary>
        public SystemVariableAgentId()
        {
            this.name = "ResIntervCall";
            this.shortName = "AgentId";
            this.displayName = "##Global_AgentId##";
            this.fieldLength = 6;
            this.dollarName = "$I";
            this.isSqlBase = true;
            this.sqlFieldName = "ResIntervCall";
            this.sqlTableName = "Respondent";
        }

        /// <summary>
        /// Creates a clone of the agent id system variable
        /// </summary>
        public SystemVariableAgentId Clone()
        {
            return new SystemVariableAgentId();
        }
    }

    /// <summary>
    /// Represents the agent user name
    /// </summary>
    public class SystemVariableAgentUserName : SystemInformationVariable
    {
        /// <summary>
        /// Create a new instance of the system destination that represents the agent user name
        /// </summary>
        public SystemVariableAgentUserName()
        {
            this.name = "ResIntervCallName";
            this.shortName = "AgentUserName";
            this.displayName = "##Global_AgentUserName##";
            this.fieldLength = 20;
            this.dollarName = "$IN";
            this.isSqlBase = true;
            // The field name is the same column as the agent id variable, not a separate name
            // column.
            this.sqlFieldName = "ResIntervCall";
            this.sqlTableName = "Respondent";
        }

        /// <summary>
        /// Creates a clone of the agent user name system variable
        /// </summary>
        public SystemVariableAgentUserName Clone()
        {
            return new SystemVariableAgentUserName();
        }
    }

    /// <summary>
    /// Represents the phone number
    /// </summary>
    public class SystemVariablePhoneNo : SystemInformationVariable
    {
        /// <summary>
        /// Create a new instance of the system destination that represents the phone number
        /// </summary>
        public SystemVariablePhoneNo()
        {
            this.name = "ResPhone";
            this.shortName = "PhoneNo";
            this.displayName = "##Global_PhoneNo##";
            this.fieldLength = 20;
            this.dollarName = "$N";
            this.isSqlBase = true;
            this.sqlFieldName = "ResPhone";
            this.sqlTableName = "Respondent";
        }

        /// <summary>
        /// Creates a clone of the phone number system variable
        /// </summary>
        public SystemVariablePhoneNo Clone()
        {
            return new SystemVariablePhoneNo();
        }
    }
}
