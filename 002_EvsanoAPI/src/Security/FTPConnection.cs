/*
 * Holds the settings for uploading to an FTP server: address, credentials, target folder, security
 * mode, compression and a delete-after-download flag, plus an OpenSSH private key.
 */
using System;
using Evsano.API.Enums;

namespace Evsano.API.Security
{
    [Serializable]
    public class FTPConnection
    {
        public FTPConnection()
        {
        }

        public FTPConnection(string address, string username, string password, string folder, FTPSecurity security, bool compress, string openSSHPrivateKey)
        {
            Address = address;
            Username = username;
            Password = password;
            Folder = folder;
            Security = security;
            CompressFiles = compress;
            OpenSSHPrivateKey = openSSHPrivateKey;
        }

        public string Address { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string Folder { get; set; }
        /// <summary>
        /// EnableSSL mirrors Security: it reads true only for SSL, setting it to true switches
        /// Security to SSL, and setting it to false leaves Security unchanged.
        /// </summary>
        public bool EnableSSL { get { return Security == FTPSecurity.SSL; } set { if (value) Security = FTPSecurity.SSL; } }
        public FTPSecurity Security { get; set; }
        public bool CompressFiles { get; set; }
        public string OpenSSHPrivateKey { get; set; }
        public bool DeleteFileOnDownload { get; set; }
    }
}
