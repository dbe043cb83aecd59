using System;

namespace Torrira.Errors.DirectoryServer
{
    /// <summary>
    /// An error the Directory Server returned; its message carries the error id that
    /// DirSrvCDLL.GetErrorId reads (UnhandledExceptionFilter maps it to a status code).
    /// </summary>
    public class DirectoryServerException : Exception
    {
        public DirectoryServerException(string message) : base(message)
        {
        }
    }
}

namespace Torrira.Errors.DirectoryServer
{
    /// <summary>The Directory Server refused a sign-in because the user's password has expired (error 30).</summary>
    public class PasswordExpirationException : Exception
    {
        public PasswordExpirationException(string message) : base(message)
        {
        }
    }
}
