/*
 * List helpers. Move swaps an item with its neighbour: Up moves it toward index 0, and any other
 * direction moves it toward the end. For reference types, SafeRead returns default when the index
 * is out of range or the item is null.
 */
using System.Collections.Generic;
using System.Linq;
using CommandCenter.API.Enums;

namespace CommandCenter.WebAPI
{
    public static class ListExtensions
    {
        public static void Move<T>(this List<T> list, int iIndexToMove, MoveDirection direction)
        {
            if (direction == MoveDirection.Up)
            {
                // For [a,b,c], Move(1, Up) gives [b,a,c]; moving index 0 Up throws from the list
                // indexer.
                var tmp = list[iIndexToMove - 1];
                list[iIndexToMove - 1] = list[iIndexToMove];
                list[iIndexToMove] = tmp;
                return;
            }
            var tmp2 = list[iIndexToMove + 1];
            list[iIndexToMove + 1] = list[iIndexToMove];
            list[iIndexToMove] = tmp2;
        }
        public static T SafeRead<T>(this List<T> list, int index) => list.ElementAtOrDefault(index) == null ? default(T) : list[index];
    }
}
