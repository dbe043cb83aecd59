namespace Torrira.Agent
{
    /// <summary>
    /// Values of LoginSession.RedirectQualifier as the sentinel reads them; AgentDataStore.SetRedirectQualifier
    /// sets them.
    /// </summary>
    public static class AgentRedirectQualifier
    {
        public const int NotSet = AgentDataStore.NoCatiRedirect;
        /// <summary>The assignment sends the agent straight to the waiting state.</summary>
        public const int AssignmentRedirect = AgentDataStore.CatiRedirectAgentWaitingState;
    }
}
