/*
 * Copies a translatable choice setting and ties it to a cached choice. ChoiceId comes from the
 * source setting, while Choice returns the CachedChoice passed in.
 */
using System;
using Torrira.SAT.DAL.Entities;
using Evsano.API.Entities;
using Evsano.API.SAT;
using Evsano.API.Exceptions.SurveyEngine;


namespace Torrira.SAT.DAL.Caching.EntityCaching
{
    public class CachedTranslatableChoiceSetting : TranslatableChoiceSetting
    {
        private CachedChoice choice;

        /// <summary>
        /// With this constructor the choice field stays null, so Choice returns null.
        /// </summary>
        public CachedTranslatableChoiceSetting() : base() { }

        public CachedTranslatableChoiceSetting(BaseQuestionnaireCache cache, CachedChoice choice, ITranslatableChoiceSetting choiceSetting)
        {
            Id = choiceSetting.Id;
            Version = choiceSetting.Version;
            Name = choiceSetting.Name;
            ChoiceId = choiceSetting.ChoiceId;
            this.choice = choice;
            Language = choiceSetting.Language;
            Text = choiceSetting.Text;
        }

        public override Choice Choice
        {
            get { return choice; }
            // The owning choice is fixed at construction, and assigning a new one throws.
            set { throw new UnableModifyCacheEntityPropertyException(); }
        }
    }
}
