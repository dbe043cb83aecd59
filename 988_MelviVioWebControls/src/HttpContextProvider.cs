/*
 * Reads form values, uploaded files and browser languages from an HTTP context, either the current
 * request's or one passed in. With no context, form and file reads return null and UserLanguages
 * returns an empty array.
 */
using Evsano.API;
using Evsano.API.Enums;
using Evsano.API.SurveyEngine;
using System.IO;
using System.Web;
using System.Web.Security.AntiXss;

namespace MelviVio.Web.Controls
{
    public class HttpContextProvider : IHttpContextProvider
    {
        private HttpContextBase context;

        /// <summary>
        /// Outside a request HttpContext.Current is null, so context stays null and every member
        /// guards for it.
        /// </summary>
        public HttpContextProvider()
        {
            if (HttpContext.Current != null)
            {
                context = new HttpContextWrapper(HttpContext.Current);
            }
        }

        public HttpContextProvider(HttpContextBase context)
        {
            this.context = context;
        }

        public string GetFormValue(string key)
        {
            try
            {
                return context?.Request[key];
            }
            catch (HttpRequestValidationException)
            {
                // When request validation rejects the value, the raw value is read unvalidated and
                // HTML-encoded. The caller gets an encoded string instead of the exception.
                return AntiXssEncoder.HtmlEncode(context.Request.Unvalidated[key], useNamedEntities: false);
            }
        }

        public FileUploadInfo SaveFormFile(string key, string path, IFileUploadValidator validator)
        {
            FileUploadInfo fileUploadInfo = null;
            if (context != null)
            {
                HttpPostedFileBase httpPostedFile = context.Request.Files[key];
                // For a posted, non-empty file, its name, size and MIME type are returned even if
                // the validator rejects it. The file is saved to path only after validation
                // passes, and the target directory is created first if missing.
                if (validator != null && httpPostedFile != null && httpPostedFile.ContentLength > 0)
                {
                    fileUploadInfo = new FileUploadInfo
                    {
                        FileName = httpPostedFile.FileName,
                        Size = httpPostedFile.ContentLength,
                        MimeType = httpPostedFile.ContentType
                    };
                    if (validator.Validate(fileUploadInfo))
                    {
                        var dir = Path.GetDirectoryName(path);
                        if (!Directory.Exists(dir))
                            Directory.CreateDirectory(dir);

                        httpPostedFile.SaveAs(path);
                    }
                }
                else if (!string.IsNullOrWhiteSpace(context.Request[key]))
                {
                    // With no usable file, a non-blank form field under the same key is returned
                    // as the file name. Otherwise the result stays null.
                    fileUploadInfo = new FileUploadInfo { FileName = context.Request[key] };
                }
            }
            return fileUploadInfo;
        }

        public string[] UserLanguages
        {
            get
            {
                if (context != null)
                {
                    return context.Request.UserLanguages;
                }
                return new string[0];
            }
        }
    }
}
