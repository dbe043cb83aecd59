/*
 * Copies a choice text's fields, including the source ChoiceId, and links it to the cached owning
 * choice.
 */
using System;
using Torrira.SAT.DAL.Entities;
using Evsano.API.Entities;


namespace Torrira.SAT.DAL.Caching.EntityCaching
{
    public class CachedChoiceText : ChoiceText
    {
        public CachedChoiceText(IChoiceText _choiceText, CachedChoice _owner)
        {
            Id = _choiceText.Id;
            Version = _choiceText.Version;
            ChoiceId = _choiceText.ChoiceId;
            Choice = _owner;
            Language = _choiceText.Language;
            Text = _choiceText.Text;
        }


        /// <summary>
        /// The owner is set in the constructor to the CachedChoice that built this text.
        /// </summary>
        public override Choice Choice { get; set; }
    }
}
