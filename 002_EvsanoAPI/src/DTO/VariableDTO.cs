/*
 * Describes a survey variable with its question, block and grid positions and a PII flag.
 * DisplayName, QuestionName and Text are marked for data table search.
 */
namespace Evsano.API.DTO
{
    using Evsano.Utilities;
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    using System.Web;

    public class VariableDTO
    {
        public VariableDTO()
        {

        }
        public int Id { get; set; }
        public long Position { get; set; }
        public string Name { get; set; }
        [DataTableSearchable]
        public string DisplayName { get; set; }
        [DataTableSearchable]
        public string QuestionName { get; set; }
        [DataTableSearchable]
        public string Text { get; set; }
        public string DisplayText
        {
            get
            {
                // Strips HTML from Text, turns a null result into an empty string, and keeps at
                // most 100 characters, so 250 stripped characters give the first 100 and a
                // 40-character text is returned whole.
                var result = Html.StripHtmlTags(this.Text, false, false);
                if (result == null)
                {
                    return string.Empty;
                }
                return result.Substring(0, Math.Min(result.Length, 100));
            }
        }

        public int QuestionPosition { get; set; }
        public string BlockName { get; set; }
        public int BlockPosition { get; set; }
        public int OpenEnd { get; set; }
        /// <summary>
        /// True only when OpenEnd is exactly 1; 0, 2 or any other value reads as false.
        /// </summary>
        public bool HasOpenEnd { get => OpenEnd == 1; }
        public int ColPos { get; set; }
        public int RowPos { get; set; }
        public bool IsPII { get; set; }
    }
}
