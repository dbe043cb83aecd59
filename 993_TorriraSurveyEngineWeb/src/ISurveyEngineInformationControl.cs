/*
 * Adds a render language to a control that receives the current page definition.
 */
namespace Torrira.SurveyEngine.Web
{
    public interface ISurveyEngineInformationControl : IPageDefinitionControl
    {
        string RenderLanguage { get; }
    }
}
