/*
 * Message with its creation time; the empty constructor leaves Created at DateTime.MinValue.
 */
using System;

namespace Torrira.Telephony.Dashboard.Core
{
    public class NotificationData
    {
        public NotificationData()
        {
        }
        public DateTime Created { get; set; }
        public string Message { get; set; }
    }
}
