/*
 * Gathers resource file names one at a time or in bulk, then returns the rendered output as a
 * StringBuilder.
 */
using System.Collections.Generic;
using System.Text;

namespace Torrira.SurveyEngine.Web.Rendering
{
    public interface IResourceRenderer
    {
        void Add(IEnumerable<string> fileNames);
        void Add(string fileName);
        StringBuilder Render();
    }

    public enum ResourceType
    {
        Javascript,
        Css
    }
}
