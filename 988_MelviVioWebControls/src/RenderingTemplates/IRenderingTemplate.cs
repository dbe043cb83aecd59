namespace MelviVio.Web.Controls.RenderingTemplates
{
    /// <summary>
    /// The survey template that a control renders into (standard or mobile); the templates do not
    /// add anything yet.
    /// </summary>
    internal interface IRenderingTemplate
    {
    }
}
