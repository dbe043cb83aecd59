namespace Evsano.Model.Panel
{
    /// <summary>
    /// Contains information about an external quick link that will optionally display a query.
    /// </summary>
    public class CustomExportQuery
    {
        public CustomExportQuery()
        {
            // Default values
            Visible = false;
            // IsPanelSpecific is nullable, but new instances begin at false rather than null.
            IsPanelSpecific = false;
        }

        /// <summary>
        /// Unique identifier for an external quick link.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Name shown to the user.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Raw SQL that will be exiecuted when the custom exports screen is viewed.
        /// </summary>
        public string Query { get; set; }

        /// <summary>
        /// True if the link should be diplayed to the user, false otherwise.
        /// </summary>
        public bool Visible { get; set; }

        /// <summary>
        /// Flag indicating this entry was added against a specific panel
        /// </summary>
        public bool? IsPanelSpecific { get; set; }

        /// <summary>
        /// If flag is set then this is the panel this link belongs with
        /// </summary>
        public int? PanelId { get; set; }

        /// <summary>
        /// Set only when PanelId is set. Entries with no panel have no Panel navigation.
        /// </summary>
        public virtual Panel Panel { get; set; }
    }
}
