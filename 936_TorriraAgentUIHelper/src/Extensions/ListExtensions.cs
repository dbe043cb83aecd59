/*
 * Swaps a list element with its neighbour above or below to move it one place.
 */
using Torrira.Resources.Translator;
using System.Collections.Generic;

namespace Torrira.Agent.UIHelper.Extensions
{
    public static class ListExtensions
    {
        public static void Move<T>(this List<T> list, int iIndexToMove, MoveDirection direction)
        {
            // Up swaps with the previous index; index 0 throws ArgumentOutOfRangeException.
            if (direction == MoveDirection.Up)
            {
                T tmp = list[iIndexToMove - 1];
                list[iIndexToMove - 1] = list[iIndexToMove];
                list[iIndexToMove] = tmp;
            }
            else
            {
                // Any direction other than Up swaps with the next index; the last index throws
                // ArgumentOutOfRangeException.
                T tmp = list[iIndexToMove + 1];
                list[iIndexToMove + 1] = list[iIndexToMove];
                list[iIndexToMove] = tmp;
            }
        }
    }
}
