namespace MelviVio.Web.Controls.RenderingTemplates
{
    /// <summary>
    /// Temporary class until we wrote the standard survey template class.
    /// </summary>
    internal class StandardRenderingTemplate : IRenderingTemplate
    {
    }
}
