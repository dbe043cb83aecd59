/*
 * Holds the settings for the panelist filter editor: which panel, which saved filter, whether it
 * edits a sample, and the current definition.
 */
using Evsano.API.Panel;

namespace A4Survey.Areas.Panel.Models
{
	public	class  PanelistsFilterModel
	{
		#region Constructors
		/// <summary>
		/// The optional arguments default to no name, id 0 and no definition. FilterIsMaximized
		/// stays false, and IsPopupEditor keeps its true initializer because the constructor never
		/// sets it.
		/// </summary>
		public PanelistsFilterModel(
			int panelId,
			bool isSampleEditor,
			string filterName = "",
			int filterId = 0,
			PanelistFilterDefinition filterDefinition = null )
		{
			FilterDefinition = filterDefinition;
			PanelId = panelId;
			FilterId = filterId;
			FilterName = filterName;
			IsSampleEditor = isSampleEditor;
		}
		#endregion

		#region Properties
		public int PanelId { get; set; }
		public string FilterName { get; set; }
		public int FilterId { get; set; }
		public bool IsSampleEditor { get; set; }
        public bool FilterIsMaximized { get; set; }
        public bool IsPopupEditor { get; set; } = true;
        public PanelistFilterDefinition FilterDefinition { get; set; }
        #endregion

    }
}
