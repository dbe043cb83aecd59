using Evsano.API.Entities;
using Evsano.Model;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
namespace Torrira.SAT.DAL.Entities
{
    /// <summary>
    /// <see cref="ICollection{T}"/> with convenience methods for getting and setting <see cref="ILocalizableText"/> into the collection.
    /// NOTE: This collection IS NOT thread safe!
    /// </summary>
    /// <typeparam name="T">The type of <see cref="ILocalizableText"/> to include in this collection.</typeparam>
    public class LocalizableTextCollection<T> : FixupCollection<T>, ILocalizableTextCollection<T> where T : ILocalizableText, new()
    {
        #region Methods

        /// <summary>
        /// Language matching ignores case, so "EN-us" matches "en-US". A null condition means the
        /// language alone decides.
        /// </summary>
        private Func<T, bool> GetFullCondition(Func<T, bool> _condition, string _language)
        {
            // Default to just this language.
            if (_condition == null)
                return (x) => string.Compare(x.Language, _language, StringComparison.InvariantCultureIgnoreCase) == 0;

            return (x) => string.Compare(x.Language, _language, StringComparison.InvariantCultureIgnoreCase) == 0 && _condition(x);
        }

        #region Getters

        /// <summary>
        /// Gets a <see cref="string"/> containing the text in the specified language.
        /// </summary>
        /// <param name="_language">The language of the text to retrieve.</param>
        public string GetText(string _language)
        {
            return this.GetText(_language, null);
        }

        /// <summary>
        /// Gets a <see cref="string"/> containing the text in the specified language.
        /// </summary>
        /// <param name="_language">The language of the text to retrieve.</param>
        /// <param name="_condition"></param>
        public string GetText(string _language, Func<T, bool> _condition)
        {
            // Returns null when no text exists in the language or its parents, but an empty string
            // when the entry exists with null Text.
            T found = this.GetTexts(_language, _condition).FirstOrDefault();
            if (found == null)
                return null;

            return found.Text ?? string.Empty;
        }

        /// <summary>
        /// Gets a <see cref="ILocalizableText"/> instances for the specified language.
        /// </summary>
        /// <param name="_language">The language of the texts to return.</param>
        public IEnumerable<T> GetTexts(string _language)
        {
            return GetTexts(_language, null);
        }

        /// <summary>
        /// Gets a <see cref="ILocalizableText"/> instances for the specified language.
        /// </summary>
        /// <param name="_language">The language of the texts to return.</param>
        public IEnumerable<T> GetTexts(string _language, Func<T, bool> _condition)
        {
            // With no match, the lookup retries with the parent culture until a match is found or
            // the invariant culture is reached. For example, "en-GB" falls back to "en". An
            // unknown culture name, or a null or empty language, gives an empty result.
            if (!string.IsNullOrEmpty(_language))
            {
                // Lazy query: it is evaluated again each time it is enumerated, including the
                // FirstOrDefault probe.
                IEnumerable<T> res = this.Where(_text => GetFullCondition(_condition, _language)(_text));
                if (res.FirstOrDefault() == null)
                {
                    try
                    {
                        CultureInfo culture = CultureInfo.GetCultureInfo(_language);
                        if (culture != null && culture.Parent != null && culture.Parent != CultureInfo.InvariantCulture)
                        {
                            return GetTexts(culture.Parent.Name, _condition);
                        }
                    }
                    catch (CultureNotFoundException)
                    {
                    }
                }
                else
                {
                    return res;
                }
            }

            return new T[0];
        }

        #endregion

        #region Setters

        /// <summary>
        /// Sets the <paramref name="_text"/> content of the <see cref="ILocalizableText"/> of the specified language in this collection.
        /// </summary>
        /// <param name="_language">The language of the title to set.</param>
        /// <param name="_text">The value to set for the title.</param>
        public T SetText(string _language, string _text)
        {
            return this.SetText(_language, _text, null);
        }

        /// <summary>
        /// Sets the <paramref name="_text"/> content of the <see cref="ILocalizableText"/> of the specified language in this collection.
        /// </summary>
        /// <param name="_language">The language of the title to set.</param>
        /// <param name="_text">The value to set for the title.</param>
        /// <param name="_condition"></param>
        public T SetText(string _language, string _text, Func<T, bool> _condition)
        {
            // Only the exact language is matched here, with no parent fallback. SingleOrDefault
            // throws if the collection already holds duplicates for the language and condition.
            T existing = this.SingleOrDefault(GetFullCondition(_condition, _language));

            if (existing == null)
            {
                // A new entry gets only the language. The condition is not applied to it, so a
                // later call with the same condition may not find it.
                existing = new T();
                existing.Language = _language;

                this.Add(existing);
            }

            existing.Text = _text;
            return existing;
        }

        #endregion
        #endregion
    }
}
