/*
 * Defines two move directions coded 1 and 2; zero names no member, so default(MoveDirection)
 * matches neither.
 */
namespace Torrira.Agent.UIHelper.Extensions
{
    public enum MoveDirection
    {
        Up = 1,
        Down = 2
    }
}
