/*
 * Carries an info message, its source and an optional numeric code raised by a provider connection
 * wrapped in VxDbConnection.
 */
using System;

namespace Torrira.Common.DataAccessLayer
{
    public class VxInfoMessageEventArgs : EventArgs
    {
        public int Code = 0;
        public string Message = string.Empty;
        public string Source = string.Empty;
         public VxInfoMessageEventArgs(string msg, string src)
        {
            Message = String.Copy(msg);
            Source = String.Copy(src);
        }
    }
}
