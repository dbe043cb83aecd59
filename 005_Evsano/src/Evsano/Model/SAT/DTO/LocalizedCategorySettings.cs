/*
 * Adds an id, text, skip-logic HideIf and a New flag to the category data, which
 * JsonCategoryConverter fills from JSON.
 */
using Evsano.API.Entities;

namespace Evsano.Model.SAT.DTO
{
    public class LocalizedCategorySettings : LocalizedCategoryDTO
    {
        public int Id { get; set; }
        public string Text { get; set; }
        public ISkipLogic HideIf { get; set; }
        public bool New { get; set; }

        public LocalizedCategorySettings() { }

        /// <summary>
        /// Id, HideIf and New stay at 0, null and false.
        /// </summary>
        public LocalizedCategorySettings(string text, LocalizedCategoryDTO settings):base(settings)
        {
            Text = text;
        }
    }
}
