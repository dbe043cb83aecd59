using Evsano.API.DTO;
using Evsano.API.Panel;
using Evsano.API.Security;
using Evsano.Resources;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Evsano.API.Panel
{
    public class PanelistDTO : IObfuscatable
    {
        /// <summary>
        /// Id is the table key.
        /// </summary>
        [DataTableSearchable(IsKey = true, SQLFieldPrefix = "panelist")]
        public int Id { get; set; }
        public int PanelId { get; set; }
        /// <summary>
        /// The four IsPersonalField columns are exactly the fields both masking methods overwrite.
        /// </summary>
        [DataTableSearchable(SQLFieldPrefix = "panelist", IsPersonalField = true)]
        public string Email { get; set; }
        [DataTableSearchable(SQLFieldPrefix = "panelist", IsPersonalField = true)]
        public string Phone { get; set; }
        [DataTableSearchable(SQLFieldPrefix = "panelist", IsPersonalField = true)]
        public string FirstName { get; set; }
        [DataTableSearchable(SQLFieldPrefix = "panelist", IsPersonalField = true)]
        public string LastName { get; set; }
        [DataTableSearchable(SQLFieldPrefix = "panelist")]
        public string UserName { get; set; }
        [DataTableSearchable(IsSearchable = false, SQLFieldPrefix = "panelist")]
        public int Points { get; set; }
        [DataTableSearchable(IsSearchable = false, SQLFieldPrefix = "panelist")]
        public bool IsAnonymized { get; set; }
        /// <summary>
        /// Matching uses a custom SQL condition: {0} receives the search term, and a row matches
        /// when any group joined through PanelistGroup has a Name LIKE it.
        /// </summary>
        [DataTableSearchable(IsSearchable = false, SQLSearchCondition = "EXISTS ( SELECT 1 AS [GroupFound] FROM [PanelistGroup] AS cpg INNER JOIN [Groups] AS cg ON cpg.[Groups_Id] = cg.[Id] WHERE panelist.[Id] = cpg.[Panelists_Id] AND cg.[Name] LIKE {0} )")]
        public IEnumerable<string> Groups { get; set; }

        /// <summary>
        /// Joins group names with commas and no spaces, e.g. ["A","B"] becomes "A,B".
        /// </summary>
        public string GroupsText => string.Join(",", Groups);

        [DataTableSearchable(IsSearchable = false, SQLFieldPrefix = "panelist")]
        public PanelistStatus Status { get; set; }
        /// <summary>
        /// Password, PasswordHash, Salt and ActivationCode carry no DataTableSearchable tag, unlike
        /// the surrounding columns.
        /// </summary>
        public string Password { get; set; }
        public byte[] PasswordHash { get; set; }
        public byte[] Salt { get; set; }
        [DataTableSearchable(IsSearchable = false, SQLFieldPrefix = "panelist")]
        public Gender Gender { get; set; }
        [DataTableSearchable(IsSearchable = false, SQLFieldPrefix = "panelist")]
        public DateTime? DateOfBirth { get; set; }
        [DataTableSearchable(IsSearchable = false, SQLFieldPrefix = "panelist")]
        public DateTime CreatedOn { get; set; }
        [DataTableSearchable(IsSearchable = false, SQLFieldPrefix = "panelist")]
        public DateTime? ConfirmedOn { get; set; }
        [DataTableSearchable(IsSearchable = false, SQLFieldPrefix = "panelist")]
        public string Language { get; set; }
        [DataTableSearchable(IsSearchable = false, SQLFieldPrefix = "panelist")]
        public string TimeZone { get; set; }
        public string ActivationCode { get; set; }

        /// <summary>
        /// This method will make a replacement of the panelist's personal information with some placeholder text.
        /// </summary>
        public void ReplacePersonalDataWithPlaceholder()
        {
            var placeholder = Labels.SecurePlaceholder;

            FirstName = placeholder;
            LastName = placeholder;
            Phone = placeholder;
            Email = placeholder;
        }

        public Boolean IsPersonalInformationObfuscated
        {
            get
            {
                var placeholder = Labels.SecurePlaceholder;

                return FirstName.Equals(placeholder) &&
                        LastName.Equals(placeholder) &&
                        Phone.Equals(placeholder) &&
                        Email.Equals(placeholder);
            }
        }
        public DateTime? LastModification { get; set; }
        public Boolean IsObfuscated { get; set; }
        /// <summary>
        /// Attribute0 to Attribute9 are untyped value slots, each tagged searchable.
        /// </summary>
        [DataTableSearchable(IsSearchable = true)]
        public Object Attribute0 { get; set; }
        [DataTableSearchable(IsSearchable = true)]
        public Object Attribute1 { get; set; }
        [DataTableSearchable(IsSearchable = true)]
        public Object Attribute2 { get; set; }
        [DataTableSearchable(IsSearchable = true)]
        public Object Attribute3 { get; set; }
        [DataTableSearchable(IsSearchable = true)]
        public Object Attribute4 { get; set; }
        [DataTableSearchable(IsSearchable = true)]
        public Object Attribute5 { get; set; }
        [DataTableSearchable(IsSearchable = true)]
        public Object Attribute6 { get; set; }
        [DataTableSearchable(IsSearchable = true)]
        public Object Attribute7 { get; set; }
        [DataTableSearchable(IsSearchable = true)]
        public Object Attribute8 { get; set; }
        [DataTableSearchable(IsSearchable = true)]
        public Object Attribute9 { get; set; }
        public virtual ICollection<PanelistAttributeDTO> PanelistAttributes { get; set; }


        public void ObfuscatePrivateInformation(string placeholder)
        {
            FirstName = placeholder;
            LastName = placeholder;
            Phone = placeholder;
            Email = placeholder;
            // Selects attributes by their AttributeDefinition's IsAnonymizable flag, not the
            // attribute's own flag, and overwrites both Value and ImportValue.
            foreach (var attribute in PanelistAttributes.Where(a => a.AttributeDefinition.IsAnonymizable))
            {
                attribute.Value = placeholder;
                attribute.ImportValue = placeholder;
            }
            // Set last, after the fields and attributes are masked.
            IsObfuscated = true;
        }

    }
}
