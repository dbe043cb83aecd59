using DirectoryServer;
using System;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Web;
using Torrira.Common.Logging;

namespace CommandCenter.WebAPI
{
    public static class FTPHelper
    {
        public class ConnectionResultDTO
        {
            public bool Success { get; set; }
            public string Message { get; set; }
        }

        private static FtpWebRequest GetFTPRequest(string address, string username, string password, string folder, bool useSSL, string method, string fileName = null)
        {
            if (!address.StartsWith("ftp://"))
            {
                address = "ftp://" + address;
            }

            string url = address + (!string.IsNullOrEmpty(folder) ? "/" + folder : string.Empty);

            if (!string.IsNullOrEmpty(fileName))
            {
                url += "/" + fileName;
            }

            FtpWebRequest request = (FtpWebRequest)WebRequest.Create(url);
            request.Method = method;
            request.Credentials = new NetworkCredential(username, password);
            request.EnableSsl = useSSL;

            return request;
        }

        public static void DownloadFTPFile(string address, string username, string password, string folder, string fileName, string downloadLocation, bool enableSSL = false)
        {
            try
            {
                FtpWebRequest request = GetFTPRequest(address, username, password, folder, enableSSL, WebRequestMethods.Ftp.DownloadFile, fileName);
                FtpWebResponse response = (FtpWebResponse)request.GetResponse();
                using (Stream responseStream = response.GetResponseStream())
                {
                    // FileMode.Create replaces any file already at downloadLocation.
                    using (FileStream fileStream = new FileStream(downloadLocation, FileMode.Create))
                    {
                        long contentLength = response.ContentLength;

                        int bufferSize = 2048;
                        int readCount;
                        byte[] buffer = new byte[bufferSize];
                        // Read returns 0 only at the end of the response, so the loop copies up to
                        // 2048 bytes per pass until the whole body is written.
                        readCount = responseStream.Read(buffer, 0, bufferSize);
                        while (readCount > 0)
                        {
                            fileStream.Write(buffer, 0, readCount);
                            readCount = responseStream.Read(buffer, 0, bufferSize);
                        }
                    }
                }
                response.Close();
            }
            catch (Exception)
            {
                // Rethrows the original exception unchanged, so callers see FTP and file errors
                // directly.
                throw;
            }
        }
    }
}
