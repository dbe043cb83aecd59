// The code names the resource classes both as Resources.X and as Evsano.Resources.X (the namespace of the
// manifest names). These classes give the second name to the same classes and the same entries.
namespace Evsano.Resources
{
    public class BlockTexts : global::Resources.BlockTexts { }
    public class ContextualHelp : global::Resources.ContextualHelp { }
    public class ErrorMessages : global::Resources.ErrorMessages { }
    public class Exceptions : global::Resources.Exceptions { }
    public class InlineTexts : global::Resources.InlineTexts { }
    public class Labels : global::Resources.Labels { }
    public class Languages : global::Resources.Languages { }
    public class MultiMode : global::Resources.MultiMode { }
    public class NotificationMessages : global::Resources.NotificationMessages { }
    public class NotificationTemplates : global::Resources.NotificationTemplates { }
    public class NotificationTitles : global::Resources.NotificationTitles { }
    public class Pages : global::Resources.Pages { }
    public class Snippets : global::Resources.Snippets { }
    public class Themes : global::Resources.Themes { }
    public class Titles : global::Resources.Titles { }
    public class Types : global::Resources.Types { }

    public static class TypeTranslator
    {
        public static string Translate<T>(T value)
        {
            return global::Resources.TypeTranslator.Translate(value);
        }

        public static string TranslateEnum<T>(T value)
        {
            return global::Resources.TypeTranslator.TranslateEnum(value);
        }
    }
}
