namespace MelviVio.Web.Controls.RenderingTemplates
{
    /// <summary>
    /// Temporary class until we wrote the mobile survey template class.
    /// </summary>
    internal class MobileRenderingTemplate : IRenderingTemplate
    {
    }
}
