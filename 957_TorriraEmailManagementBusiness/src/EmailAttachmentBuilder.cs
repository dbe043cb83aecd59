/*
 * Wraps a byte array as a mail attachment whose MIME type is looked up in the Windows registry by
 * file extension. It falls back to a fixed default type and appends the file name as a name
 * parameter. Errors are logged, and the builder then returns null instead of throwing.
 */
using System;
using System.Net.Mail;
using System.Net.Mime;
using Microsoft.Win32;
using Torrira.Diagnostic;
using Torrira.EmailManagement.Business.Protocols.Mime;

namespace Torrira.EmailManagement.Business
{
    public class EmailAttachmentBuilder
    {
        /// <summary>
        /// Returns null when the attachment cannot be built, for example when _data is null or the
        /// ContentType constructor rejects the composed string, since that constructor sits outside
        /// the inner try.
        /// </summary>
        public static Attachment GenerateAttachement(string _fileName, string _fileExtension, byte[] _data)
        {
            try
            {
                return new Attachment(new System.IO.MemoryStream(_data), GetContentTypeFromFileExtention(_fileName, _fileExtension));
            }
            catch (Exception _Ex)
            {
                Logger.Error(_Ex);
            }
            return null;
        }

        private static ContentType GetContentTypeFromFileExtention(string _fileName, string _fileExtension)
        {
            string _contentType = "application/octetstream";
            try
            {
                string _ext = _fileExtension.ToLower();
                // Keys under ClassesRoot carry a leading dot, so "pdf" becomes ".pdf" before
                // lookup; a null extension makes ToLower throw, leaving the default type without a
                // name parameter.
                if (!_ext.StartsWith(".")) _ext = "." + _ext;
                RegistryKey _key = Registry.ClassesRoot.OpenSubKey(_ext);
                if (_key != null && _key.GetValue("Content Type") != null)
                {
                    _contentType = _key.GetValue("Content Type").ToString();
                }
                _contentType += string.Format("; name={0}", MimeEncoding.ReplaceInvalidChars(_fileName));
            }
            catch (Exception _Ex)
            {
                Logger.Error(_Ex);
            }
            return new ContentType(_contentType);
        }
    }
}
