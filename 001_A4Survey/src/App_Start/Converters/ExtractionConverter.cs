/*
 * Builds an ExportationModel from a saved export task configuration, reading both the
 * configuration's typed properties and its named string parameters. ConvertToExportationModel
 * fills the model in fixed stages: basic information, respondent filter, common flags,
 * format-specific settings, variable subset, FTP settings and email recipients. The static helper
 * pairs translate between the enum values on the model and the strings stored in parameters. Each
 * Get...Type method falls back to a default when the string matches no case, and each Get...Value
 * method returns an empty string for an unlisted enum value. The email stage reads from
 * DataContext.Current, so it needs a current data context when an email notification id is given.
 */
using System;
using System.Linq;
using System.Text;
using Torrira.Business.DataProcessing;
using Torrira.Business.DataProcessing.Adaptor;
using Evsano.Data.DTO;
using Evsano.Data.Converters;
using Evsano.Data.Helpers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Converters;
using Evsano.API.Entities;
using Evsano.Data;
using Evsano.API.Enums;
using System.Runtime.CompilerServices;
using A4Survey.Areas.Survey.Analyze.Models;

namespace A4Survey.App_Start.Converters
{
    public class ExtractionConverter
    {
        /// <summary>
        /// Copies settings from exportConfig into a new model for surveyId, while name and
        /// description come from the caller rather than the configuration. Every parameter lookup
        /// passes an explicit default, so a missing key yields that default. Recipients are loaded
        /// only when emailNotificationId has a value.
        /// </summary>
        public ExportationModel ConvertToExportationModel(DTSBaseExportTaskConfiguration exportConfig, int clientId, int userId, int surveyId, string name, string description, int? emailNotificationId)
        {
            // Basic information
            var model = new ExportationModel(surveyId);
            model.DestinationFileName = exportConfig.OutputFileName;
            model.Name = name;
            model.Description = description;
            // The two enums are matched by member name: the DataFormat value's name must also
            // exist in ExtractionFormat, or Enum.Parse throws ArgumentException.
            model.ExtractFormat = (ExtractionFormat)System.Enum.Parse(typeof(ExtractionFormat), exportConfig.DataFormat.ToString());
            model.Language = exportConfig.UserLanguage;

            // Respondent filter
            model.RespondentFilter = string.Empty;
            model.ResponsesSubsetType = exportConfig.ResponsesSubsetType;
            // The filter is converted only when one exists and the subset type is not All.
            // Otherwise RespondentFilter stays empty and RespondentFilterSummary is left unset, so
            // a stored filter is ignored for an All export.
            if (exportConfig.DataFilter != null && model.ResponsesSubsetType != ResponsesSubsetType.All)
            {
                var respondentFilter = Evsano.Data.Converters.RespondentFilterConverter.Convert(exportConfig.DataFilter);             
                model.RespondentFilterSummary = RespondentFilterHelper.GetRespondentFilterSummary(respondentFilter);
                // StringEnumConverter stores enum members in the filter JSON as their names
                // instead of as numbers.
                model.RespondentFilter = Newtonsoft.Json.JsonConvert.SerializeObject(respondentFilter,new StringEnumConverter());
            }
            
            // Common extraction parameters
            model.IncludeOpenEnds = exportConfig.GetBoolParameter("IncludeOpenEnds", false);
            model.OpenEndsInRespondentRecord = exportConfig.GetBoolParameter("OpenEndsInRespondentRecord", false);
            // Some model names differ from their parameter keys: IncludeCallHistory feeds
            // IncludeConnectionHistory and IncludeLabelAccess feeds IncludeLabels. Keep the stored
            // keys unchanged when renaming properties.
            model.IncludeConnectionHistory = exportConfig.GetBoolParameter("IncludeCallHistory", false);
            model.IncludeLabels = exportConfig.GetBoolParameter("IncludeLabelAccess", false);
            // StripHtml is the only flag in this group that defaults to true.
            model.StripHtmlFromLabels = exportConfig.GetBoolParameter("StripHtml", true);
            // The delimiter is read from the key "FieldDelimitor". Any value other than a comma, a
            // semicolon or a single tab character, including a missing one, becomes comma.
            model.FieldDelimiter = GetFiledDelimiterType(exportConfig.GetParameter("FieldDelimitor"));
            model.EncloseValuesInDoubleQuotes = exportConfig.GetBoolParameter("AlwaysEncloseFields", false);
            model.IncludeHeader = exportConfig.GetBoolParameter("IncludeHeader", false);

            model.IncludeQuestionText = exportConfig.GetBoolParameter("IncludeQuestionText", false);
            // A CSV export whose ExportationVersion is anything other than A4S is forced to UTF-8,
            // whatever Encoding parameter is stored.
            if (model.ExtractFormat == ExtractionFormat.CSV && exportConfig.ExportationVersion != "A4S")
            {
                model.Encoding = GetEncodingType("UTF-8");
            }
            else
            {
                // Otherwise the stored Encoding is used, falling back to UTF-8 for CSV and to an
                // empty string for other formats. The empty string matches no case in
                // GetEncodingType, so a non-CSV export with no Encoding parameter gets
                // Windows-1252.
                model.Encoding = GetEncodingType(exportConfig.GetStringParameter("Encoding", model.ExtractFormat == ExtractionFormat.CSV ? "UTF-8" : string.Empty));
            }
            
            model.DichotomizedMultiple = exportConfig.GetBoolParameter("DichotomizedMultiple", false);
            model.DichotomizedEmptyWhenNoAnswer = exportConfig.GetBoolParameter("DichotomizedEmptyIfNoAnswer", false);
            model.DichotomizedIgnoreChoiceHeader = exportConfig.GetBoolParameter("DichotomizedIgnoreChoiceHeader", false);
            model.MergeOpenEnds = exportConfig.GetBoolParameter("MergeMultipleOpenEnd", false);
            model.UseChoiceLabels = exportConfig.GetBoolParameter("UseCodeLabels", false);
            // The SendOutFile key controls SendFilesByEmail.
            model.SendFilesByEmail = exportConfig.GetBoolParameter("SendOutFile", false);
            model.DapresyDataFormat = exportConfig.GetBoolParameter("DapresyDataFormat", false);
            model.LoopsInQuestionnaireOrder = exportConfig.GetBoolParameter("LoopsInQuestionnaireOrder", false);
            model.RemoveBracesOfSystemVariables = exportConfig.GetBoolParameter("RemoveBracesOfSystemVariables", false);
            
            // When an FTP connection is present, EncryptWithPGP also forces CompressFiles on (see
            // the FTP stage below).
            model.EncryptWithPGP = exportConfig.GetBoolParameter("EncryptWithPGP", false);
            model.PGPPassphrase = exportConfig.GetParameter("PGPPassphrase");
            model.IncludeRespondentFiles = exportConfig.GetBoolParameter("IncludeRespondentFiles", false);
            model.RespondentFileExtractionStructure = exportConfig.GetParameter("RespondentFileExtractionStructure");

            model.ExportRandomizedVariablesPositions = exportConfig.GetBoolParameter("ExportRandomizedVariablesPositions", false);
            model.ExportRandomizedChoicesPositions = exportConfig.GetBoolParameter("ExportRandomizedChoicesPositions", false);
            model.ExportRespondentBlockRandomizationPosition = exportConfig.GetBoolParameter("ExportRespondentBlockRandomizationPosition", false);
            model.ExportRespondentQuestionRandomizationPosition = exportConfig.GetBoolParameter("ExportRespondentQuestionRandomizationPosition", false);
            model.ExportRespondentVariableRandomizationPosition = exportConfig.GetBoolParameter("ExportRespondentVariableRandomizationPosition", false);

            // Only the settings of the chosen format are read. RTF and HTML read none, and the
            // properties of the other formats keep their model defaults.
            switch (model.ExtractFormat)
            {
                case ExtractionFormat.Access:
                    // A missing or unknown AccessFormat becomes mdb.
                    model.AccessOutputFileFormat = GetAccessFormatType(exportConfig.GetParameter("AccessFormat"));
                    break;
                case ExtractionFormat.CSV:
                    // DefaultFieldSize falls back to 255 when the parameter is absent.
                    model.DefaultFieldSize = exportConfig.GetIntParameter("DefaultFieldSize", 255);
                    model.UseNegativeIntegersForEmptyAnswers = exportConfig.GetBoolParameter("ReplaceEmptyWithMinus9999And9998", false);
                    model.ReduceFileSizeByLimitingEncodingSupport = exportConfig.GetBoolParameter("ReduceFileSizeByLimitingEncodingSupport", false);

                    break;
                case ExtractionFormat.Dat:
                    model.IncludeTripleSFormat = exportConfig.GetBoolParameter("TripleS", false);
                    model.IncludeTripleSXMLFormat = exportConfig.GetBoolParameter("TripleSXML", false);
                    model.IncludeSPSSFormat = exportConfig.GetBoolParameter("SPSS", false);
                    model.IncludeSASFormat = exportConfig.GetBoolParameter("SAS", false);
                    model.IncludeCOSIFormat = exportConfig.GetBoolParameter("COSI", false);
                    model.IncludeQuantumAxixFormat = exportConfig.GetBoolParameter("QuantumAxix", false);
                    model.UseReducedQuestionIdFormat = exportConfig.GetBoolParameter("ReducedQuestionnaireNumber", false);
                    model.AllNumericCodes = exportConfig.GetBoolParameter("AllNumericCodes", false);
                    // MaxRecordWidth is assigned only when the parameter parses as an integer. A
                    // missing or non-numeric value leaves the model's own value untouched, not the
                    // 0 used here as the TryParse target.
                    var maxRecordWidth = 0;
                    if (Int32.TryParse(exportConfig.GetParameter("MaxRecordWidth"), out maxRecordWidth))
                    {
                        model.MaxRecordWidth = maxRecordWidth;
                    }
                    break;
                case ExtractionFormat.VAL:
                    model.SendConfirmationByEmail = exportConfig.GetBoolParameter("SendConfirmationByEmail", false);
                    break;
                case ExtractionFormat.RTF:
                    break;
                case ExtractionFormat.HTML:
                break;
            }

            // Variable subset
            if (!exportConfig.IncludeAllVariables && exportConfig.ExportVariables.Count > 0)
            {
                // A subset is recorded only when IncludeAllVariables is false and the list is
                // non-empty. An empty list with IncludeAllVariables false is treated like an
                // export of all variables.
                model.IsVariableSubset = true;
                model.NBVariables = exportConfig.ExportVariables.Count;
                // The configured variables are appended to model.Variables one by one, and
                // NBVariables takes its count from the configuration's list.
                foreach (var variable in exportConfig.ExportVariables.AsEnumerable())
                {
                    model.Variables.Add(variable);
                }
                // JSONVariables holds model.Variables serialized after every configured variable
                // has been added.
                model.JSONVariables = Newtonsoft.Json.JsonConvert.SerializeObject(model.Variables);
            }

            // FTP configuration
            if (exportConfig.FTPConnection != null)
            {
                // An FTP connection is what turns PublishToFTP on. Without one, the FTP fields
                // keep their defaults.
                model.FTPAddress = exportConfig.FTPConnection.Address;
                model.FTPUsername = exportConfig.FTPConnection.Username;
                model.FTPFolder = exportConfig.FTPConnection.Folder;
                model.FTPSecurity = exportConfig.FTPConnection.Security;
                model.PublishToFTP = true;
                // PGP encryption forces compression. For example, EncryptWithPGP true with the
                // connection's CompressFiles false gives CompressFiles true.
                model.CompressFiles = model.EncryptWithPGP || exportConfig.FTPConnection.CompressFiles;
                model.OpenSSHPrivateKey = exportConfig.FTPConnection.OpenSSHPrivateKey;
             }
            // Email configuration
            if (emailNotificationId.HasValue)
            {
                // The current user's email is passed to the recipient lookup. If no user is found,
                // an empty string is passed instead.
                var user = DataContext.Current.User.GetUser(userId);
                var email = user != null ? user.Email : string.Empty;
                // The recipients are joined with CRLF, one per line; for example, two addresses
                // become a single string with one CRLF between them.
                model.RecipientList = string.Join("\r\n", DataContext.Current.Distribute.GetRecipientEmails(emailNotificationId.Value, email));
            }

            return model;
        }

        #region GetParameter Methods

        #region GetEncodingValue
        /// <summary>
        /// Get Encoding Value. Choices are: Unicode, Windows-1252, UTF-8 or ASCII.
        /// </summary>
        public static string GetEncodingValue(EncodingType encoding)
        {
            // This is the inverse of GetEncodingType for the four named encodings. Any enum value
            // not listed returns an empty string.
            var encodingValue = string.Empty;
            switch (encoding)
            {
                case EncodingType.Windows1252:
                    encodingValue = "Windows-1252";
                    break;
                case EncodingType.Unicode:
                    encodingValue = "Unicode";
                    break;
                case EncodingType.UTF8:
                    encodingValue = "UTF-8";
                    break;
                case EncodingType.ASCII:
                    encodingValue = "ASCII";
                    break;
            }
            return encodingValue;
        }
        /// <summary>
        /// Get Encoding Type. Choices are: Unicode, Windows-1252, UTF-8 or ASCII. By default it's Windows-1252.
        /// </summary>
        public static EncodingType GetEncodingType(string value)
        {
            // Windows-1252 is the starting value, so any unmatched string, including null or
            // empty, yields it. String switch matching is exact and case-sensitive, so "utf-8"
            // also gives Windows-1252.
            var encoding = EncodingType.Windows1252;
            switch (value)
            {
                case "Windows-1252":
                    encoding = EncodingType.Windows1252;
                    break;
                case "Unicode":
                    encoding = EncodingType.Unicode;
                    break;
                case "UTF-8":
                    encoding = EncodingType.UTF8;
                    break;
                case "ASCII":
                    encoding = EncodingType.ASCII;
                    break;
            }
            return encoding;
        }
        #endregion

        #region GetFiledDelimiterValue
        /// <summary>
        /// Get Filed Delimiter Value. Choices are: , ; or Tab (unicode \ t).
        /// </summary>
        public static string GetFiledDelimiterValue(FieldDelimiterType delimiter)
        {
            // A delimiter value not listed produces an empty string.
            var delimiterValue = string.Empty;
            switch (delimiter)
            {
                case FieldDelimiterType.comma:
                    delimiterValue = ",";
                    break;
                case FieldDelimiterType.semicolon:
                    delimiterValue = ";";
                    break;
                case FieldDelimiterType.tab:
                    delimiterValue = "\t";
                    break;
            }
            return delimiterValue;
        }
        /// <summary>
        /// Get Filed Delimiter. Choices are: , ; or Tab (unicode \ t). By default it's comma.
        /// </summary>
        public static FieldDelimiterType GetFiledDelimiterType(string value)
        {
            // Comma is the fallback for null, empty or any other string. The tab case matches a
            // single tab character, not the word "Tab".
            var delimiter = FieldDelimiterType.comma;
            switch (value)
            {
                case ",":
                    delimiter = FieldDelimiterType.comma;
                    break;
                case ";":
                    delimiter = FieldDelimiterType.semicolon;
                    break;
                case "\t":
                    delimiter = FieldDelimiterType.tab;
                    break;
            }
            return delimiter;
        }
        #endregion

        #region GetAccessFormatValue
        /// <summary>
        /// Get Access Format Value. Choices are: mdb or accdb.
        /// </summary>
        public static string GetAccessFormatValue(AccessOutputFileFormat format)
        {
            // A format value not listed produces an empty string.
            var formatValue = string.Empty;
            switch (format)
            {
                case AccessOutputFileFormat.mdb:
                    formatValue = "mdb";
                    break;
                case AccessOutputFileFormat.accdb:
                    formatValue = "accdb";
                    break;
            }
            return formatValue;
        }
        /// <summary>
        /// Get Access Format. Choices are: mdb or accdb. By default it's mdb.
        /// </summary>
        public static AccessOutputFileFormat GetAccessFormatType(string value)
        {
            // mdb is the fallback for null or unmatched input. Matching is case-sensitive, so
            // "ACCDB" becomes mdb.
            var format = AccessOutputFileFormat.mdb;
            switch (value)
            {
                case "mdb":
                    format = AccessOutputFileFormat.mdb;
                    break;
                case "accdb":
                    format = AccessOutputFileFormat.accdb;
                    break;
            }
            return format;
        }
        #endregion

        #endregion
    }
}
