
/*
 * Holds the template browser items for the view, keeping the given list reference as is.
 */
using System.Collections.Generic;


namespace A4Survey.Models 
{
    public class TemplateBrowserItemsModel
    {
        public TemplateBrowserItemsModel(List<BrowserLibraryItemDTO> items)
        {
            Items = items;
        }
        public List<BrowserLibraryItemDTO> Items { get; set; }
    }

}
