/*
 * FTP transport security modes; None comes first, so it is the default.
 */
namespace CommandCenter.WebAPI
{
    public enum FTPSecurity
    {
        None,
        SSL,
        SFTP
    }
}
