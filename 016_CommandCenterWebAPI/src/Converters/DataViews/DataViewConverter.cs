using System.Collections.Generic;
using System.Data;
using CommandCenter.API.Definition.DataViews;

namespace CommandCenter.WebAPI.Converters.DataViews
{
    /// <summary>
    /// The project's data views as the data views list gives them: each row's id (ViewId) and title.
    /// </summary>
    public static class DataViewConverter
    {
        public static IEnumerable<API.Definition.DataViews.DataViews> Convert(DataSet dataset)
        {
            return DataTableConverter.Convert<API.Definition.DataViews.DataViews>(dataset);
        }
    }
}
