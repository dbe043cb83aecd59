namespace Evsano.API.Enums.Security
{
    /// <summary>
    /// No explicit values, so inserting a member renumbers every later key.
    /// </summary>
    public enum FeatureToggleKey
    {
        EnableTorriraAudience,
        EnableWordImport,
        EnableTorriraIntelligence,
        EnableAutoTranslate,
        EnableEnhancedDistributionStatuses,
        EnableMfa,
        /// <summary>
        /// Disable keys switch behaviour off when set, unlike the Enable keys.
        /// </summary>
        DisableMfaCodeEncryption,
        EnablePanelistTraceability,
        EnableTextHighlighter,
        EnableMailjetSMS,
        EnableSurveyTemplates,
        EnableHeatMap,
        EnableCarrousel,
        DisableAccessibilityInS2, //Disable Survey Simulator ADA Compliance
        EnableEditSurveyTemplates,
        EnableThemeEditorMod,
        EnableSFCustomIntegration,
        EnableDefaultNewLookAndFeel,
        EnforceAntiForgeryValidation,
        AllowInactiveSession,
        EnableTorriraSmsHub,
        EnableLookUpTableUpgrades,
        Advanced_Analytics = 22,
        BERT = 23,
        EnableCoPilot = 24,
        EnableDynAddenda = 25,
        EnableEngagementRates = 26,
        EnableVxIntelligenceIntegration = 27,
        IsLoginHandledByExternalProvider = 28,
        MultiFactorAuthentication = 29,
        // Client toggles that the portal's notification settings read (new values): the alert
        // types of these features are offered only while their toggle is on.
        IsSensePopulationizeFeatureEnabled = 30,
        IsSensePopulationizeLiveAcquisitionFeatureEnabled = 31,
        IsSenseSurveyProgrammingEnabled = 32,
        IsPunchAndStampingEnabled = 33,
        // The client toggle that the portal's survey creation reads to create new surveys on S2 (new value).
        UseS2 = 34,
        // Client toggles that the portal's licence page reads to show its export report, quality management, reporting
        // and panel counter groups (new values).
        DisplayDataToggle = 35,
        ExpertTorriraEnabled = 36,
        DirectTorriraEnabled = 37,
        EnablePanelManagement = 38,
        // The client toggle behind which the portal's SMS configuration editor offers Twilio (new value; off by default
        // as the editor reads it).
        OutboundTwilliio = 39,
    }
}
