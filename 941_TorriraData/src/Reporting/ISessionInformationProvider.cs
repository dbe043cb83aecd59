/*
 * Contract for access to the current session: its id, the active context and user, the data and
 * application languages, keyed session objects with an optional default, and translation of
 * resource keys.
 */
namespace Torrira.Data.Reporting
{
    public interface ISessionInformationProvider
    {
        string SessionId { get; }

        string Context { get; set; }

        ulong ContextId { get; set; }

        ulong CCReports2ContainerId { get; set; }

        string User { get; set; }

        ulong UserId { get; set; }

        string DataLanguage { get; }

        string ApplicationLanguage { get; }

        object GetSessionObject(string _key);

        object GetSessionObject(string _key, object _defaultValue);

        void SetSessionObject(string _key, object _object);

        string Translate(string _resourceKey);

        string Translate(string _resourceKey, string _language);
    }
}
