using System;

namespace Torrira.Common.Exceptions
{
    /// <summary>
    /// A failure the user can act on; its message is shown as it is, as the login page does.
    /// </summary>
    [Serializable]
    public class BusinessException : Exception
    {
        public BusinessException(string _message) : base(_message) { }
        public BusinessException(string _message, Exception _inner) : base(_message, _inner) { }
    }
}
