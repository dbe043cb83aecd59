/*
 * Lists the kinds of operation a permission check can name.
 */
namespace Torrira.Security
{
    public enum SecurityActions
    {
        VISIBLE,
        READ,
        CREATE,
        MODIFY,
        DELETE,
        CUSTOMIZE
    }
}
