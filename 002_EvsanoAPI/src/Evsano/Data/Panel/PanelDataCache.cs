namespace Evsano.Data.Panel
{
    /// <summary>
    /// Represents an in-memory list of all panels
    /// The list will be kept in sync with the actual list for a limited time only
    /// </summary>
    public interface IPanelDataCache
    {
        /// <summary>
        /// Finds an attribute by panel and variable name; false means it was not found and the out
        /// value must not be used.
        /// </summary>
        bool TryGetAttribute(int panelId, string variableName, out IPanelistAttributeDefinitionData attribute);
        bool TryGetAttributeId(int panelId, string variableName, out int attributeId);
    }

    /// <summary>
    /// The cached data kept for one panelist attribute definition.
    /// </summary>
    public interface IPanelistAttributeDefinitionData
    {
        int Id { get; }
        bool EnableAutoUpdate { get; }
    }
}
