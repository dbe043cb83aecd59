
/*
 * The protected constructor means instances come only from subclasses or the assembly-internal
 * CreateInstance factory.
 */
namespace Torrira.CommandCenter.Data
{
    public class ProjectData : Torrira.Data.ProjectData
    {
        protected ProjectData() { }

        internal static ProjectData CreateInstance()
        {          
            return new ProjectData();
        }        
    }
}
