using System;
using System.IO;
using Evsano.API.Entities;
using Evsano.API.SurveyEngine;
using Evsano.Data;
using Newtonsoft.Json;
using Torrira.SurveyEngine.BLL.Context;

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
    }
}
