/*
 * Edits a named list of recipients. The list is exposed both as a sequence and as a single text
 * value for a form field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evsano.Data;
using Evsano.Model.EvsanoDatabase;
using System.ComponentModel.DataAnnotations;

namespace A4Survey.Areas.Settings.Models
{
    public class DistributionListModel
    {
        public DistributionListModel() { }

        public int Id { get; set; }

        [Required(ErrorMessageResourceType = typeof(Resources.ErrorMessages), ErrorMessageResourceName = "RequiredField")]
        public string Name { get; set; }

        [Required(ErrorMessageResourceType = typeof(Resources.ErrorMessages), ErrorMessageResourceName = "RequiredField")]
        public string Recipients
        {
            // Joins entries with CRLF so each recipient lands on its own line. A null list reads
            // as empty, which then fails the Required check.
            get 
            {
                if (RecipientsList == null)
                {
                    return string.Empty;
                }
                else
                {
                    return string.Join("\r\n", RecipientsList);
                }
            }
            set 
            {
                RecipientsList = value == null ? Enumerable.Empty<string>() 
                    : value.Split(new[] { "\r\n", ";", ",", " " }, StringSplitOptions.RemoveEmptyEntries);
            }
        }

        public IEnumerable<string> RecipientsList { get; set; }
        public DateTime? CreatedOn { get; set; }
        public DateTime? LastModifiedOn { get; set; }
        public string CreatedBy { get; set; }
        public string LastModifiedBy { get; set; }
    }
}
