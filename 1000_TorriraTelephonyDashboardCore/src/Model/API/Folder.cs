/*
 * Folder with a parent id, so folders can form a tree.
 */
namespace Torrira.Telephony.Dashboard.Core.Model.API
{
    public class Folder
    {
        public int Id { get; set; }

        public int ParentId { get; set; }

        public string Name { get; set; }
    }
}
