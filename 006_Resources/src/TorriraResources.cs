// The Torrira code names some of the same resource classes as Torrira.Resources.X; these classes give
// them that name, with the same entries.
namespace Torrira.Resources
{
    public class BlockTexts : global::Resources.BlockTexts { }
    public class ErrorMessages : global::Resources.ErrorMessages { }
    public class Labels : global::Resources.Labels { }
    public class Languages : global::Resources.Languages { }
    public class Titles : global::Resources.Titles { }
}
