/*
 * Provides lookup of localized texts by language. It can return a single string or every matching
 * item, and either form can be narrowed by a predicate.
 */
using System;
using System.Collections.Generic;

namespace Evsano.API.Entities
{
    /// <summary>
    /// T is covariant, so a sequence of a derived text type can be used where a base text type is
    /// expected.
    /// </summary>
    public interface ILocalizableTextEnumerable<out T> : IEnumerable<T>
    {
        string GetText(string _language);

        string GetText(string _language, Func<T, bool> _condition);

        IEnumerable<T> GetTexts(string _language);

        IEnumerable<T> GetTexts(string _language, Func<T, bool> _condition);

    }
}
