/*
 * Defines only one activity kind, WrapUp, fixed at value 4.
 */
namespace CommandCenter.API.Enums
{
    public enum AgentActivityTypes
    {
        WrapUp = 4,
    }
}
