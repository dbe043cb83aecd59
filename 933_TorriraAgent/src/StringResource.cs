/*
 * Gives several page and control classes their own ReadStringResource, SetStringResourcePointer
 * and WriteUTF8ResourceString. These hide the TemplateControl methods of the same names with new.
 * Calls bound to these classes, or to classes derived from them, reach these versions: reading
 * returns null, setting the pointer stores nothing, and writing a resource slice emits no output.
 * Calls made through a TemplateControl reference still reach the base methods.
 */
using System.Web.UI;

// The compiled pages kept their literal markup in a string resource of their original assembly, which
// is not in the repo: the base classes of those pages read no resource, and write nothing where a part
// of it stood.
namespace Torrira.Agent
{
    public partial class BasePage
    {
        /// <summary>
        /// Null stands for "no resource"; SetStringResourcePointer below ignores whatever value it
        /// is given.
        /// </summary>
        protected new object ReadStringResource()
        {
            return null;
        }

        protected new void SetStringResourcePointer(object stringResourcePointer, int maxResourceOffset)
        {
        }

        /// <summary>
        /// offset, size and fAsciiOnly are ignored and nothing is written to output, so that slice
        /// of the page renders empty.
        /// </summary>
        protected new void WriteUTF8ResourceString(HtmlTextWriter output, int offset, int size, bool fAsciiOnly)
        {
        }
    }

    public partial class BaseUserControl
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

    public partial class SelectContacts
    {
        /// <summary>
        /// Same behaviour as BasePage's version: returns null for SelectContacts.
        /// </summary>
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

    public partial class MessageEditor
    {
        protected new object ReadStringResource()
        {
            return null;
        }

        protected new void SetStringResourcePointer(object stringResourcePointer, int maxResourceOffset)
        {
        }

        /// <summary>
        /// Writes nothing for MessageEditor, whatever the offset and size.
        /// </summary>
        protected new void WriteUTF8ResourceString(HtmlTextWriter output, int offset, int size, bool fAsciiOnly)
        {
        }
    }

    public partial class TopWithoutNav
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
