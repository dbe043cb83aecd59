using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Evsano.API.Enums;
using Evsano.API.Projects;
using Evsano.API.Projects.DTO;
using Newtonsoft.Json;

namespace A4Survey.Areas.Project.Models
{
    /// <summary>
    /// View model for one data extraction task, converted to and from ExtractTaskConfigurationDTO, as its sibling
    /// ImportTaskConfigurationModel is for an importation. Written from its callers (the task model, the extraction
    /// wizard of the extraction controller and its views): the stored case filter is shown as a CaseFilterModel and
    /// posted back as JSON (CaseFilter), the selected questions likewise (JsonSelectedQuestions).
    /// </summary>
    public class ExtractTaskConfigurationModel
    {
        public ExtractTaskConfigurationModel()
        {
            SelectedQuestions = new List<SelectedQuestionModel>();
            QuestionnaireLanguages = Enumerable.Empty<SelectListItem>();
        }

        public ExtractTaskConfigurationModel(DtsTypes dtsType) : this()
        {
            Adaptor = dtsType;
        }

        public ExtractTaskConfigurationModel(ExtractTaskConfigurationDTO dto) : this()
        {
            TaskId = dto.TaskId;
            TaskName = dto.TaskName;
            UserId = dto.UserId;
            ProjectId = dto.ProjectId;
            ProjectName = dto.ProjectName;
            Adaptor = dto.Adaptor;
            Language = dto.Language;
            IncludeOpenEnds = dto.IncludeOpenEnds;
            IncludeCallHistory = dto.IncludeCallHistory;
            IncludeLabelAccess = dto.IncludeLabelAccess;
            ExtractAllFields = dto.ExtractAllFields;
            StripHtml = dto.StripHtml;
            IncludeTimeSlots = dto.IncludeTimeSlots;
            IncludeTimeQuotas = dto.IncludeTimeQuotas;
            IncludeCallBackSettings = dto.IncludeCallBackSettings;
            IncludeFieldOptions = dto.IncludeFieldOptions;
            IncludeRolesInfo = dto.IncludeRolesInfo;
            UseStartNumberingRespondent = dto.UseStartNumberingRespondent;
            StartNumberingRespondentAt = dto.StartNumberingRespondentAt;
            UseSEQSequentialNumbering = dto.UseSEQSequentialNumbering;
            FieldDelimitor = dto.FieldDelimitor;
            AlwaysEncloseFields = dto.AlwaysEncloseFields;
            IncludeHeader = dto.IncludeHeader;
            IncludeQuestionText = dto.IncludeQuestionText;
            MergeMultipleOpenEnd = dto.MergeMultipleOpenEnd;
            Encoding = dto.Encoding;
            AllowRenumbering = dto.AllowRenumbering;
            DapresyDataFormat = dto.DapresyDataFormat;
            DichotomizedMultiple = dto.DichotomizedMultiple;
            DichotomizedMultipleWithMissing = dto.DichotomizedMultipleWithMissing;
            DichotomizedHeaderChoice = dto.DichotomizedHeaderChoice;
            SpssVersion = dto.SpssVersion;
            SpssOpenEndFieldSize = dto.SpssOpenEndFieldSize;
            ReplaceEmptyWithMinus9999And9998 = dto.ReplaceEmptyWithMinus9999And9998;
            OpenEndDisposition = dto.OpenEndDisposition;
            OpenEndLenght = dto.OpenEndLenght;
            TripleS = dto.TripleS;
            TripleSXML = dto.TripleSXML;
            SPSS = dto.SPSS;
            SAS = dto.SAS;
            COSI = dto.COSI;
            QuantumAxix = dto.QuantumAxix;
            StatXP = dto.StatXP;
            ADL = dto.ADL;
            MaxRecordWidth = dto.MaxRecordWidth;
            DestinationFile = dto.DestinationFile;
            DestinationFileFormat = dto.DestinationFileFormat;
            FileServerPath = dto.FileServerPath;
            SourceFilterDefinition = dto.SourceFilterDefinition != null
                ? new CaseFilterModel(dto.SourceFilterDefinition)
                : null;
            CaseFilter = dto.CaseFilter;
            if (dto.SelectedQuestions != null)
            {
                SelectedQuestions = dto.SelectedQuestions.OrderBy(q => q.Rank).Select(q => new SelectedQuestionModel(q)).ToList();
                JsonSelectedQuestions = JsonConvert.SerializeObject(SelectedQuestions);
            }
        }

        /// <summary>
        /// The questions come from JsonSelectedQuestions when the page posted them back, else from SelectedQuestions;
        /// their rank is their place in that list.
        /// </summary>
        public ExtractTaskConfigurationDTO Convert()
        {
            var dto = new ExtractTaskConfigurationDTO
            {
                TaskId = this.TaskId,
                TaskName = this.TaskName,
                UserId = this.UserId,
                ProjectId = this.ProjectId,
                ProjectName = this.ProjectName,
                Adaptor = this.Adaptor,
                Language = this.Language,
                IncludeOpenEnds = this.IncludeOpenEnds,
                IncludeCallHistory = this.IncludeCallHistory,
                IncludeLabelAccess = this.IncludeLabelAccess,
                ExtractAllFields = this.ExtractAllFields,
                StripHtml = this.StripHtml,
                IncludeTimeSlots = this.IncludeTimeSlots,
                IncludeTimeQuotas = this.IncludeTimeQuotas,
                IncludeCallBackSettings = this.IncludeCallBackSettings,
                IncludeFieldOptions = this.IncludeFieldOptions,
                IncludeRolesInfo = this.IncludeRolesInfo,
                UseStartNumberingRespondent = this.UseStartNumberingRespondent,
                StartNumberingRespondentAt = this.StartNumberingRespondentAt,
                UseSEQSequentialNumbering = this.UseSEQSequentialNumbering,
                FieldDelimitor = this.FieldDelimitor,
                AlwaysEncloseFields = this.AlwaysEncloseFields,
                IncludeHeader = this.IncludeHeader,
                IncludeQuestionText = this.IncludeQuestionText,
                MergeMultipleOpenEnd = this.MergeMultipleOpenEnd,
                Encoding = this.Encoding,
                AllowRenumbering = this.AllowRenumbering,
                DapresyDataFormat = this.DapresyDataFormat,
                DichotomizedMultiple = this.DichotomizedMultiple,
                DichotomizedMultipleWithMissing = this.DichotomizedMultipleWithMissing,
                DichotomizedHeaderChoice = this.DichotomizedHeaderChoice,
                SpssVersion = this.SpssVersion,
                SpssOpenEndFieldSize = this.SpssOpenEndFieldSize,
                ReplaceEmptyWithMinus9999And9998 = this.ReplaceEmptyWithMinus9999And9998,
                OpenEndDisposition = this.OpenEndDisposition,
                OpenEndLenght = this.OpenEndLenght,
                TripleS = this.TripleS,
                TripleSXML = this.TripleSXML,
                SPSS = this.SPSS,
                SAS = this.SAS,
                COSI = this.COSI,
                QuantumAxix = this.QuantumAxix,
                StatXP = this.StatXP,
                ADL = this.ADL,
                MaxRecordWidth = this.MaxRecordWidth,
                DestinationFile = this.DestinationFile,
                DestinationFileFormat = this.DestinationFileFormat,
                FileServerPath = this.FileServerPath,
                SourceFilterDefinition = this.SourceFilterDefinition != null ? this.SourceFilterDefinition.Convert() : null,
                CaseFilter = this.CaseFilter,
            };

            IList<SelectedQuestionModel> questions = !string.IsNullOrWhiteSpace(this.JsonSelectedQuestions)
                ? JsonConvert.DeserializeObject<IList<SelectedQuestionModel>>(this.JsonSelectedQuestions)
                : this.SelectedQuestions;
            dto.SelectedQuestions = new List<SelectedQuestionDTO>();
            int rank = 1;
            foreach (SelectedQuestionModel question in questions ?? new List<SelectedQuestionModel>())
            {
                SelectedQuestionDTO selected = question.Convert();
                selected.Rank = rank++;
                dto.SelectedQuestions.Add(selected);
            }

            return dto;
        }

        public Guid TaskId { get; set; }

        public string TaskName { get; set; }

        public int UserId { get; set; }

        public int ProjectId { get; set; }

        public string ProjectName { get; set; }

        public DtsTypes Adaptor { get; set; }

        public string Language { get; set; }

        public bool IncludeOpenEnds { get; set; }

        public bool IncludeCallHistory { get; set; }

        public bool IncludeLabelAccess { get; set; }

        public bool ExtractAllFields { get; set; }

        public bool StripHtml { get; set; }

        public bool IncludeTimeSlots { get; set; }

        public bool IncludeTimeQuotas { get; set; }

        public bool IncludeCallBackSettings { get; set; }

        public bool IncludeFieldOptions { get; set; }

        public bool IncludeRolesInfo { get; set; }

        public bool UseStartNumberingRespondent { get; set; }

        public int StartNumberingRespondentAt { get; set; }

        public bool UseSEQSequentialNumbering { get; set; }

        public string FieldDelimitor { get; set; }

        public bool AlwaysEncloseFields { get; set; }

        public bool IncludeHeader { get; set; }

        public bool IncludeQuestionText { get; set; }

        public bool MergeMultipleOpenEnd { get; set; }

        public string Encoding { get; set; }

        public bool AllowRenumbering { get; set; }

        public bool DapresyDataFormat { get; set; }

        public bool DichotomizedMultiple { get; set; }

        public bool DichotomizedMultipleWithMissing { get; set; }

        public string DichotomizedHeaderChoice { get; set; }

        public string SpssVersion { get; set; }

        public int SpssOpenEndFieldSize { get; set; }

        public bool ReplaceEmptyWithMinus9999And9998 { get; set; }

        public string OpenEndDisposition { get; set; }

        /// <summary>
        /// OpenEndDisposition as the open-ends control's radio list shows and posts it (TxtIncludeOpenEnd, the members
        /// of the TXT adaptor's OpenEndDisposition, which parses the stored member name); a task that stores none
        /// shows the first, OnSeparateLine.
        /// </summary>
        public TxtIncludeOpenEnd OpenEndDispositionValue
        {
            get
            {
                TxtIncludeOpenEnd value;
                return Enum.TryParse(OpenEndDisposition, out value) ? value : default(TxtIncludeOpenEnd);
            }
            set
            {
                OpenEndDisposition = value.ToString();
            }
        }

        public int OpenEndLenght { get; set; }

        public bool TripleS { get; set; }

        public bool TripleSXML { get; set; }

        public bool SPSS { get; set; }

        public bool SAS { get; set; }

        public bool COSI { get; set; }

        public bool QuantumAxix { get; set; }

        public bool StatXP { get; set; }

        public bool ADL { get; set; }

        public int MaxRecordWidth { get; set; }

        public string DestinationFile { get; set; }

        public string DestinationFileFormat { get; set; }

        public string FileServerPath { get; set; }

        public CaseFilterModel SourceFilterDefinition { get; set; }

        public string CaseFilter { get; set; }

        public IList<SelectedQuestionModel> SelectedQuestions { get; set; }

        public string JsonSelectedQuestions { get; set; }

        public ResponsesSubsetType ResponsesSubsetType { get; set; }

        public IEnumerable<SelectListItem> QuestionnaireLanguages { get; set; }

        /// <summary>
        /// The encodings the extraction editor offers for Encoding (EncodingControl): the members of EncodingType,
        /// labelled with their translated texts and valued with the names the extraction settings store for them
        /// (Windows-1252, Unicode, UTF-8 or ASCII, as the portal's and the Web API's extraction converters write them).
        /// </summary>
        public IEnumerable<SelectListItem> EncodingList
        {
            get
            {
                var names = new Dictionary<EncodingType, string>
                {
                    { EncodingType.Windows1252, "Windows-1252" },
                    { EncodingType.Unicode, "Unicode" },
                    { EncodingType.UTF8, "UTF-8" },
                    { EncodingType.ASCII, "ASCII" },
                };
                return names.Select(n => new SelectListItem { Value = n.Value, Text = Resources.TypeTranslator.TranslateEnum(n.Key) ?? n.Value }).ToList();
            }
        }
    }
}
