/*
 * Unlike DialingModeEnum, All here is zero, while Preview stays at three.
 */
namespace CommandCenter.API.Enums
{
    public enum HistoryDialingModeEnum
    {
        All = 0,
        NonPredictive = 1,
        Predictive = 2,
        Preview = 3
    }
}
