/*
 * Reorders a list of randomizable items by a chosen pattern, while items marked SequentiallyFixed
 * stay at their original positions. Execute runs a fixed pipeline: GroupObjects drops fixed items
 * and, when the group size is above 1, packs the rest into ObjectGroup blocks. RandomizeGroupItems
 * may then reorder inside each block, with headers kept in place. ApplyPattern reorders the blocks
 * or single items, and Ungroup walks the original array and refills every non-fixed position from
 * the reordered sequence. Random choices are seeded from GetRandomizationSeed, so equal respondent
 * and options give the same order; GetRandomBoolean is the one exception.
 */
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Interfaces;
using Evsano.API.ListRandomization;
using Evsano.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using Torrira.SurveyEngine.Parser;

namespace Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic
{
    public partial class BaseRandomizer<T> where T : IRandomizable
    {
        #region ..members..
        /// <summary>
        /// Base of every seed. The parameterless constructor leaves it 0, so all such instances
        /// produce equal seeds for equal options.
        /// </summary>
        protected int respondentId;
        #endregion

        #region ..ctor..
        public BaseRandomizer()
            : this(0)
        { }

        public BaseRandomizer(int _respondentId)
        {
            respondentId = _respondentId;
        }
        #endregion

        #region ..methods..
        /// <summary>
        /// Pattern None returns the input object itself and skips grouping, so GroupPattern has no
        /// effect then. Otherwise the result is lazy: Ungroup is an iterator and runs only when the
        /// caller enumerates it.
        /// </summary>
        public IEnumerable<T> Execute(IEnumerable<T> enumerable, RandomizationOptions options)
        {
            if (options.Pattern == RandomizationPattern.None)
                return enumerable;

            // Materialised once because GroupObjects and Ungroup both walk it, and Ungroup needs
            // the same items in the same order to put fixed items back at their indexes.
            T[] baseEnumerable = enumerable.ToArray();


            var groupedObjects = GroupObjects(baseEnumerable, options.GroupCount);
            var groupedRandomizedEnumerable = RandomizeGroupItems(groupedObjects, options);
            var randomizedEnumerable = ApplyPattern(groupedRandomizedEnumerable, options);
            return Ungroup(baseEnumerable, randomizedEnumerable, options.GroupCount);
        }

        /// <summary>
        /// Example with groupSize 2 and items A, F (fixed), B, C: the first group gets A in slot 0
        /// and B in slot 1, because F is passed over without using a slot, and the second group
        /// gets C in slot 0. j counts filled slots while i walks the array, so a group closes after
        /// groupSize non-fixed items, however many fixed items lie between them.
        /// </summary>
        private IEnumerable<IRandomizable> GroupObjects(T[] objToGroup, int? groupSize)
        {
            if (groupSize != null && groupSize > 1)
            {
                int j = 0;

                int enumerableCount = objToGroup.Length;

                for (int i = 0; i < enumerableCount;)
                {
                    ObjectGroup<T> _objGroup = new ObjectGroup<T>(groupSize.Value);

                    while (j < groupSize && i < enumerableCount)
                    {
                        if (!objToGroup[i].SequentiallyFixed)
                        {
                            _objGroup.Add(objToGroup[i], j);
                            j++;
                        }
                        i++;
                    }
                    // A group can be yielded part-filled, or empty when only fixed items remain;
                    // Ungroup skips slots that read as null.
                    yield return _objGroup;
                    j = 0;
                }
            }
            else
            {
                // Without grouping, the non-fixed items pass through one by one as plain T values.
                foreach (T item in objToGroup)
                {
                    if (item.SequentiallyFixed) continue;
                    yield return item;
                }
            }
        }

        private IEnumerable<IRandomizable> RandomizeGroupItems(IEnumerable<IRandomizable> groups, RandomizationOptions options)
        {
            // Blocks are reordered internally only when grouping produced them; plain T items come
            // back unchanged. groups is a lazy iterator, so All and the loop below each rerun the
            // grouping, which yields the same blocks each time.
            if (groups.All(g => g is ObjectGroup<T>) && options.GroupPattern != RandomizationPattern.None)
            {
                // This one seeded Random hands each group a different seed adjustment, so groups
                // are shuffled independently but reproducibly.
                Random random = new Random(GetRandomizationSeed(options));
                RandomizationOptions PerGroupOptions = new RandomizationOptions() { Pattern = options.GroupPattern };

                List<IRandomizable> randomizedGroups = new List<IRandomizable>();
                T[] initialGroupItems;
                IEnumerable<IRandomizable> groupItemsToRandomize;
                IRandomizable[] randomizedGroupItems;
                foreach (IRandomizable group in groups)
                {
                    initialGroupItems = ((ObjectGroup<T>)group).AsEnumerable().ToArray();
                    groupItemsToRandomize = GetGroupItemsToRandomize(initialGroupItems);
                    // PerGroupOptions is a single shared object. The ToArray on the next line
                    // forces the pattern to run before the next pass changes this adjustment,
                    // which matters for Rotate because it reads the seed only when enumerated.
                    PerGroupOptions.SeedAjustment = options.SeedAjustment + random.Next();

                    randomizedGroupItems = ApplyPattern(groupItemsToRandomize, PerGroupOptions).ToArray();

                    randomizedGroups.Add(GetReconstructedGroup(initialGroupItems, randomizedGroupItems));
                }
                return randomizedGroups;
            }
            else
                return groups;
        }

        /// <summary>
        /// A RandomizableChoice whose Choice.Value is null or empty counts as a header; any other
        /// type is never a choice header.
        /// </summary>
        private bool IsRandomizableChoiceHeader(T item)
        {
            return (item is RenderingDataProvider.RandomizableChoice) ?
                string.IsNullOrEmpty((item as RenderingDataProvider.RandomizableChoice)?.Choice.Value) :
                false;
        }

        /// <summary>
        /// A grid title row is a header and keeps its position inside its group, as a choice header does.
        /// </summary>
        private bool IsRowHeader(T item)
        {
            return item is MelviVio.Web.Controls.Grids.TitleRow;
        }

        /// <summary>
        /// Empty slots and headers are left out, so only ordinary items reach the group pattern.
        /// </summary>
        private IEnumerable<IRandomizable> GetGroupItemsToRandomize(IEnumerable<T> initialGroupItems)
        {
            List<IRandomizable> groupItemsToRandomize = new List<IRandomizable>();
            foreach (T item in initialGroupItems)
            {
                if (item != null && !IsRandomizableChoiceHeader(item) && !IsRowHeader(item))
                {
                    groupItemsToRandomize.Add(item);
                }
            }
            return groupItemsToRandomize;
        }

        /// <summary>
        /// Rebuilds a group of the original size. Headers return to their own slot, each other
        /// filled slot takes the next randomized item in order, and empty slots stay empty.
        /// Example: slots H, A, B with header H and randomized items B, A give H, B, A.
        /// </summary>
        private ObjectGroup<T> GetReconstructedGroup(IEnumerable<T> initialGroupItems, IEnumerable<IRandomizable> randomizedGroupItems)
        {
            int initialGroupItemsCount = initialGroupItems.Count();
            ObjectGroup<T> reconstructedGroup = new ObjectGroup<T>(initialGroupItemsCount);
            int j = 0;
            for (int i = 0; i < initialGroupItemsCount; i++)
            {
                T initialGroupItem = initialGroupItems.ElementAt(i);
                if (initialGroupItem != null)
                {
                    if (IsRandomizableChoiceHeader(initialGroupItem) || IsRowHeader(initialGroupItem))
                    {
                        reconstructedGroup.Add(initialGroupItem, i);
                    }
                    else
                    {
                        reconstructedGroup.Add(((T)randomizedGroupItems.ElementAt(j)), i);
                        j++;
                    }
                }
            }

            return reconstructedGroup;
        }

        /// <summary>
        /// The input is copied to an array so each pattern works on a fixed snapshot. An unlisted
        /// pattern, including None, returns the input sequence unchanged.
        /// </summary>
        private IEnumerable<IRandomizable> ApplyPattern(IEnumerable<IRandomizable> enumerable, RandomizationOptions options)
        {
            IRandomizable[] enm = enumerable.ToArray();
            switch (options.Pattern)
            {
                case RandomizationPattern.Permutation:
                    return Permutate(enm, options);
                case RandomizationPattern.Rotation:
                    return Rotate(enm, options);
                case RandomizationPattern.RandomReverse:
                    return RandomlyReverse(enm, options);
                case RandomizationPattern.ReverseOrder:
                    return ReverseOrder(enm, options);
                case RandomizationPattern.SortByLabel:
                    return SortByLabel(enm, options);
                case RandomizationPattern.SortByCode:
                    return SortByCode(enm, options);
                default:
                    return enumerable;
            }
        }

        /// <summary>
        /// _randomizedIndex picks the current block or item and _groupIndex the slot within a
        /// block. Example: blocks {B, A} and {C, empty} with base A, F (fixed), B, C give B, F, A,
        /// C. The first block's slot 1 fills the third position, and then the index moves to the
        /// second block.
        /// </summary>
        private IEnumerable<T> Ungroup(T[] baseEnumerable, IEnumerable<IRandomizable> randomizedEnumerable, int? groupSize)
        {
            IRandomizable[] _randomizedObjects = randomizedEnumerable.ToArray();
            int _randomizedIndex = 0;
            int _groupIndex = 0;
            int randomizedCount = _randomizedObjects.Length;

            foreach (T t in baseEnumerable)
            {
                if (t.SequentiallyFixed)
                {
                    yield return t;
                }
                else
                {
                    IRandomizable randomized = _randomizedObjects[_randomizedIndex];
                    if (groupSize.HasValue && randomized is ObjectGroup<T>)
                    {
                        ObjectGroup<T> _group = (ObjectGroup<T>)randomized;
                        T _rgn;
                        // Empty slots are skipped, moving on to the next block when the slot index
                        // reaches groupSize.
                        while ((_rgn = _group.ElementAt(_groupIndex)) == null && _randomizedIndex < randomizedCount)
                        {
                            if (++_groupIndex >= groupSize)
                            {
                                _groupIndex = 0;
                                randomized = _randomizedObjects[++_randomizedIndex];
                                _group = (ObjectGroup<T>)randomized;
                            }
                        }
                        yield return _rgn;

                        // Moves to the next block as soon as it is used up or its next slot is
                        // empty, so a part-filled block does not hold the index.
                        if (++_groupIndex >= groupSize || _group.ElementAt(_groupIndex) == null)
                        {
                            _groupIndex = 0;
                            _randomizedIndex++;
                        }
                    }
                    else if (randomized is T)
                    {
                        // An ungrouped item: one position consumes one entry.
                        yield return (T)randomized;

                        _randomizedIndex++;
                        _groupIndex = 0;
                    }
                }
            }
        }

        /// <summary>
        /// OrderBy draws one key per item from the seeded Random, giving a shuffle that repeats for
        /// the same respondent and seed adjustment.
        /// </summary>
        protected virtual IEnumerable<IRandomizable> Permutate(IEnumerable<IRandomizable> enumerable, RandomizationOptions options)
        {
            Random random = new Random(GetRandomizationSeed(options));
            return enumerable.OrderBy(o => random.Next());
        }

        protected virtual IEnumerable<IRandomizable> Rotate(IEnumerable<IRandomizable> enumerable, RandomizationOptions options)
        {
            IRandomizable[] randomizable = enumerable.ToArray();
            Random random = new Random(GetRandomizationSeed(options));

            int maxIndex = randomizable.Length - 1;
            // Output starts at a random index and wraps around once. Example: four items with a
            // start of 2 give items 2, 3, 0, 1.
            int startingIndex = random.Next(0, randomizable.Length);
            int currentIndex = startingIndex;

            if (maxIndex >= 0)
            {
                do
                {
                    yield return randomizable[currentIndex++];

                    if (currentIndex > maxIndex)
                        currentIndex = 0;

                }
                while (startingIndex != currentIndex);
            }
            else
            {
                // Empty input yields one null element rather than nothing.
                yield return null;
            }

        }

        protected virtual IEnumerable<IRandomizable> ReverseOrder(IEnumerable<IRandomizable> enumerable, RandomizationOptions options)
        {
            return enumerable.Reverse();
        }

        protected virtual IEnumerable<IRandomizable> RandomlyReverse(IEnumerable<IRandomizable> enumerable, RandomizationOptions options)
        {
            Random random = new Random(GetRandomizationSeed(options));
            // Next(1, 10) returns 1 to 9, and the four even values reverse the list, so the odds
            // of reversal are 4 in 9.
            return (random.Next(1, 10) % 2 == 0) ? enumerable.Reverse() : enumerable;
        }

        /// <summary>
        /// Unlike the other methods, this one is not seeded. Two random bytes form a signed 16-bit
        /// value whose remainder by 2 is 0 when even and 1 or -1 when odd, so true means the value
        /// was even.
        /// </summary>
        public static bool GetRandomBoolean()
        {
            RNGCryptoServiceProvider RngCsp = new RNGCryptoServiceProvider();
            byte[] result = new byte[2];
            RngCsp.GetBytes(result);

            int ret = BitConverter.ToInt16(result, 0) % 2;

            return ret == 0;
        }

        protected virtual IEnumerable<IRandomizable> SortByLabel(IEnumerable<IRandomizable> enumerable, RandomizationOptions options)
        {
            // Labels are compared after HTML tags are removed, using the default string comparer,
            // which is culture-sensitive.
            return enumerable.OrderBy(o => Html.StripHtmlTags(o.Label, false, false)).AsEnumerable();
        }

        protected virtual IEnumerable<IRandomizable> SortByCode(IEnumerable<IRandomizable> enumerable, RandomizationOptions options)
        {
            // Codes sort numerically only when every Code parses as int. A single non-numeric code
            // makes all codes sort as strings. Example: codes 10 and 9 give 9, 10 numerically, but
            // with A1 present they give 10, 9, A1.
            return (!enumerable.All(o =>
            {
                int doubl;
                return int.TryParse(o.Code, out doubl);
            })) ? enumerable.OrderBy(o => o.Code).AsEnumerable() : enumerable.OrderBy(o => int.Parse(o.Code)).AsEnumerable();
        }

        /// <summary>
        /// Every seeded pattern here reads this virtual method, so an override changes all of them
        /// at once.
        /// </summary>
        protected virtual int GetRandomizationSeed(RandomizationOptions options)
        {
            return respondentId + options.SeedAjustment;
        }
        #endregion
    }
}
