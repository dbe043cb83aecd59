/*
 * Describes a dropdown question's size, answer-count limits, randomization pattern, elimination
 * conditions and optional shared list, with most numeric fields nullable so that they can stay
 * unset.
 */
using Evsano.API.Entities;
using Evsano.API.Enums;

namespace Evsano.API.Questionnaire_Model.DTO
{
    public class LocalizedDropdownDTO
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Text { get; set; }
        public int? Width { get; set; }
        public int? Height { get; set; }
        public int? MinAnswers { get; set; }
        public int? MaxAnswers { get; set; }
        public RandomizationPattern? Pattern { get; set; }
        public int? PatternGroupCount { get; set; }
        public int? PatternSyncWith { get; set; }
        public string EliminateIf { get; set; }
        public string EliminateIfNot { get; set; }
        public int? SharedListId { get; set; }
        public bool New { get; set; }

        /// <summary>
        /// Only this constructor defaults MinAnswers and MaxAnswers to 1, which allows exactly one
        /// selection.
        /// </summary>
        public LocalizedDropdownDTO() 
        {
            MinAnswers = 1;
            MaxAnswers = 1;
        }
        /// <summary>
        /// Leaves MinAnswers and MaxAnswers null; the full constructor below chains here and then
        /// assigns both limits.
        /// </summary>
        public LocalizedDropdownDTO(string name, string text)
        {
            Name = name;
            Text = text;
        }

        /// <summary>
        /// Width and Height arrive as non-nullable ints, so this constructor always sets them,
        /// while the pattern group count, sync target and shared list id may stay null.
        /// </summary>
        public LocalizedDropdownDTO(int id, string name, string text, int width, int height, int minAnswers, int maxAnswers, RandomizationPattern pattern, int? patternGroupCount, int? patternSyncWith, string eliminateIf, string eliminateIfNot, int? sharedListId) : this(name, text)
        {
            Id = id;
            Width = width;
            Height = height;
            MinAnswers = minAnswers;
            MaxAnswers = maxAnswers;
            Pattern = pattern;
            PatternGroupCount = patternGroupCount;
            PatternSyncWith = patternSyncWith;
            EliminateIf = eliminateIf;
            EliminateIfNot = eliminateIfNot;
            SharedListId = sharedListId;
        }
    }
}
