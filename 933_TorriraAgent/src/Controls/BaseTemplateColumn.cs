using Telerik.Web.UI;

namespace Torrira.Agent.Controls
{
    public class BaseTemplateColumn : GridTemplateColumn
    {
        /// <summary>
        /// The filter text is kept in the user session under
        /// "&lt;UniqueGridId&gt;:&lt;DataField&gt;Filter", so it survives postbacks; grids other
        /// than TorriraGrid get an empty string and their filter is not saved.
        /// </summary>
        public string FilterValue
        {
            get
            {
                if (((GridTableViewBase)Owner).OwnerGrid is TorriraGrid)
                    return (string)UserSession.GetKeyValue(((TorriraGrid)((GridTableViewBase)Owner).OwnerGrid).UniqueGridId + ":" + DataField + "Filter", "");
                else
                    return string.Empty;
            }
            set
            {
                if (((GridTableViewBase)Owner).OwnerGrid is TorriraGrid)
                {
                    string key = ((TorriraGrid)((GridTableViewBase)Owner).OwnerGrid).UniqueGridId + ":" + DataField + "Filter";

                    // A value of "-1" clears the stored filter.
                    if (value == "-1")
                        UserSession.SetKeyValue(key, null);
                    else
                        UserSession.SetKeyValue(key, value);
                }
            }
        }
    }
}
