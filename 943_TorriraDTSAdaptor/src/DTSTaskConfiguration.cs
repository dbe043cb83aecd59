using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;

namespace Torrira.DTS.Adaptor
{
    /// <summary>
    /// Configuration of one import or export run: who runs it on which project, and the
    /// adaptor's own named parameters (delimiters, encoding, options), kept as text.
    /// </summary>
    [Serializable]
    public class DTSTaskConfiguration
    {
        private readonly Dictionary<string, string> parameters = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);

        public int ProjectId { get; set; }
        public int UserId { get; set; }
        public string ProjectName { get; set; } = string.Empty;
        /// <summary>
        /// Torrira time zone of the user (as InternationalService takes it), used to show dates in
        /// the user's time.
        /// </summary>
        public int UserTimeZone { get; set; }
        /// <summary>
        /// Folder of the file server where uploaded source files are kept.
        /// </summary>
        public string FileServerPath { get; set; } = string.Empty;

        /// <summary>
        /// Value of the parameter, or null when it is not set.
        /// </summary>
        public string GetParameter(string _name)
        {
            string value;
            return parameters.TryGetValue(_name, out value) ? value : null;
        }

        public void SetParameter(string _name, string _value)
        {
            parameters[_name] = _value;
        }

        public string GetStringParameter(string _name, string _defaultValue)
        {
            return GetParameter(_name) ?? _defaultValue;
        }

        /// <summary>
        /// "true"/"false" as well as "1"/"0"; any other text gives the default.
        /// </summary>
        public bool GetBoolParameter(string _name, bool _defaultValue)
        {
            string value = GetParameter(_name);
            if (value == "1") return true;
            if (value == "0") return false;
            bool result;
            return bool.TryParse(value, out result) ? result : _defaultValue;
        }

        public void SetBoolParameter(string _name, bool _value)
        {
            SetParameter(_name, _value.ToString());
        }

        public int GetIntParameter(string _name, int _defaultValue)
        {
            int result;
            return int.TryParse(GetParameter(_name), NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : _defaultValue;
        }

        public void SetIntParameter(string _name, int _value)
        {
            SetParameter(_name, _value.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Replaces the variables of a file name: {ProjectId}, {ProjectName}, {UserId}, {Date}
        /// (yyyyMMdd) and {Time} (HHmmss).
        /// </summary>
        public string ReplaceFileNameVariables(string _fileName)
        {
            if (_fileName == null)
            {
                return null;
            }
            DateTime now = DateTime.Now;
            return _fileName.Replace("{ProjectId}", ProjectId.ToString(CultureInfo.InvariantCulture))
                .Replace("{ProjectName}", ProjectName ?? string.Empty)
                .Replace("{UserId}", UserId.ToString(CultureInfo.InvariantCulture))
                .Replace("{Date}", now.ToString("yyyyMMdd"))
                .Replace("{Time}", now.ToString("HHmmss"));
        }

        /// <summary>
        /// Saves the parameters as &lt;Configuration&gt;&lt;Parameter Name=".." Value=".."/&gt;...
        /// </summary>
        public string SaveToXML()
        {
            StringWriter text = new StringWriter(CultureInfo.InvariantCulture);
            using (XmlWriter writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                writer.WriteStartElement("Configuration");
                foreach (KeyValuePair<string, string> parameter in parameters)
                {
                    writer.WriteStartElement("Parameter");
                    writer.WriteAttributeString("Name", parameter.Key);
                    writer.WriteAttributeString("Value", parameter.Value ?? string.Empty);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            return text.ToString();
        }

        /// <summary>
        /// Loads the parameters saved by <see cref="SaveToXML"/>, over the ones already set.
        /// </summary>
        public void LoadFromXML(string _xml)
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml(_xml);
            foreach (XmlElement parameter in document.SelectNodes("/Configuration/Parameter"))
            {
                SetParameter(parameter.GetAttribute("Name"), parameter.GetAttribute("Value"));
            }
        }
    }

    /// <summary>
    /// Configuration of an import: how source fields map to interview fields and how records are
    /// numbered and checked.
    /// </summary>
    [Serializable]
    public class DTSBaseImportTaskConfiguration : DTSTaskConfiguration
    {
        public DTSImportationDataMapCollection ImportationDataMap { get; set; } = new DTSImportationDataMapCollection();
        public bool ImportAllFields { get; set; }
        public int NumberOfRecordsToImport { get; set; }
        public bool SkipFirstRecord { get; set; }
        public string StartNumberingRespondentAt { get; set; } = "0";
        public long AddValueToRecordNumber { get; set; }
        public DuplicateRecordNumbersOptions DuplicateRecordNumbersOption { get; set; }
        public DuplicatePhoneNumbersOptions DuplicatePhoneNumbersOption { get; set; }
        public bool UpdateResponsesOnly { get; set; }
        public string UpdateResponsesBaseField { get; set; } = string.Empty;
        public bool CanUpdateRecords { get; set; }
        public bool AutoGeneratePIN { get; set; }
        public string PINQuestion { get; set; } = string.Empty;
        public string PINGenerationMASK { get; set; } = string.Empty;
        public bool ImportCallHistory { get; set; }
        public bool ImportRespondentNotes { get; set; }
        public bool ImportAsInactiveSample { get; set; }
        public bool ImportBlankResponse { get; set; }
        /// <summary>
        /// The cases whose phone number is on the do-not-call list are blocked after the import.
        /// </summary>
        public bool ValidateWithDoNotCallList { get; set; }
        public bool ExtractTimeZoneFromAreaCode { get; set; }
        public int FreshSamplePriority { get; set; }
        public bool UpdateRespondentPriorityWithRulesAndFreshSample { get; set; }
        /// <summary>
        /// The import comes from a PNT project, whose call-back rules give the priority of a result
        /// code (ResultCodeAndPriorityToUpdateRespondents).
        /// </summary>
        public bool IsPNTImportation { get; set; }
        public List<KeyValuePair<string, int>> ResultCodeAndPriorityToUpdateRespondents { get; set; }
        /// <summary>
        /// The interviewer import runs through the bulk importer instead of record by record.
        /// </summary>
        public bool UseBulkAsDefaultImporter { get; set; }
        /// <summary>
        /// Records the bulk importer sends to the server at once; 0 sends them all at the end.
        /// </summary>
        public int ImportedRecordsBatchCount { get; set; }
        /// <summary>
        /// Imported cases may take new numbers.
        /// </summary>
        public bool AllowRenumbering { get; set; }
        /// <summary>
        /// Which cases of the source project (interviewer project, PNT project) are imported.
        /// </summary>
        public Torrira.Parser.RespondentFilterParameters SourceFilterDefinition { get; set; }
    }

    /// <summary>
    /// Configuration of an export: the variables to write and the output file.
    /// </summary>
    [Serializable]
    public class DTSBaseExportTaskConfiguration : DTSTaskConfiguration
    {
        public DTSExportVariables ExportVariables { get; set; } = new DTSExportVariables();
        public string OutputFileName { get; set; } = string.Empty;
        public string OutputFileFormat { get; set; } = string.Empty;
        public bool IsExportGenerateOutputFile { get; set; }
        /// <summary>
        /// The respondent XML (pivot file) is exported first and read by the chosen adaptor.
        /// </summary>
        public bool IsExportXmlPivotFileRequired { get; set; } = true;
        /// <summary>
        /// SEQ question numbers go up by 1 instead of 10.
        /// </summary>
        public bool UseSEQSequentialNumbering { get; set; }
        /// <summary>
        /// Which respondents are exported.
        /// </summary>
        public Torrira.Parser.RespondentFilterParameters DataFilter { get; set; } = new Torrira.Parser.RespondentFilterParameters();
        /// <summary>
        /// What a MarketSight export sends to the dataset.
        /// </summary>
        public Torrira.Business.Enums.MarketSightExtractionType ExportType { get; set; }
        /// <summary>
        /// The .sav file of the MarketSight dataset as it stands, to which a MarketSight export
        /// appends its cases; null to make the file anew.
        /// </summary>
        public byte[] DatasetMetaData { get; set; }
    }
}
