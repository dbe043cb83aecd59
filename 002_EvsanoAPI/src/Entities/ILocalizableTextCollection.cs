/*
 * Extends the read-only localized text lookup into a mutable collection.
 */
using System;
using System.Collections.Generic;

namespace Evsano.API.Entities
{
    public interface ILocalizableTextCollection<T> : ICollection<T>, ILocalizableTextEnumerable<T> where T : ILocalizableText
    {
        T SetText(string _language, string _text);

        /// <summary>
        /// This overload takes a predicate, so the text is set only for an entry in that language
        /// that also matches _condition.
        /// </summary>
        T SetText(string _language, string _text, Func<T, bool> _condition);

    }
}
