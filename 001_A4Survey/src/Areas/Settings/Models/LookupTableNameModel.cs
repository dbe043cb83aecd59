/*
 * Carries a lookup entry id and whether it may be modified.
 */
using System.Dynamic;
using System.Web;

namespace A4Survey.Areas.Settings.Models
{
    public class LookupTableNameModel
    {
        public int Id { get; set; }
        public bool CanModify { get; set; }
    }
}
