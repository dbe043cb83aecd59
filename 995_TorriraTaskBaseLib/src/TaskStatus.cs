/*
 * Progress codes; Task.Start stores UserAborted in progress when stopped.
 */
namespace Torrira.Task.BaseLib
{
    public class TaskStatus
    {
        public const int UserAborted = -99;
        public const int Error = -100;
        public const int Done = 100;
    }
}
