using System;
using System.IO;
using System.Linq;
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.SurveyEngine;
using Evsano.Data;
using Newtonsoft.Json;
using Torrira.SurveyEngine.BLL.Context;
using Torrira.SurveyEngine.BLL.QuestionnaireManagement;

namespace Torrira.SurveyEngine.Web.QuestionHelpers
{
    /// <summary>
    /// Reads the files respondents upload to file questions (the answer holds the file's
    /// FileUploadInfo as JSON; the file itself is kept under the survey's respondent files).
    /// </summary>
    public static class FileTypeQuestionHelper
    {
        /// <summary>
        /// The uploaded image of the current respondent for the variable and matrix, as a data URI
        /// that an img tag shows. False when the answer is no image or its file is not there.
        /// </summary>
        public static bool TryConvertMentionToBase64String(IVariable variable, int matrix, string value, out string base64String)
        {
            base64String = null;
            try
            {
                var fileInfo = JsonConvert.DeserializeObject<FileUploadInfo>(value);
                if (fileInfo == null || fileInfo.MimeType == null || !fileInfo.MimeType.StartsWith("image/", StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }

                var session = RespondentContext.Current.Session;
                string filePath = DataContext.Current.Respondent[session.SurveyId].GetSurveyFilePath(session.RespondentId, variable.Name, matrix);
                if (!File.Exists(filePath))
                {
                    return false;
                }

                base64String = string.Format("data:{0};base64,{1}", fileInfo.MimeType, Convert.ToBase64String(File.ReadAllBytes(filePath)));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// S2 posts the answers as JSON, so an uploaded file comes in its answer as a data URI (the reverse of
        /// TryConvertMentionToBase64String): the file is written where SaveRespondentFiles takes it from (the
        /// variable's temp file) and the answer keeps its FileUploadInfo (the mention's open end as its name).
        /// </summary>
        public static void ConvertBytesAnswersToFiles(PageDefinition page, PageAnswersV2 pageAnswers)
        {
            if (page == null)
            {
                return;
            }

            foreach (IControlDataProvider dataProvider in pageAnswers.GetQuestionProviders().Where(p => p.GetQuestionType().Name == "FileUpload"))
            {
                foreach (var variable in dataProvider.GetVariables(false))
                {
                    var answer = pageAnswers.FirstOrDefault(a => a.VariableId == variable.Id);
                    foreach (Mention mention in answer?.GetMentions() ?? Enumerable.Empty<Mention>())
                    {
                        string value = mention.Value ?? string.Empty;
                        int data = value.IndexOf(";base64,", StringComparison.Ordinal);
                        if (!value.StartsWith("data:", StringComparison.Ordinal) || data < 0)
                        {
                            continue;
                        }

                        byte[] bytes = Convert.FromBase64String(value.Substring(data + 8));
                        string tempFilePath = dataProvider.GetRespondentTempFilePath(variable);
                        Directory.CreateDirectory(Path.GetDirectoryName(tempFilePath));
                        File.WriteAllBytes(tempFilePath, bytes);

                        mention.Value = JsonConvert.SerializeObject(new FileUploadInfo
                        {
                            FileName = string.IsNullOrEmpty(mention.OpenEnd) ? variable.Name : mention.OpenEnd,
                            MimeType = value.Substring(5, data - 5),
                            Size = bytes.Length
                        });
                    }
                }
            }
        }
    }
}
