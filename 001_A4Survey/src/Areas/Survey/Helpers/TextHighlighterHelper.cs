/*
 * Turns text-highlight data into the counts, opacities and colours the highlight views need. Raw
 * highlight items are grouped by text index to count how often each index repeats, and
 * GetColorOpacity scales each count against the largest one into an opacity. GenerateRgba turns an
 * HTML colour plus an opacity into a CSS rgba string. Other methods count distinct respondents,
 * collect respondent ids, copy question description items and group word-performance rows by word.
 * Every member is static and keeps no state between calls.
 */
using Evsano.API;
using Evsano.API.DTO;
using Evsano.API.DTO.TextHighlighter;
using Evsano.API.Enums;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace A4Survey.Areas.Survey.Helpers
{
    public class TextHighlighterHelper
    {
        public static int CalculateResponseCount(List<TextHighlightResponseItem> textHighlightResponse)
        {
            // Counts distinct respondents, not items: three items from respondents 4, 4 and 9 give
            // 2, and a null or empty list gives 0.
            return textHighlightResponse == null || !textHighlightResponse.Any() ? 0 : textHighlightResponse.GroupBy(i => i.RpsRespondent).Count();
        }

        /// <summary>
        /// Returns one item per distinct text index, carrying responsesCount, the number of input
        /// items with that index and the opacity as text. A null list throws, and each TextIndex
        /// must parse as an integer or Convert.ToInt32 throws.
        /// </summary>
        public static List<TextHighlightResponseItem> GetIndexWithColorOpacity(List<TextHighlightResponseItem> textHighlightResponse, int responsesCount)
        {
            var textHighlightResponseItems = new List<TextHighlightResponseItem>();
            List<int> indexList = new List<int>();
            for (int i = 0; i < textHighlightResponse.Count(); i++)
            {
                indexList.Add(Convert.ToInt32(textHighlightResponse[i].TextIndex));
            }
            var occurrences = new Dictionary<int, int>();
            foreach (var index in indexList)
            {
                if (occurrences.ContainsKey(index))
                    occurrences[index]++;
                else
                    occurrences[index] = 1;
            }

            // This is zero only for empty input, and then the loop below adds nothing, so
            // GetColorOpacity is never called here with a zero maximum.
            var maxOccurrence = occurrences.Count > 0
               ? occurrences.Max(x => x.Value)
               : 0;

            // For example, indexes 3, 3, 3 and 8 give maxOccurrence 3: index 3 gets count 3 and
            // opacity 1, and index 8 gets count 1 and opacity 0.33.
            foreach (var occurence in occurrences)
            {
                var textHighlightResponseItem = new TextHighlightResponseItem
                {
                    ResponsesCount = responsesCount,
                    TextIndex = $"{occurence.Key}",
                    TextRepeatCount = occurence.Value,
                    TextColorOpacity = GetColorOpacity(occurence.Value, maxOccurrence).ToString()
                };
                textHighlightResponseItems.Add(textHighlightResponseItem);
            }

            return textHighlightResponseItems;
        }

        public static float GetColorOpacity(int opacityValue, int maxValue)
        {
            float result = 1;
            // The integer division runs before the conversion to float, so 1 of 3 gives 33 and 2
            // of 3 gives 66. A maxValue of zero throws.
            float filterValue = 100 * opacityValue / maxValue;

            // Picks the divisor by the number of characters in the percentage. One digit divides
            // by 10, so 5 gives 0.5; two or three digits divide by 100, so 33 gives 0.33 and 100
            // gives 1. Any other length keeps 1.
            switch (filterValue.ToString().Length)
            {
                case 1:
                    result = filterValue / 10;
                    break;
                case 2:
                    result = filterValue / 100;
                    break;
                case 3:
                    result = filterValue / 100;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Parses an HTML colour with ColorTranslator and writes its red, green and blue channels
        /// in that order with the given opacity; for example, "#FF8000" with 0.5 gives rgba(255,
        /// 128, 0, 0.5).
        /// </summary>
        public static string GenerateRgba(string backgroundColor, decimal backgroundOpacity)
        {
            Color color = ColorTranslator.FromHtml(backgroundColor);
            int red = Convert.ToInt16(color.R);
            int blue = Convert.ToInt16(color.G);
            int green = Convert.ToInt16(color.B);
            return $"rgba({red}, {blue}, {green}, {backgroundOpacity})";
        }

        /// <summary>
        /// Groups rows by their Words value. Each group's total is the sum of its rows'
        /// TotalHighlights, and each row becomes one category entry with its name, colour, count
        /// and content. The result is sorted by total, largest first. An empty input returns an
        /// empty list, and a null input throws.
        /// </summary>
        public static List<TextHighlightWords> GetTextHighlightsWordPerformance(IEnumerable<TextHighlightWordPerformanceItem> wordPerformanceDataList)
        {
            List<TextHighlightWords> textHighlightsWordPerformance = new List<TextHighlightWords>();
            if (!wordPerformanceDataList.Any())
            {
                return textHighlightsWordPerformance;
            }

            var groupedData = wordPerformanceDataList.GroupBy(x => x.Words);
            int index = 0;
            foreach (var group in groupedData)
            {
                var textHighlightWords = new TextHighlightWords();
                textHighlightWords.Words = group.Key;
                var totalCounts = 0;
                var textHighlightWordPerformance = new List<TextHighlightWordPerformanceData>();
                
                foreach (var data in group)
                {
                    var textHighlightWordPerformanceDataItem = new TextHighlightWordPerformanceData
                    {
                        CategoryName = data.Category,
                        CategoryColor = data.Color,
                        CategoryCount = data.TotalHighlights,
                        RpsContent = data.RpsContent
                    };

                    totalCounts += textHighlightWordPerformanceDataItem.CategoryCount;
                    textHighlightWordPerformance.Add(textHighlightWordPerformanceDataItem);
                }
                
                textHighlightWords.TotalHighlightsCounts = totalCounts;
                textHighlightsWordPerformance.Add(textHighlightWords);

                // index tracks the position of the item just added, so this assigns the category
                // list to that same item.
                textHighlightsWordPerformance[index].TextHighlightWordPerformanceDataList = textHighlightWordPerformance;

                index++;
            }

            return textHighlightsWordPerformance
                .OrderByDescending(x => x.TotalHighlightsCounts)
                .ToList();
        }
        /// <summary>
        /// Copies only Value and Text into new items, so editing a copy leaves the original objects
        /// untouched; any other properties are left at their defaults in the copies.
        /// </summary>
        public static List<TextHighlightQuestionDescriptionItem> GetDeepCopyOfTextHighlightQuestionDescriptionItems(IEnumerable<TextHighlightQuestionDescriptionItem> originalList)
        {
            var copiedList = new List<TextHighlightQuestionDescriptionItem>();

            foreach (var originalItem in originalList)
            {
                var copiedItem = new TextHighlightQuestionDescriptionItem
                {
                    Value = originalItem.Value,
                    Text = originalItem.Text
                };
                copiedList.Add(copiedItem);
            }

            return copiedList;
        }

        /// <summary>
        /// Appends each item's respondent id to the caller's list and returns that same list, so
        /// the argument is modified and duplicate ids are kept.
        /// </summary>
        public static List<int> GetTextHighlightsTotalResponses(List<int> responsesList, List<TextHighlightResponseItem> textHighlightResponse)
        {
            foreach (var item in textHighlightResponse)
            {
                responsesList.Add(item.RpsRespondent);
            }

            return responsesList;
        }
    }
}
