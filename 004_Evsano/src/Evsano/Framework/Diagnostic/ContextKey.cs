namespace Evsano.Framework.Diagnostic
{
    /// <summary>
    /// The context values the NLog layout renderers write: ClientId and UserId come from the context
    /// info, the others from session state under their name.
    /// </summary>
    public enum ContextKey
    {
        ClientId,
        UserId,
        SurveyId,
        PanelId,
        SurveyToken
    }
}
