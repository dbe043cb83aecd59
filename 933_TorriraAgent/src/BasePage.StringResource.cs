using System.Web.UI;

namespace Torrira.Agent
{
    // The compiled pages kept their literal markup in a string resource of their original assembly,
    // which is not in the repo: they read no resource here, and write nothing where a part of it stood.
    public partial class BasePage
    {
        protected new object ReadStringResource()
        {
            return null;
        }

        protected new void SetStringResourcePointer(object stringResourcePointer, int maxResourceOffset)
        {
        }

        protected new void WriteUTF8ResourceString(HtmlTextWriter output, int offset, int size, bool fAsciiOnly)
        {
        }
    }
}
