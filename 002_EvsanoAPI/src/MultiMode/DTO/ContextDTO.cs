/*
 * Transfer objects for the MultiMode area: schemes, reports, workstations, long tables and their
 * SQL sources, time zones, do-not-call entries, contexts, phone templates and a navigation tree
 * node. Most carry data only. The few computed members derive their value from another property of
 * the same object: ReportDTO.TypeName, WorkStationDTO.StatusEnum and Node.Name. Classes marked
 * DataContract expose only their DataMember properties to DataContractSerializer. Unmarked classes
 * such as ReportDTO, WorkStationDTO, ContextDTO, PhoneTemplateDTO and Node are serialized by that
 * serializer using all their public read/write properties.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;
using Evsano.API.DTO;

namespace Evsano.API.MultiMode.DTO
{
    [DataContract()]
    public class ImageCategoryDTO
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Name { get; set; }
    }
    
    /// <summary>
    /// ProjectId and ModuleId are nullable, so a scheme can carry neither, one or both. Appearance
    /// is a nested DTO from the Projects namespace and is serialized with the scheme.
    /// </summary>
    [DataContract()]
    public class SchemeDTO
    {
        #region Properties
        [DataMember]
        public Int32 Id { get; set; }

        [DataMember]
        public Int32 CompanyId { get; set; }

        [DataMember]
        public Int32 UserId { get; set; }

        [DataMember]
        public String Name { get; set; }

        [DataMember]
        public String Data { get; set; }

        [DataMember]
        public Evsano.API.Projects.DTO.AppearanceDTO Appearance { get; set; }

        [DataMember]
        public Int32? ProjectId { get; set; }

        [DataMember]
        public Int32? ModuleId { get; set; }

        [DataMember]
        public Boolean CanModify { get; set; }

        #endregion Properties
    }

    /// <summary>
    /// Has no DataContract attribute, so no member is opted in or out explicitly.
    /// </summary>
    public class ReportDTO
    {
        #region Properties
        public Int32 Id { get; set; }

        public String Name { get; set; }

        public String Title { get; set; }

        public String Description { get; set; }

        public Int32 FolderId { get; set; }

        public String Folder { get; set; }

        public Evsano.API.Enums.CommandCenterReportType Type { get; set; }

        /// <summary>
        /// Read-only and recomputed on every read. An enum value with a named member yields that
        /// member's name. A value with no named member yields its number as text, so the result is
        /// not always a name.
        /// </summary>
        public String TypeName
        {
            get
            {
                return Type.ToString();
            }
        }

        public DateTime CreatedOn { get; set; }

        public DateTime ModifiedOn { get; set; }

        public String ModifiedByName { get; set; }

        public MultiModeObjectPermissionsDTO Permissions { get; set; }
        #endregion Properties
    }

    /// <summary>
    /// Status is stored as a plain Int32. StatusEnum is the typed view of it.
    /// </summary>
    public class WorkStationDTO
    {
        #region Properties
        public Int32 Id { get; set; }

        public String Name { get; set; }

        public Int32 Status { get; set; }

        /// <summary>
        /// Status is first cast to byte, which keeps only its low 8 bits in the default unchecked
        /// context. For example, Status 258 becomes byte 2 and is read as SurveyStatus value 2,
        /// while Status 2 gives the same result. Only 0 to 255 map one to one.
        /// </summary>
        public Evsano.API.Enums.SurveyStatus StatusEnum
        {
            get
            {
                return (Evsano.API.Enums.SurveyStatus)((byte)this.Status);
            }
        }

        public Boolean AllowRemote { get; set; }

        public String ComputerName { get; set; }

        public String MonitoringIpAddress { get; set; }

        public Int32 FolderId { get; set; }

        public String FolderName { get; set; }

        public Int32 MonitoringPortNumber { get; set; }

        public Int32 ProntoId { get; set; }

        public String ProntoName { get; set; }

        public Int32 RemoteProject { get; set; }

        public String RemoteProjectName { get; set; }

        public Boolean StationAutomatic { get; set; }

        public Int32 StationNo { get; set; }

        public String TimeZone { get; set; }

        public String StationPhoneNumber { get; set; }

        public MultiModeObjectPermissionsDTO Permissions { get; set; }
        #endregion Properties

    }

    /// <summary>
    /// Basic long table information DTO
    /// </summary>
    [DataContract()]
    public class LongTableDTO
    {
        #region Properties
        [DataMember]
        public Int32 Id { get; set; }

        /// <summary>
        /// ProjectId, Project and Name are the only members of this class marked
        /// DataTableSearchable.
        /// </summary>
        [DataTableSearchable()]
        [DataMember]
        public Int32 ProjectId { get; set; }

        [DataTableSearchable()]
        [DataMember]
        public String Project { get; set; }

        [DataTableSearchable()]
        [DataMember]
        public String Name { get; set; }

        [DataMember]
        public DateTime CreatedOn { get; set; }

        [DataMember]
        public DateTime? ModifiedOn { get; set; }

        [DataMember]
        public String InitialName { get; set; }

        [DataMember]
        public Evsano.API.Enums.LongTableImportFrom ImportFrom { get; set; }

        [DataMember]
        public String Data { get; set; }

        /// <summary>
        /// Nested SQL source description. It is serialized together with the table and may be null.
        /// </summary>
        [DataMember]
        public LongTableFromSqlDTO LongTableFromSql { get; set; }

        /// <summary>
        /// TotalRows and CountImportedRows are independent values. Nothing here requires
        /// CountImportedRows to be at most TotalRows.
        /// </summary>
        [DataMember]
        public Int32 TotalRows { get; set; }

        [DataMember]
        public Int32 CountImportedRows { get; set; }

        #endregion Properties
    }

    /// <summary>
    /// Names a database, a table and the two columns used for Code and Label. These match the Code
    /// and Label pair in LongTableEntryDTO.
    /// </summary>
    [DataContract()]
    public class LongTableFromSqlDTO
    {
        [DataMember]
        public String DatabaseName { get; set; }

        [DataMember]
        public String TableName { get; set; }

        [DataMember]
        public String Code { get; set; }

        [DataMember]
        public String Label { get; set; }
    }
    
    [DataContract()]
    public class LongTableEntryDTO
    {
        [DataMember]
        public Int32 Id { get; set; }

        [DataMember]
        public String Code { get; set; }

        [DataMember]
        public String Label { get; set; }
    }

    [DataContract()]
    public class LongTableDatabaseDTO
    {
        [DataMember]
        public Int32 Id { get; set; }
        [DataMember]
        public String Name { get; set; }
    }

    [DataContract()]
    public class LongTableDatabaseTablesDTO
    {
        [DataMember]
        public Int32 Id { get; set; }
        [DataMember]
        public String Name { get; set; }
    }

    [DataContract()]
    public class LongTableDatabaseTableColumnsDTO
    {
        [DataMember]
        public Int32 Id { get; set; }
        [DataMember]
        public String Name { get; set; }
    }
    
    [DataContract()]
    public class TimeZoneDTO
    {
        [DataMember]
        public Int32 Id { get; set; }

        [DataMember]
        public String Label { get; set; }

        [DataMember]
        public Int32 GMTBias { get; set; }

        [DataMember]
        public Int32 DSTBias { get; set; }

        [DataMember]
        public Boolean DSTActive { get; set; }

    }
    
    /// <summary>
    /// Carries both TimeZoneId and the TimeZone text. The two are set independently, so they can
    /// disagree if a producer updates only one. Code, Exchange and TimeZone are marked
    /// DataTableSearchable.
    /// </summary>
    [DataContract()]
    public class TimeZoneAreaCodeDTO
    {
        [DataMember]
        public Int32 Id { get; set; }

        [DataMember]
        [DataTableSearchable()]
        public String Code { get; set; }

        [DataMember]
        [DataTableSearchable()]
        public String Exchange { get; set; }
        
        [DataMember]
        public Int32 TimeZoneId { get; set; }

        [DataMember]
        [DataTableSearchable()]
        public String TimeZone { get; set; }
        
    }
   
    /// <summary>
    /// RegistrationDate and CreatedOn are strings, not dates, so no parsing or format rule is
    /// applied here.
    /// </summary>
    [DataContract()]
    public class DoNotCallDTO
    {
        [DataMember]
        public String Phone { get; set; }
        [DataMember]
        public String RegistrationDate { get; set; }
        [DataMember]
        public String CreatedOn { get; set; }
    }

    /// <summary>
    /// Basic context information DTO
    /// </summary>
    public class ContextDTO
    {
        #region Properties
        public Int32 Id { get; set; }

        public String Name { get; set; }

        public Int32? ClientId { get; set; }

        public String ClientName { get; set; }

        public DateTime? SynchronizationDate { get; set; }

        /// <summary>
        /// Password policy values for the context. They are plain integers and booleans with no
        /// range checks in this class.
        /// </summary>
        public Int32 MinPasswordLength { get; set; }

        public Boolean PwdDigitsAndLetters { get; set; }

        public Boolean UpperAndLowerCase { get; set; }

        public Boolean ChangePwdAfterCreation { get; set; }

        public Int32 PwdLifeLength { get; set; }

        public Int32 EnforcePwdHistory { get; set; }

        public Int32 MinimumPwdAge { get; set; }

        public String Domain { get; set; }

        public Boolean SAMLEnabled { get; set; }

        /// <summary>
        /// Nullable, unlike the other policy counts, so null and 0 are distinct values for
        /// MaxLoginAttempts and LockedOutPeriod.
        /// </summary>
        public Int32? MaxLoginAttempts { get; set; }

        public Int32? LockedOutPeriod { get; set; }

        #endregion Properties
    }

    [DataContract()]
    public class AdvancedTransferLineDTO
    {
        [DataMember()]
        public String Id { get; set; }

        [DataMember()]
        public String Name { get; set; }
    }
    
    [DataContract()]
    public class IvrScriptsDTO
    {
        [DataMember()]
        public String FileName { get; set; }
    }

    /// <summary>
    /// Not a DataContract, although its Variables items are. It is serialized as a plain object
    /// with all public properties.
    /// </summary>
    public class PhoneTemplateDTO
    {
        #region Properties
        public Int32 Id { get; set; }

        public String Name { get; set; }

        /// <summary>
        /// ZalviZo holds the serialized template, while Rules and Variables carry the parsed
        /// form.
        /// </summary>
        public String ZalviZo { get; set; }

        /// <summary>
        /// Nothing in this class keeps Rules and Variables consistent with ZalviZo; each property
        /// is set on its own.
        /// </summary>
        public IList<PhoneTemplateRuleDTO> Rules { get; set; }

        public IList<PhoneTemplateVariableDTO> Variables { get; set; }

        public MultiModeObjectPermissionsDTO Permissions { get; set; }
        #endregion Properties
    }

    /// <summary>
    /// Carries both OldName and Name, so a rename can be sent with the previous and the new name
    /// side by side.
    /// </summary>
    public class PhoneTemplateRuleDTO
    {
        #region Properties
        public Int32 Id { get; set; }

        public Int32 PhoneTemplateId { get; set; }

        public String PhoneTemplateName { get; set; }

        public String OldName { get; set; }

        public String Name { get; set; }

        public string Action { get; set; }

        public Int32 Length { get; set; }

        public IList<String> Conditions { get; set; }

        public IList<PhoneTemplateVariableDTO> Variables { get; set; }

        public Boolean LastRule { get; set; }

        public MultiModeObjectPermissionsDTO Permissions { get; set; }
        #endregion Properties
    }

    /// <summary>
    /// FileContent is the whole imported file as one string. OverwriteDefault is a flag passed
    /// through unchanged.
    /// </summary>
    [DataContract()]
    public class PhoneTemplateImportRuleDTO
    {
        #region Properties
        [DataMember]
        public Int32 Id { get; set; }

        [DataMember]
        public Int32 PhoneTemplateId { get; set; }

        [DataMember]
        public String Name { get; set; }

        [DataMember]
        public String FileContent { get; set; }

        [DataMember]
        public Boolean OverwriteDefault { get; set; }

        #endregion Properties
    }

    /// <summary>
    /// Basic phone template variable information DTO
    /// </summary>
    [DataContract()]
    public class PhoneTemplateVariableDTO
    {
        #region Properties
        [DataMember()]
        public Int32 Id { get; set; }

        [DataMember()]
        public String Digits { get; set; }
        #endregion Properties
    }

    /// <summary>
    /// Basic phone template test information DTO
    /// </summary>
    [DataContract()]
    public class PhoneTemplateTestResultDTO
    {
        #region Properties
        [DataMember()]
        public Int32 Id { get; set; }

        [DataMember()]
        public String PhoneNumber { get; set; }

        [DataMember()]
        public String SelectedExpression { get; set; }

        [DataMember()]
        public String SelectedAction { get; set; }

        [DataMember()]
        public String SelectedCondition { get; set; }

        [DataMember()]
        public String DialNumber { get; set; }

        [DataMember()]
        public String LineGroup { get; set; }

        [DataMember()]
        public Int32 Checksum { get; set; }
        #endregion Properties
    }

    /// <summary>
    /// A tree node. Children holds the subtree, while Root and HasChildren are separate flags that
    /// are set, not computed from Children.
    /// </summary>
    public class Node
    {
        /// <summary>
        /// Backing field for Name. It stores the raw value as assigned, which may be a resource key
        /// marker rather than display text.
        /// </summary>
        private String name;

        public String Id { get; set; }

        public String Name
        {
            get
            {
                // The raw name must be non-null here, because IndexOf is called on it directly.
                // For example, a name with no "##" is returned unchanged, while "##Key##" has
                // every '#' removed and "Key" is looked up. ResourceManager.GetString returns null
                // when the key is missing.
                if (name.IndexOf("##") == -1)
                    return name;

                return Evsano.Resources.MultiMode.ResourceManager.GetString(name.Replace("#", String.Empty));
            }
            set
            {
                name = value;
            }
        }

        public String TypeName { get; set; }

        /// <summary>
        /// A lazy IEnumerable. HasChildren may be true even when Children is null or not yet
        /// loaded, since the two are independent.
        /// </summary>
        public IEnumerable<Node> Children { get; set; }

        public Boolean Root { get; set; }

        public Boolean HasChildren { get; set; }

    }
}
