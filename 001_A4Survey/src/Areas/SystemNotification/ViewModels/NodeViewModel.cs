/*
 * A node in a tree of localized labels. Each node has an id, a parent id, a selection flag and
 * child nodes. Both constructors start with an empty child list.
 */
using Evsano.API;
using System.Collections.Generic;
using System.Text;

namespace A4Survey.Areas.SystemNotification.ViewModels
{
    public class NodeViewModel
    {
        public int Id { get; set; }
        public int ParentId { get; set; }
        public string Label { get; set; }
        public bool Selected { get; set; }
        public IEnumerable<NodeViewModel> Children { get; set; }

        public NodeViewModel()
        {
            Children = new List<NodeViewModel>();
        }

        public NodeViewModel(int id, int parentId, string name, string parentName = "", bool selected = false)
        {
            Id = id;
            ParentId = parentId;
            // The resource key is "parentName_name" for child nodes, and just name when parentId
            // is 0. For example, name "Event" under parent "Group" gives "Group_Event". An unknown
            // key leaves Label null.
            string key = parentName + "_" + name;

            if(parentId == 0)
            {
                key = name;
            }

            Label = Resources.NotificationTitles.ResourceManager.GetString(key);
            Selected = selected;
            Children = new List<NodeViewModel>();
        }
    }
}
