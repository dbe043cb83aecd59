/*
 * View models for the settings screens: web spaces, long tables, time zone area codes, do-not-call
 * entries, workstations and phone templates. Several have a DTO constructor that copies service
 * data into form fields and fills drop-down lists from data services. Some have Convert methods
 * that turn posted values back into DTOs. Read-only state comes from the security service's Modify
 * permission, and a phone template copies it down to its rules, conditions and variables.
 * Validation uses data annotations plus custom attributes such as RequiredWhen and
 * DirectoryServerName.
 */
using A4Survey.ValidationAttributes;
using Evsano.API.DTO;
using Evsano.API.Enums;
using Evsano.API.MultiMode;
using Evsano.API.MultiMode.DTO;
using Evsano.Data;
using Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Linq;
using System.Web;

namespace A4Survey.Areas.Settings.Models
{
    public class WebSpacesModel
    {
        public bool DisplayFoldersTree { get; set; }
        public bool CanCreateWebSpaces { get; set; }
    }

    public class WebSpaceModel
    {
        public WebSpaceModel()
        {
        }

        /// <summary>
        /// Copies a WebSpaceDTO field by field. Status takes the DTO's StatusEnum, and LanguageName
        /// is resolved once here rather than on each read.
        /// </summary>
        public WebSpaceModel(WebSpaceDTO dto)
        {
            this.Id = dto.Id;
            this.Name = dto.Name;
            this.Description = dto.Description;
            this.DefaultExitUrl = dto.DefaultExitUrl;
            this.FolderId = dto.FolderId;
            this.WebServerNo = dto.WebServerNo;
            this.WebServerName = dto.WebServerName;
            this.Status = dto.StatusEnum;
            this.Language = dto.Language;
            // Looks up the resource key "Name_" plus the lower-cased code, so a Language of "FR"
            // reads key "Name_fr". Language must be non-null when this runs.
            this.LanguageName = Languages.ResourceManager.GetString("Name_" + Language.ToLower());
            this.MaxCATIConnections = dto.MaxCATIConnections;
            this.MaxCAWIConnections = dto.MaxCAWIConnections;
            this.InactivityLimit = dto.InactivityLimit;
        }

        public int Id { get; set; }
        [Required]
        [DirectoryServerName]
        public string Name { get; set; }
        public string Description { get; set; }
        public string DefaultExitUrl { get; set; }
        public int FolderId { get; set; }
        /// <summary>
        /// Nullable so that an unselected server binds as null and Required can reject it. A plain
        /// int would default to 0 and always pass Required.
        /// </summary>
        [Required]
        public int? WebServerNo { get; set; }
        [Required]
        public string WebServerName { get; set; }
        public SurveyStatus Status { get; set; }
        /// <summary>
        /// Built on every read from the resource key "SurveyStatus" followed by the enum member
        /// name, so it always follows Status without being stored.
        /// </summary>
        public string StatusName
        {
            get
            {
                return Types.ResourceManager.GetString(string.Format("SurveyStatus{0}", Status));
            }
        }
        public string Language { get; set; }
        public string LanguageName { get; set; }
        public bool CanBeModified { get; set; }
        /// <summary>
        /// The limits are inclusive: 0 and 9999 both pass, and 10000 fails.
        /// </summary>
        [Range(0, 9999)]
        public int MaxCATIConnections { get; set; }
        [Range(0, 9999)]
        public int MaxCAWIConnections { get; set; }
        [Range(0, 9999)]
        public int InactivityLimit { get; set; }
    }

    #region MultiMode
    public class LongTablesModel
    {
        public bool CanCreateLT { get; set; }
    }

    public class LongTableModel
    {
        /// <summary>
        /// Starts at -1 instead of 0. Nothing in this class changes it.
        /// </summary>
        public int CountErrorRows { get; set; } = -1;

        /// <summary>
        /// Creates all four source sub-models up front so the form can bind to any of them. Text
        /// imports default to a comma separator and UTF-8, and each of the other three sub-models
        /// gets an empty FieldMapping.
        /// </summary>
        public LongTableModel()
        {
            LtTextModel = new LongTableTextModel
            {
                Separator = ",",
                Encoding = System.Text.Encoding.UTF8
            };

            LtExcelModel = new LongTableExcelModel()
            {
                FieldMapping = new FieldMapping()
            };

            LtAccessModel = new LongTableAccessModel()
            {
                FieldMapping = new FieldMapping()
            };

            LtSqlModel = new LongTableSqlModel()
            {
                FieldMapping = new FieldMapping()
            };
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the sub-models exist before the DTO
        /// fields are copied.
        /// </summary>
        public LongTableModel(LongTableDTO dto) : this()
        {
            Id = dto.Id;
            // InitialName keeps the name as loaded, so it can still be compared with Name after
            // the form edits Name.
            Name = InitialName = dto.Name;
            Project = dto.Project;
            ImportFrom = dto.ImportFrom;
        }
        public int Id { get; set; }
        public bool CanBeModified { get; set; }

        /// <summary>
        /// The pattern allows only ASCII letters, digits and underscores, at least one character.
        /// "Calls_2" passes; "Calls 2" and an empty string fail.
        /// </summary>
        [Required]
        [AlphaNumericNameValidator(@"^[A-Za-z\d_]+$")]
        public string Name { get; set; }

        [Required]
        public string Project { get; set; }

        public int ProjectId { get; set; }

        public string InitialName { get; set; }

        public LongTableImportFrom ImportFrom { get; set; }

        /// <summary>
        /// RequiredWhen is keyed on ImportFrom with the Sql, Access and Excel values. The text
        /// source is not among them.
        /// </summary>
        [RequiredWhen("ImportFrom", LongTableImportFrom.Sql, LongTableImportFrom.Access, LongTableImportFrom.Excel)] public string SourceFile { get; set; }

        /// <summary>
        /// Computed on each read from the current ImportFrom value.
        /// </summary>
        public string ImportFromLabel => Evsano.API.EnumHelper.GetEnumLabel(ImportFrom);

        // Allow to upload a file from the web page
        public HttpPostedFileBase File { get; set; }

        public LongTableTextModel LtTextModel { get; set; }
        public LongTableExcelModel LtExcelModel { get; set; }
        public LongTableAccessModel LtAccessModel { get; set; }
        public LongTableSqlModel LtSqlModel { get; set; }

        // Wrap in a class to validate
        public class FieldMapping
        {
            /// <summary>
            /// Code and Label carry Required. The Selected values are plain strings with no
            /// validation.
            /// </summary>
            [Required] public string Code { get; set; }

            public string SelectedCode { get; set; }

            [Required] public string Label { get; set; }

            public string SelectedLabel { get; set; }
        }

        public class LongTableTextModel
        {
            /// <summary>
            /// A string rather than a char. The outer constructor defaults it to a comma.
            /// </summary>
            [Required] public string Separator { get; set; }

            public System.Text.Encoding Encoding { get; set; }
        }

        public class LongTableExcelModel
        {
            [Required] public string Workbook { get; set; }

            public string SelectedWorkBook { get; set; }

            public bool UseFirstLineAsColumnHeader { get; set; }

            public FieldMapping FieldMapping { get; set; }
        }

        public class LongTableAccessModel
        {
            [Required] public string Table { get; set; }

            public FieldMapping FieldMapping { get; set; }
        }

        public class LongTableSqlModel
        {
            [Required] public string Database { get; set; }

            public string SelectedDatabase { get; set; }

            [Required] public string Table { get; set; }

            public string SelectedTable { get; set; }

            public FieldMapping FieldMapping { get; set; }
        }
    }

    public class LtTablesModel 
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    public class LtTableColumnsModel 
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    public class LongTableCodesModel
    {
        /// <summary>
        /// Takes the long table's id and name. CanBeModified stays false until the caller sets it.
        /// </summary>
        public LongTableCodesModel(int id, string name)
        {
            LongTableId = id;
            Name = name;
        }

        public int LongTableId { get; set; }
        public string Name { get; set; }
        public bool CanBeModified { get; set; }
    }

    public class TimeZoneAreaCodeModel
    {
        /// <summary>
        /// A new area code starts with the time zone list loaded and Exchange set to "***".
        /// </summary>
        public TimeZoneAreaCodeModel()
        {
            InitTimeZones();
            Exchange = "***";
        }

        public TimeZoneAreaCodeModel(TimeZoneAreaCodeDTO dto)
        {
            this.Id = dto.Id;
            // TryParse sets c to 0 when the code is null or not a number, so such a code shows as
            // 0 rather than null. "42" becomes 42.
            int.TryParse(dto.Code, out int c);
            this.Code = c;
            this.Exchange = dto.Exchange;
            // Stored as text so it matches the string Value of the drop-down items built by
            // InitTimeZones.
            this.TimeZoneId = dto.TimeZoneId.ToString();

            InitTimeZones();
        }

        public void InitTimeZones()
        {
            // GetTimeZones runs once, with default table parameters. Cast and Select are lazy, so
            // the SelectListItems are rebuilt each time the list is enumerated.
            this.SupportedUITimeZones = MultiModeContext.Current.Settings.GetTimeZones(new DataTableParamsDTO()).Data.Cast<TimeZoneDTO>().AsEnumerable()
                .Select(row => new System.Web.Mvc.SelectListItem
                {
                    Text = row.Label,
                    Value = row.Id.ToString(),
                });
        }

        public int Id { get; set; }
        /// <summary>
        /// Nullable so Required can reject a missing value. A present value must lie between 0 and
        /// 999 inclusive.
        /// </summary>
        [Required]
        [Range(0, 999)]
        public int? Code { get; set; }
        /// <summary>
        /// Only digits and asterisks pass, at least one character. The default "***" passes and
        /// "12a" fails. RegularExpression does not check an empty value.
        /// </summary>
        [RegularExpression(@"^[\d*]+$", ErrorMessageResourceType = typeof(ErrorMessages), ErrorMessageResourceName = "InvalidExchange")]
        public string Exchange { get; set; }
        [Required]
        public string TimeZoneId { get; set; }

        public IEnumerable<System.Web.Mvc.SelectListItem> SupportedUITimeZones { get; set; }
    }

    public class DoNotCallModel
    {
        public DoNotCallModel()
        {
        }

        public DoNotCallModel(DoNotCallDTO dto)
        {
            this.Phone = dto.Phone;
            this.RegistrationDate = dto.RegistrationDate;
            this.CreatedOn = dto.CreatedOn;
        }

        public string Phone { get; set; }
        public string RegistrationDate { get; set; }
        public string CreatedOn { get; set; }
    }

    public class DoNotCallClearExpiredModel
    {
        /// <summary>
        /// Defaults to 36 months. The range allows 0 to 99.
        /// </summary>
        public DoNotCallClearExpiredModel()
        {
            Months = 36;
        }

        [Range(0, 99)]
        public int Months { get; set; }
    }

    public class WorkStationsModel
    {
        public IEnumerable<FolderDTO> Folders { get; set; }
        public bool DisplayFoldersTree { get; set; }
        public string TelephonyServerOptions { get; set; }
        public bool CanCreateWorkStations { get; set; }
    }

    public class WorkStationModel
    {
        /// <summary>
        /// A new workstation loads the time zone list and starts with remote access off.
        /// </summary>
        public WorkStationModel()
        {
            InitTimeZones();
            this.AllowRemote = false;
        }

        public WorkStationModel(WorkStationDTO dto)
        {
            this.Id = dto.Id;
            this.Name = dto.Name;
            this.Status = dto.StatusEnum;
            this.AllowRemote = dto.AllowRemote;
            this.ComputerName = dto.ComputerName;
            this.MonitoringIpAddress = dto.MonitoringIpAddress;
            this.FolderId = dto.FolderId;
            this.FolderName = dto.FolderName;
            // A port of 0 or less becomes null, so it shows as empty rather than as a number.
            this.MonitoringPortNumber = dto.MonitoringPortNumber > 0 ? (int?)dto.MonitoringPortNumber : null;
            this.ProntoId = dto.ProntoId;
            this.ProntoName = dto.ProntoName;
            this.RemoteProjectName = dto.RemoteProjectName;
            // The DTO's RemoteProject value feeds RemoteProjectId.
            this.RemoteProjectId = dto.RemoteProject;
            this.StationAutomatic = dto.StationAutomatic;
            this.StationNo = dto.StationNo;
            this.TimeZone = dto.TimeZone;
            this.StationPhoneNumber = dto.StationPhoneNumber;
            InitTimeZones();
        }

        public int Id { get; set; }
        [Required]
        [DirectoryServerName]
        public string Name { get; set; }
        public SurveyStatus Status { get; set; }
        public string StatusName
        {
            get
            {
                return Resources.Types.ResourceManager.GetString(string.Format("SurveyStatus{0}", Status));
            }
        }
        public bool AllowRemote { get; set; }
        public string ComputerName { get; set; }
        public string MonitoringIpAddress { get; set; }
        public int FolderId { get; set; }
        public string FolderName { get; set; }
        public int? MonitoringPortNumber { get; set; }
        public int ProntoId { get; set; }
        [Required]
        public string ProntoName { get; set; }
        public int? RemoteProjectId { get; set; }
        /// <summary>
        /// RequiredWhen ties RemoteProjectName to AllowRemote being true.
        /// </summary>
        [RequiredWhen("AllowRemote", true)]
        public string RemoteProjectName { get; set; }
        public bool StationAutomatic { get; set; }
        public int StationNo { get; set; }
        [Required]
        public string TimeZone { get; set; }
        public string StationPhoneNumber { get; set; }
        public bool CanBeModified { get; set; }

        public void InitTimeZones()
        {
            // Reads DataTable rows by the TimeZoneLabel and Id columns. Field<string> on Id means
            // that column must hold strings, or the cast throws when the list is enumerated. The
            // projection is lazy and reruns on each enumeration.
            this.SupportedUITimeZones = Evsano.Data.DataContext.System.GetTimeZones().AsEnumerable().Select(row =>
            {
                return new System.Web.Mvc.SelectListItem
                {
                    Text = row.Field<string>("TimeZoneLabel"),
                    Value = row.Field<string>("Id")
                };
            });
        }

        public IEnumerable<System.Web.Mvc.SelectListItem> SupportedUITimeZones { get; set; }
    }

    public class LineGroupPriorities
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// Model binding skips ObjectState, so the posted State byte is the only source of the state.
    /// ObjectState just casts to and from that byte.
    /// </summary>
    [System.Web.Mvc.Bind(Exclude = nameof(ObjectState))]
    public class PhoneTemplateVariableModel
    {
        public string Digits { get; set; }
        public string Variable { get; set; }
        public byte State { get; set; }
        public int Id { get; set; }
        public int Position { get; set; }
        public bool IsReadOnly { get; set; }
        public ObjectState ObjectState
        {
            get => (ObjectState)State;
            set => State = (byte)value;
        }

        /// <summary>
        /// Digits start as an empty string rather than null, and every new variable is marked New.
        /// </summary>
        public PhoneTemplateVariableModel()
        {
            Digits = "";
            ObjectState = ObjectState.New;
        }

        /// <summary>
        /// Runs the parameterless constructor first, so the variable is still marked New. Variable
        /// becomes "$" plus the id, so id 3 gives "$3".
        /// </summary>
        public PhoneTemplateVariableModel(int id, int postion) : this()
        {
            Id = id;
            Variable = $"${id}";
            Position = postion;
        }
    }

    public class PhoneTemplatesModel
    {
        public bool CanCreatePhoneTemplate { get; set; }
    }
    public class PhoneTemplateModel
    {
        public PhoneTemplateModel()
        {
            this.IsReadOnly = false;
        }

        /// <summary>
        /// Maps rules and variables from the DTO and copies IsReadOnly into each, so the whole
        /// template shares one edit state.
        /// </summary>
        public PhoneTemplateModel(PhoneTemplateDTO dto)
        {
            Id = dto.Id;
            Name = dto.Name;
            ZalviZo = dto.ZalviZo;

            // A new template (Id 0 or less) is always editable; an existing one is read-only
            // without Modify permission. This must run before rules and variables are built, as
            // they copy IsReadOnly.
            IsReadOnly = dto.Id > 0 && !MultiModeContext.Current.Security.HasPermission(Id, ObjectType.PhoneTemplate, ObjectPermission.Modify);

            Rules = new List<PhoneTemplateRuleModel>();

            if (dto.Rules != null)
            {
                // Null condition lists become empty lists, so views can iterate Conditions without
                // a null check.
                Rules = dto.Rules.Select(r => new PhoneTemplateRuleModel()
                {
                    Id = r.Id,
                    Action = r.Action,
                    Conditions = r.Conditions != null
                        ? r.Conditions.Select(x => new PhoneTemplateRuleConditionModel() { Condition = x, IsReadOnly = IsReadOnly }).ToList()
                        : new List<PhoneTemplateRuleConditionModel>(),
                    Length = r.Length,
                    Name = r.Name,
                    OldName = r.OldName,
                    PhoneTemplateId = r.PhoneTemplateId,
                    PhoneTemplateName = r.PhoneTemplateName,
                    IsReadOnly = IsReadOnly
                }).ToList();
            }
            Variables = new List<PhoneTemplateVariableModel>();

            // Each variable's Id is its 0-based index and Position is 1-based. The first variable
            // gets Id 0 and Position 1, the second Id 1 and Position 2. Variable is built from the
            // DTO's own id, not from the index.
            var position = 0;
            foreach (var variable in dto.Variables)
            {
                Variables.Add(new PhoneTemplateVariableModel
                {
                    Id = position++,
                    Position = position,
                    Digits = variable.Digits,
                    Variable = $"${variable.Id}",
                    IsReadOnly = IsReadOnly
                });
            }
        }

        /// <summary>
        /// Builds a fresh DTO from the form. A null Rules or Variables list becomes an empty list,
        /// a null rule Length becomes 0, and null Conditions become an empty string list.
        /// PhoneTemplateName is not carried into the rule DTOs here.
        /// </summary>
        public PhoneTemplateDTO Convert()
        {
            var dto = new PhoneTemplateDTO();

            dto.ZalviZo = ZalviZo;
            dto.Id = Id;
            dto.Name = Name;
            if (Rules != null)
            {
                dto.Rules = Rules.Select(r => new PhoneTemplateRuleDTO()
                {
                    Id = r.Id,
                    Action = r.Action,
                    Conditions = r.Conditions != null ? r.Conditions.Select(x => x.Condition).ToList() : new List<string>(),
                    Length = r.Length ?? 0,
                    Name = r.Name,
                    OldName = r.OldName,
                    PhoneTemplateId = r.PhoneTemplateId,
                }).ToList();
            }
            else
            {
                dto.Rules = new List<PhoneTemplateRuleDTO>();
            }
            if (Variables != null)
            {
                // Only Digits and Id are sent. For a model built from a DTO, Id is the 0-based
                // index set in the constructor.
                dto.Variables = Variables.Select(phoneTemplateVariableModel => new PhoneTemplateVariableDTO() { Digits = phoneTemplateVariableModel.Digits, Id = phoneTemplateVariableModel.Id }).ToList();
            }
            else
            {
                dto.Variables = new List<PhoneTemplateVariableDTO>();
            }
            return dto;
        }

        public int Id { get; set; }
        [Required]
        [DirectoryServerName]
        public string Name { get; set; }
        public bool IsReadOnly { get; set; }
        public int ParentId { get; set; }
        public int FolderType { get; set; }
        /// <summary>
        /// A plain cast of the stored int, so an int with no matching member still converts without
        /// error.
        /// </summary>
        public FolderTypes FolderTypeEnum => (FolderTypes)FolderType;
        public string ZalviZo { get; set; }
        public IList<PhoneTemplateRuleModel> Rules { get; set; }
        public IList<PhoneTemplateVariableModel> Variables { get; set; }
    }

    public class PhoneTemplateRuleConditionModel
    {
        public bool IsReadOnly { get; set; }
        public string Condition { get; set; }
    }

    public class PhoneTemplateRuleImportModel
    {
        public int Id { get; set; }
        public int PhoneTemplateId { get; set; }

        [Required]
        [DirectoryServerName]
        public string Name { get; set; }

        [Required]
        public HttpPostedFileBase RuleFile { get; set; }
        public bool OverwriteDefault { get; set; }

        public string FileContent { get; set; }

        /// <summary>
        /// Sends FileContent, not RuleFile, so FileContent must be filled from the upload before
        /// Convert is called. Id is not carried over.
        /// </summary>
        public PhoneTemplateImportRuleDTO Convert()
        {
            return new PhoneTemplateImportRuleDTO()
            {
                FileContent = FileContent,
                Name = Name,
                OverwriteDefault = OverwriteDefault,
                PhoneTemplateId = PhoneTemplateId
            };
        }
    }

    public class PhoneTemplateRuleModel
    {
        public int Id { get; set; }
        public int PhoneTemplateId { get; set; }
        public string PhoneTemplateName { get; set; }
        public string OldName { get; set; }
        [Required]
        public string Name { get; set; }
        public string Action { get; set; }
        public int? Length { get; set; }
        public IList<PhoneTemplateRuleConditionModel> Conditions { get; set; }
        public string VariablesSummary { get; set; }
        public bool IsDefault { get; set; }
        public bool IsReadOnly { get; set; }

        /// <summary>
        /// Starts with an empty condition list, so a new rule never has null Conditions.
        /// </summary>
        public PhoneTemplateRuleModel()
        {
            Conditions = new List<PhoneTemplateRuleConditionModel>();
        }

        /// <summary>
        /// Blank and whitespace conditions are dropped, so ["A", " ", ""] becomes ["A"], while a
        /// null list stays null. Name is trimmed, and a null Length is sent as 0.
        /// </summary>
        public PhoneTemplateRuleDTO Convert()
        {
            return new PhoneTemplateRuleDTO()
            {
                Action = Action,
                Conditions = Conditions != null ? Conditions.Where(x => !string.IsNullOrWhiteSpace(x.Condition)).Select(z => z.Condition).ToList() : null,
                Id = Id,
                Length = Length ?? 0,
                Name = Name.Trim(),
                OldName = OldName,
                PhoneTemplateId = PhoneTemplateId,
                PhoneTemplateName = PhoneTemplateName
            };
        }

        /// <summary>
        /// OldName takes dto.Name, so it records the name as loaded and Name can then be edited
        /// against it.
        /// </summary>
        public PhoneTemplateRuleModel(PhoneTemplateRuleDTO dto)
        {
            Id = dto.Id;
            PhoneTemplateId = dto.PhoneTemplateId;
            PhoneTemplateName = dto.PhoneTemplateName;
            Name = dto.Name;
            OldName = dto.Name;
            Conditions = dto.Conditions != null
                ? dto.Conditions.Select(x => new PhoneTemplateRuleConditionModel { Condition = x }).ToList()
                : new List<PhoneTemplateRuleConditionModel>();

            Action = dto.Action;
            Length = dto.Length;
            // An ordinal, case-sensitive match: only the exact name "Default" sets IsDefault, and
            // "default" does not.
            IsDefault = string.CompareOrdinal(Name, "Default") == 0;
            // Permission is checked on the parent template's id, so every rule of one template
            // gets the same read-only state.
            IsReadOnly = !Evsano.Data.MultiModeContext.Current.Security.HasPermission(PhoneTemplateId, ObjectType.PhoneTemplate, ObjectPermission.Modify);

            // VariablesSummary starts null. A variable with digits adds "$id : digits |", and one
            // without adds an empty string, which still turns null into "". Variable 1 with "12"
            // and variable 2 with none give "$1 : 12 |". With no variables at all it stays null.
            foreach (var variable in dto.Variables)
            {
                this.VariablesSummary += !string.IsNullOrEmpty(variable.Digits) ? $"${variable.Id} : {variable.Digits} |" : "";
            }
        }
    }
    #endregion
}
