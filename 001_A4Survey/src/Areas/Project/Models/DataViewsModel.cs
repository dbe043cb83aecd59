/*
 * Identifies one data view within a project.
 */
using System;
using System.Web;

namespace A4Survey.Areas.Project.Models
{
    public class DataViewsModel
    {
        public int ProjectId { get; set; }

        public Int32 DataViewId { get; set; }
    }
}
