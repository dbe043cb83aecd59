/*
 * Streams a stored multimedia file to the browser as an attachment. The "t" value is decrypted
 * into a semicolon-separated token and turned into a path under the configured physical root. The
 * "n" value only supplies the name shown to the user. If the token is missing, does not parse, or
 * points to a file that does not exist, the response is cleared and ended with no body.
 */
using System;
using System.IO;
using System.Web;
using Torrira.Util;
using Evsano.Framework.Configuration;
using Evsano.Framework.Utilities;

namespace Torrira.SurveyEngine
{
    public class DownloadFile : IHttpHandler 
    {
        public void ProcessRequest(HttpContext context)
        {
            FileInfo file = null;
            string fileName = context.Request["n"];
           
            //t is the FilePath - We need to ensure it point toward the right location.
            if (!string.IsNullOrWhiteSpace(context.Request["t"]))
            {
                // The decrypted token, not the plain file name, decides which file is read.
                var fileToken = Encrypter.Decrypt(context.Request["t"]);
                var filePath = GetFilePath(fileToken);
                
                if (!string.IsNullOrWhiteSpace(filePath))
                {
                    if (File.Exists(filePath))
                    {
                        file = new FileInfo(filePath);
                    }
                }
            }

            context.Response.Clear();
            if (file != null)
            {
                // Carriage returns and line feeds are stripped so the user-supplied name cannot
                // split the header.
                string downloadFileName = Evsano.Framework.Utilities.InputSanitizer.RemoveCRLFSequences(fileName);

                context.Response.AddHeader(
                    Evsano.Framework.Utilities.InputSanitizer.RemoveCRLFSequences("Content-Disposition"), 
                    Evsano.Framework.Utilities.InputSanitizer.RemoveCRLFSequences(string.Format("attachment;filename=\"{0}\"", downloadFileName)));

                // Content-Length comes from the file on disk, so the client knows the full size
                // before the transfer starts.
                context.Response.AddHeader(
                    Evsano.Framework.Utilities.InputSanitizer.RemoveCRLFSequences("Content-Length"), 
                    file.Length.ToString());

                context.Response.ContentType = Evsano.Framework.Utilities.InputSanitizer.RemoveCRLFSequences("application/octet-stream");
                context.Response.TransmitFile(file.FullName);
            }
            // The request is completed in both cases, so a file that is not found yields an empty
            // response rather than an error page.
            context.ApplicationInstance.CompleteRequest();
        }

        /// <summary>
        /// Builds the path from the filetoken if all criteria fetched the expectation return the proper value else return null.
        /// If invalid data it returns null (validation).
        /// </summary>
        private string GetFilePath(string fileToken)
        {
            string localPath = null;

            if (!string.IsNullOrWhiteSpace(fileToken))
            {
                 // Fields are read by position: 0 organisation id, 1 survey id, 2 respondent id, 3
                 // a text segment, 4 file index. For example, "12;34;56;abc;2" becomes
                 // root\12\34\abc\2_56.
                 var result = fileToken.Split(';');
                 var organisationId = 0;
                 var surveyId = 0;
                 var respondentId = 0;
                 var fileIndex = 0;

                 string organisation = result[3];
                 // The text segment must not be blank and all four numeric fields must parse,
                 // otherwise null is returned and no file is served.
                 if (!string.IsNullOrWhiteSpace(organisation) &&
                      int.TryParse(result[0], out organisationId) &&
                      int.TryParse(result[1], out surveyId) &&
                      int.TryParse(result[2], out respondentId) &&
                      int.TryParse(result[4], out fileIndex)
                      )
                {
                    localPath = $"{ConfigManager.ApplicationConfig.GetString("MultimediaPhysicalPath")}\\{organisationId}\\{surveyId}\\{organisation}\\{fileIndex}_{respondentId}";

                }
            }
            return localPath;
        }

        public bool IsReusable
        {
            get
            {
                // Returning false means the runtime does not reuse this handler instance for
                // another request.
                return false;
            }
        }
    }
}
