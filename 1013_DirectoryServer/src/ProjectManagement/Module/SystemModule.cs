using System;

using Vx_Common;

namespace DirectoryServer.ProjectManagement.Module
{
    /// <summary>
    /// System module based on the configuration page of its project
    /// </summary>
    [Serializable]
    public class SystemModule : ProntoModule
    {
        #region Constructor
        //---------------------------------------------------------------
        public SystemModule(ProjectContainer _projectContainer, uint _prontoProjectId)
            : base(_projectContainer, _prontoProjectId, (uint)Project_PageKind.ConfigurationPage)
        {
        }
        #endregion
    }
}
