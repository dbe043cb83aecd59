/*
 * Project with an id, a name and the id of its folder.
 */
namespace Torrira.Telephony.Dashboard.Core.Model.API
{
    public class Project
    {
        public int Id { get; set; }

        public int FolderId { get; set; }

        public string Name { get; set; }
    }
}
