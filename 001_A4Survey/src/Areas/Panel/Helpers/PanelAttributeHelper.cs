/*
 * Supplies the built-in panelist attributes in two forms: a static map from attribute key to
 * localized label, and a dropdown list of entries that each hold a key, a label and an attribute
 * type. The dropdown list leaves out the first name, last name, email and phone entries unless the
 * caller says personal data may be read. The two collections are built separately, so a key added
 * to one does not appear in the other.
 */
using Evsano.API.DTO;
using Evsano.API.Panel;
using System.Collections.Generic;

namespace A4Survey.Areas.Panel.Helpers
{
    public static class PanelAttributeHelper
    {

        /// <summary>
        /// Label values are read from the resource class once, when this static field is
        /// initialized, and are not read again afterwards; the Status key uses the Active label.
        /// </summary>
        public static Dictionary<string, string> AttributeLocalization = new Dictionary<string, string>()
        {
            { "UserName", Resources.Labels.UserName },
            { "FirstName", Resources.Labels.FirstName },
            { "LastName",  Resources.Labels.LastName },
            { "Email", Resources.Labels.Email },
            { "Phone", Resources.Labels.Phone },
            { "Gender", Resources.Labels.Gender },
            { "DateOfBirth", Resources.Labels.DateOfBirth },
            { "Language",  Resources.Labels.Language },
            { "IsAnonymized", Resources.Labels.Anonymized },
            { "Status", Resources.Labels.Active },
            { "TimeZone", Resources.Labels.TimeZone },

        };


        /// <summary>
        /// Builds a new list on every call, in a fixed order. With canReadPII true it has 12
        /// entries starting with FirstName, LastName, Email and Phone; with false it has 8 entries
        /// starting with UserName. The third value of each entry is the AttributeType member name
        /// as text.
        /// </summary>
        public static List<ValueLabelTypeDTO<string>> GetDefaultAttributesForDropdown(bool canReadPII)
        {
            var attributes = new List<ValueLabelTypeDTO<string>>();
            if (canReadPII)
            {
                attributes.Add(new ValueLabelTypeDTO<string>("FirstName", Resources.Labels.FirstName, AttributeType.Text.ToString()));
                attributes.Add(new ValueLabelTypeDTO<string>("LastName", Resources.Labels.LastName, AttributeType.Text.ToString()));
                attributes.Add(new ValueLabelTypeDTO<string>("Email", Resources.Labels.Email, AttributeType.Text.ToString()));
                attributes.Add(new ValueLabelTypeDTO<string>("Phone", Resources.Labels.Phone, AttributeType.Text.ToString()));
            }
            attributes.Add(new ValueLabelTypeDTO<string>("UserName", Resources.Labels.UserName, AttributeType.Text.ToString()));
            attributes.Add(new ValueLabelTypeDTO<string>("Gender", Resources.Labels.Gender, AttributeType.Picklist.ToString()));
            attributes.Add(new ValueLabelTypeDTO<string>("DateOfBirth", Resources.Labels.DateOfBirth, AttributeType.Date.ToString()));
            attributes.Add(new ValueLabelTypeDTO<string>("Language", Resources.Labels.Language, AttributeType.Picklist.ToString()));
            attributes.Add(new ValueLabelTypeDTO<string>("TimeZone", Resources.Labels.TimeZone, AttributeType.Picklist.ToString()));
            attributes.Add(new ValueLabelTypeDTO<string>("IsAnonymized", Resources.Labels.Anonymized, AttributeType.Boolean.ToString()));
            // Points has no entry in AttributeLocalization, so looking up this key in that map
            // finds nothing.
            attributes.Add(new ValueLabelTypeDTO<string>("Points", Resources.Labels.Points, AttributeType.Numeric.ToString()));
            attributes.Add(new ValueLabelTypeDTO<string>("Status", Resources.Labels.Active, AttributeType.Picklist.ToString()));

            return attributes;
        }
    }


}
