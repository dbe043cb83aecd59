/*
 * Options for one panelist export; panel id and sub query are fixed at construction, while the
 * rest can be set afterwards.
 */
namespace Evsano.API.DTO.Panel
{
	/// <summary>
	/// Wraps all options available for panelist export
	/// </summary>
	public class PanelistExportOptions
	{
		public PanelistExportOptions(int panelId, string subQuery)
		{
			this.PanelId = panelId;
			this.SubQuery = subQuery;
		}

		public int PanelId { get; }

		public string SubQuery { get; }

		/// <summary>
		/// True when either selection query string is non-empty; both null or empty means no
		/// attribute subset.
		/// </summary>
		public bool IsAttributeSubset => !string.IsNullOrEmpty(SelectedAttributeIdsQuery)
			|| !string.IsNullOrEmpty(this.SelectedSystemAttributeNamesQuery);

		public string SelectedAttributeIdsQuery { get; set; }

		public string SelectedSystemAttributeNamesQuery { get; set; }

		public string Placeholder { get; set; }

		public bool EnablePanelistTraceability { get; set; }

		public AdditionalExportOptions AdditionalOptions { get; set; }

		/// <summary>
		/// Starts at 10000 unless the caller sets another size.
		/// </summary>
		public int BatchSize { get; set; } = 10000;
	}
}
