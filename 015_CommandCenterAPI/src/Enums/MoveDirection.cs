/*
 * Up is one and Down two; zero names no direction.
 */
namespace CommandCenter.API.Enums
{
    public enum MoveDirection
    {
        Up = 1,
        Down = 2
    }
}
