/*
 * Serves temporary files from a configured temp folder to the HTTP response, turns DataTables into
 * formatted Excel workbooks, and builds HTML result messages for imports. The download methods
 * resolve a path under the TempFolder setting, send the file if it exists, then delete it, so a
 * second request for the same name sends nothing unless that deletion failed. The SaveExport
 * methods get a DataTable from a data service and pass it, with per-column widths, to
 * CreateWorksheetFromDataTable. That method either stores the xlsx in a caller-owned
 * name-to-stream map or writes it to the response and ends the request. The message builders
 * return MvcHtmlString, so their text is rendered as markup without further encoding.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Mvc;
using A4Survey.Areas.Panel.Models;
using Evsano.API.Panel;
using Evsano.API.SAT;
using Evsano.Data;
using Evsano.Framework.Configuration;
using Evsano.Framework.Utilities;
using Aspose.Cells;
using Resources;
using Torrira.SAT.BLL.DataServices;

namespace A4Survey.Helpers
{
    public class ExportHelper
    {
        /// <summary>
        /// Writes the file into the response and flushes it, so the bytes go out before a caller
        /// removes the file. If the file does not exist, nothing is written and the response stays
        /// empty.
        /// </summary>
        public static void SendGeneratedFile(string filePath, HttpResponseBase response)
        {
            if (File.Exists(filePath))
            {
                response.TransmitFile(filePath);
                response.Flush();
            }
        }

        /// <summary>
        /// Any exception from the existence check or the delete, such as a file still held open, is
        /// logged as a warning and swallowed, so a failed cleanup does not surface as an error to
        /// the caller.
        /// </summary>
        public static void CleanTemporaryFile(string filePath)
        {
            try
            {
                if (File.Exists(filePath))
                {
                    FileInfo fi = new FileInfo(filePath);
                    File.Delete(filePath);
                }
            }
            catch (Exception ex)
            {
                Torrira.Diagnostic.Logger.Warning(ex.Message);
            }
        }

        public static void GetFile(string fileName, HttpResponseBase response)
        {
            // The setting may be written with or without a trailing backslash, and it is
            // normalized so the sanitized name can be appended directly. For example, C:\Temp and
            // a.xlsx give C:\Temp\a.xlsx.
            string tempFolder = ConfigManager.ApplicationConfig.GetString("TempFolder", @"C:\Windows\Temp\Torrira");
            if (!tempFolder.EndsWith(@"\"))
                tempFolder += @"\";

            string filePath = tempFolder + InputSanitizer.SanitizeFileName(fileName);

            // Sending has to come first, because the file is deleted as soon as the response has
            // been flushed.
            SendGeneratedFile(filePath, response);

            CleanTemporaryFile(filePath);
        }

        /// <summary>
        /// Sets Excel download headers, then sends and deletes a temp file the same way GetFile
        /// does. fileName locates the file on disk, while downloadFileName is the name the browser
        /// sees.
        /// </summary>
        public static void GetProjectExcelFile(string fileName, HttpResponseBase response, string downloadFileName, int projectId = 0)
        {
            // A positive projectId prefixes the project name with spaces turned into underscores:
            // project "Spring Poll" and "results.xls" give "Spring_Poll_results.xls". Zero or a
            // negative id adds no prefix.
            string prefix = projectId > 0 ? MultiModeContext.Current.Project.GetProject(projectId).Name.Replace(" ", "_") + "_" : string.Empty;
            response.ContentType = "application/vnd.ms-excel";
            // CR and LF are stripped because the name goes into a header value. The headers are
            // set before SendGeneratedFile flushes, since headers can no longer change once the
            // response has been flushed.
            var sanitizedFileName = InputSanitizer.RemoveCRLFSequences(prefix + downloadFileName);
            response.AppendHeader("Content-Disposition", string.Format("attachment; filename={0}", sanitizedFileName));

            string tempFolder = ConfigManager.ApplicationConfig.GetString("TempFolder", @"C:\Windows\Temp\Torrira");
            if (!tempFolder.EndsWith(@"\"))
                tempFolder += @"\";

            string filePath = tempFolder + InputSanitizer.SanitizeFileName(fileName);

            SendGeneratedFile(filePath, response);

            CleanTemporaryFile(filePath);
        }

        /// <summary>
        /// Removes CSV quoting only when the field both starts and ends with a quote: the six
        /// characters "a""b" become a"b. The length check stops a lone quote from counting as both
        /// the opening and the closing one, and two quotes alone give an empty string. Unquoted
        /// fields come back unchanged, doubled quotes included.
        /// </summary>
        public static string UnescapeCSVField(string field)
        {
            const string encapsulator = "\"";
            const string escapedEncapsulator = "\"\"";

            if (field.Length >= 2 && field.StartsWith(encapsulator) && field.EndsWith(encapsulator))
            {
                field = field.Substring(1, field.Length - 2);
                if (field.Contains(escapedEncapsulator))
                {
                    field = field.Replace(escapedEncapsulator, encapsulator);
                }
            }
            return field;
        }


        /// <summary>
        /// Builds a one-sheet xlsx with the column names in row 0 and the data from row 1. With a
        /// zipFiles map, the workbook is stored in it under fileName. Without one, it is written as
        /// an attachment to response, or to the current request's response when none is given, and
        /// the request is then ended.
        /// </summary>
        public static void CreateWorksheetFromDataTable(DataTable table, string fileName, string sheetName, int[] columnsWidth, Dictionary<string, MemoryStream> zipFiles, HttpResponse response = null)
        {
            Workbook workbook = new Workbook();
            Worksheet sheet = workbook.Worksheets[0];
            sheet.Name = sheetName;
            ImportTableOptions importTableOptions = new ImportTableOptions();
            importTableOptions.IsFieldNameShown = true;
            sheet.Cells.ImportData(table, 0, 0, importTableOptions);
            sheet.Cells.StandardHeight = 15;

            // The header row is bolded and made taller (25.5) than the 15-point standard rows.
            Aspose.Cells.Style style = workbook.CreateStyle();
            style.Font.IsBold = true;
            StyleFlag sf = new StyleFlag();
            sf.All = true;
            sheet.Cells.Rows[0].ApplyStyle(style, sf);
            sheet.Cells.SetRowHeight(0, 25.5);

            // Each width applies to the column with the same index, and 0 means auto-fit to
            // content. For example, { 0, 50 } auto-fits column A and sets column B to 50. A null
            // array keeps the default widths.
            if (columnsWidth != null)
            {
                for (var i = 0; i < columnsWidth.Length; i++)
                {
                    if (columnsWidth[i] == 0)
                        sheet.AutoFitColumn(i);
                    else
                        sheet.Cells.SetColumnWidth(i, columnsWidth[i]);
                }
            }

            var saveOptions = new OoxmlSaveOptions(SaveFormat.Xlsx);
            saveOptions.ExportCellName = true;

            if (zipFiles != null)
            {
                // The stream is rewound so whoever reads it from the map starts at the first byte.
                // Dictionary.Add throws if fileName is already a key.
                MemoryStream stream = new MemoryStream();
                workbook.Save(stream, saveOptions);
                stream.Seek(0, System.IO.SeekOrigin.Begin);

                zipFiles.Add(fileName, stream);
            }
            else
            {
                if (response == null)
                    response = HttpContext.Current.Response;
                workbook.Save(response, fileName, ContentDisposition.Attachment, saveOptions);
                response.End();
            }
        }

        /// <summary>
        /// Returns an empty string when result is null. The four counts are formatted into a
        /// resource text. Out-of-license items add an error line and a details block that lists
        /// their names one per line, with each name HTML-encoded.
        /// </summary>
        public static MvcHtmlString GetImportResultMessage(QuestionnaireResult result)
        {
            StringBuilder messageHTML = new StringBuilder();

            if (result != null)
            {
                messageHTML.AppendFormat(InlineTexts.ImportQuestionnaireSuccessMessage, result.ImportedBlocks, result.ImportedQuestions, result.ImportedLogics, result.ImportedActions);

                if (result.OutOfLicenseItems.Count > 0)
                {
                    messageHTML.Append("<br>").AppendFormat(InlineTexts.ImportQuestionnaireErrorMessage, result.OutOfLicenseItems.Count);
                    messageHTML.AppendFormat("<span class=\"showDetails\">{0}</span>", Labels.Details);
                    messageHTML.AppendFormat("<div class=\"result-details\">{0}</div>", string.Join("<br>", result.OutOfLicenseItems.Select(item => HttpUtility.HtmlEncode(Convert.ToString(item)))));
                }
            }

            return new MvcHtmlString(messageHTML.ToString());
        }


		/// <summary>
		/// Produces nothing unless the file was processed. Each error category is appended only
		/// when its count is positive, as its own paragraph with the count and the model's message
		/// for that error type, and in a fixed order.
		/// </summary>
		public static MvcHtmlString GetUpdatedPanelistResultMessage(EditPanelistsModel model)
		{
			StringBuilder messageHTML = new StringBuilder();

			if (model.FileProcessed)
			{
				messageHTML.AppendFormat(InlineTexts.UpdatePanelistSuccessMessage, model.UpdatedPanelists);

				if (model.HasErrors)
				{
					messageHTML.Append("<br><br>").Append(ErrorMessages.ErrorHasOccurred);

                    if(model.UnknownPanelistErrors > 0)
						messageHTML.Append("<br><br>").AppendFormat(ErrorMessages.UnknownPanelistErrors, model.UnknownPanelistErrors, model.GetErrorMessage(UpdatePanelistError.UnknownPanelist));

					if (model.MissingColumnErrors > 0)
						messageHTML.Append("<br><br>").AppendFormat(ErrorMessages.MissingColumnErrors, model.MissingColumnErrors, model.GetErrorMessage(UpdatePanelistError.MissingColumn));

					if (model.InvalidEmailErrors > 0)
						messageHTML.Append("<br><br>").AppendFormat(ErrorMessages.InvalidEmailErrors, model.InvalidEmailErrors, model.GetErrorMessage(UpdatePanelistError.InvalidEmail));

                    if (model.InvalidPhoneErrors > 0)
						messageHTML.Append("<br><br>").AppendFormat(ErrorMessages.InvalidPhoneErrors, model.InvalidPhoneErrors, model.GetErrorMessage(UpdatePanelistError.InvalidPhone));

					if (model.InvalidLanguageErrors > 0)
						messageHTML.Append("<br><br>").AppendFormat(ErrorMessages.InvalidLanguageErrors, model.InvalidLanguageErrors, model.GetErrorMessage(UpdatePanelistError.InvalidLanguage));

					if (model.InvalidTimeZoneErrors > 0)
						messageHTML.Append("<br><br>").AppendFormat(ErrorMessages.InvalidTimeZoneErrors, model.InvalidTimeZoneErrors, model.GetErrorMessage(UpdatePanelistError.InvalidTimeZone));

					if (model.InvalidValueErrors > 0)
						messageHTML.Append("<br><br>").AppendFormat(ErrorMessages.InvalidValueErrors, model.InvalidValueErrors, model.GetErrorMessage(UpdatePanelistError.InvalidValue));
				}
			}

			return new MvcHtmlString(messageHTML.ToString());
		}


		/// <summary>
		/// Each language gets one phrase with its import count and its display name, which is
		/// looked up in the Languages resource under "Name_" plus the code, for example "Name_fr".
		/// The phrases are joined with commas after the Imported label. A null result gives an
		/// empty string.
		/// </summary>
		public static MvcHtmlString GetImportResultMessage(TranslationResult result, IEnumerable<string> languages)
        {
            string message = string.Empty;

            if (result != null)
            {
                List<string> messages = new List<string>();
                foreach (string language in languages)
                {
                    messages.Add(string.Format(InlineTexts.ImportTranslationLanguageResult, result.GetCount(language), Languages.ResourceManager.GetString("Name_" + language)));
                }

                message = string.Format("{0} {1}", Labels.Imported, string.Join(", ", messages));
            }
            
            return new MvcHtmlString(message);
        }

        /// <summary>
        /// Joins up to four lines with &lt;br&gt;. A success line appears only when no row was
        /// invalid, followed by the imported, invalid and ignored counts. Each count uses a
        /// singular text for 1, a formatted plural for more, and nothing for 0. For example, 3
        /// imported, 0 invalid and 1 ignored give the success line, the 3-rows line and the
        /// single-ignored-row line.
        /// </summary>
        public static MvcHtmlString GetImportResultMessage(ThemeDataServiceResult result)
        {
            ICollection<string> messages = new LinkedList<string>();

            if (!result.IsEmpty)
            {
                if (result.TotalInvalidRows == 0)
                    messages.Add(InlineTexts.ImportLookAndFeelResultSucess);
                if (result.TotalImportedRows == 1)
                    messages.Add(InlineTexts.ImportLookAndFeelResultImportedRow);
                else if (result.TotalImportedRows > 1)
                    messages.Add(string.Format(InlineTexts.ImportLookAndFeelResultImportedRows, result.TotalImportedRows));
                if (result.TotalInvalidRows == 1)
                    messages.Add(InlineTexts.ImportLookAndFeelResultInvalidRow);
                else if (result.TotalInvalidRows > 1)
                    messages.Add(string.Format(InlineTexts.ImportLookAndFeelResultInvalidRows, result.TotalInvalidRows));
                if (result.IgnoredRows == 1)
                    messages.Add(InlineTexts.ImportLookAndFeelResultIgnoredRow);
                else if (result.IgnoredRows > 1)
                    messages.Add(string.Format(InlineTexts.ImportLookAndFeelResultIgnoredRows, result.IgnoredRows));
            }

            return new MvcHtmlString(string.Join("<br>", messages));
        }

        /// <summary>
        /// Reports only the block and question counts, and returns an empty string when result is
        /// null.
        /// </summary>
        public static MvcHtmlString GetImportResultMessage(QuestionnaireJsonResult result)
        {
            StringBuilder messageHTML = new StringBuilder();

            if (result != null)
            {
                messageHTML.AppendFormat(InlineTexts.ImportQuestionnaireJsonSuccessMessage, result.ImportedBlocks, result.ImportedQuestions);
            }

            return new MvcHtmlString(messageHTML.ToString());
        }

        /// <summary>
        /// Columns A, B and D are auto-fitted, while C and E are fixed at 50.
        /// </summary>
        public static void SaveExportQuestionnaire(IQuestionnaireContext context, Dictionary<string, MemoryStream> zipFiles, string fileName, int userID)
        {
            int[] columnsWidth = { 0, 0, 50, 0, 50 };
            DataTable dt = new QuestionnaireDataService(context, userID).Export(context.QuestionnaireVersion);

            CreateWorksheetFromDataTable(dt, fileName, "Questionnaire", columnsWidth, zipFiles);
        }

        /// <summary>
        /// Column A is fixed at 25, B and C are auto-fitted, and D and E are set to 100.
        /// </summary>
        public static void SaveExportTranslation(IQuestionnaireContext context, Dictionary<string, MemoryStream> zipFiles, IEnumerable<string> languages, string fileName)
        {
            int[] columnsWidth = { 25, 0, 0, 100, 100 };
            DataTable dt = new TranslationDataService(context).Export(languages);

            CreateWorksheetFromDataTable(dt, fileName, "Translation", columnsWidth, zipFiles);
        }

        public static void SaveExportLookAndFeel(IQuestionnaireContext context, Dictionary<string, MemoryStream> zipFiles)
        {
            int[] columnsWidth = { 30, 30, 30 };

            ThemeDataService dataService = new ThemeDataService(context);
            DataTable dt = dataService.Export();
            // The download name comes from the questionnaire name with spaces replaced: "Main
            // Survey" gives "Main_Survey_Theme.xlsx". The sheet itself is named Questionnaire.
            string name = context.Questionnaire.Name.Replace(' ', '_');
            dt.TableName = "Look and Feel";
            CreateWorksheetFromDataTable(dt, string.Format("{0}_Theme.xlsx", name), "Questionnaire", columnsWidth, zipFiles);
        }
    }
}
