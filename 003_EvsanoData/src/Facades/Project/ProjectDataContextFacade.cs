
/*
 * Abstract multi-mode facade base that carries a settable project id for per-project data
 * contexts.
 */
namespace Evsano.Data.Facades.Project
{
    public abstract class ProjectDataContextFacade : MultiModeFacade, IProjectDataContextFacade
    {
        public int ProjectId { get; set; }

        public ProjectDataContextFacade(IMultiModeContext context) : base(context)
        {

        }
    }
}
