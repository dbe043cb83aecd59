/*
 * Copies a question text and links it to the cached question. QuestionId is taken from the owner's
 * Id, not from the source text.
 */
using System;
using Torrira.SAT.DAL.Entities;
using Evsano.API.Entities;


namespace Torrira.SAT.DAL.Caching.EntityCaching
{
    public class CachedQuestionText: QuestionText
    {
        public CachedQuestionText(ILocalizableText _text, CachedQuestion _owner)
        {
            this.Id = _text.Id;
            this.Version = _text.Version;
            this.Text = _text.Text;
            this.Language = _text.Language;
            this.QuestionId = _owner.Id;
            this.Question = _owner;
        }


        public override Question Question { get; set; }
    }
}
