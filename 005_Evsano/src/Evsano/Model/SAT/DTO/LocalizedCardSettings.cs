/*
 * Extends the card data with an id, text, group, skip-logic HideIf and a New flag.
 */
using Evsano.API.Entities;

namespace Evsano.Model.SAT.DTO
{
    public class LocalizedCardSettings: LocalizedCardDTO
    {
        public int Id { get; set; }
        public string Text { get; set; }
        public string Group { get; set; }
        public ISkipLogic HideIf { get; set; }
        public bool New { get; set; }

        public LocalizedCardSettings() { }
        /// <summary>
        /// Copies the base fields from settings, while Id, HideIf and New keep their defaults.
        /// </summary>
        public LocalizedCardSettings(string text, string group, LocalizedCardDTO settings) : base(settings) 
        {
            Text = text;
            Group = group;
        }
    }
}
