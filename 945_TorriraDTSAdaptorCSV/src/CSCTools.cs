/*
 * Declares one public class that has no members.
 */
namespace Torrira.DTS.Adaptor.CSV
{
    public class CSCTools
    {
    }
}
