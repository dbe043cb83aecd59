namespace CommandCenter.Localization.Listeners
{
    /// <summary>
    /// What a configuration change broadcast through the Directory Server announces to the other
    /// running instances (the event type WorkFlowHelper broadcasts once a workflow write commits).
    /// </summary>
    [System.Flags]
    public enum ConfigChangeFlags : uint
    {
        CreatingEntity = 1
    }
}
