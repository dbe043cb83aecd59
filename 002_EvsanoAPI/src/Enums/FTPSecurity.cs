/*
 * FTP security modes: None (0), SSL (1) or SFTP (2).
 */
namespace Evsano.API.Enums
{
    public enum FTPSecurity
    {
        None,
        SSL,
        SFTP
    }
}
