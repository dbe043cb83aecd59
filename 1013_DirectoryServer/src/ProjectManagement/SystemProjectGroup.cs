/*
 * Project container for a company's system projects. Its ID is resolved from the directory server
 * client's WorkingCompanyId while the ProjectContainer base constructor arguments are evaluated,
 * which is why the ID helpers are static: no instance exists yet at that point.
 * HasRightToDisplaySystemGroup reuses the same lookup and turns its outcome into a yes or no
 * answer.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.InteropServices;

using Vx_Common;
using Torrira.Common.Logging;
using Torrira.Common.DataAccessLayer;
using Torrira.Common.Collections;
using Torrira.Errors;


// ReSharper disable CheckNamespace
namespace DirectoryServer.ProjectManagement
// ReSharper restore CheckNamespace
{
	/////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// An instance of the VxProjectGroupDef 
	/// </summary>
	[Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    public class SystemProjectGroup : ProjectContainer
    {
        #region Constructors

        //---------------------------------------------------------------
        public SystemProjectGroup()
            :this(null)
        {
            
        }

        //---------------------------------------------------------------
        public SystemProjectGroup(DirectoryServerClient _dirSrv)
            : base(_dirSrv, CreateOrRetreiveId(_dirSrv))
        {
        
        }
        #endregion Constructors

        #region Rights Verification
        //---------------------------------------------------------------
        public static bool HasRightToDisplaySystemGroup(DirectoryServerClient _dirSrv)
        {
            try
            {
                // Any exception from the lookup is logged and turned into false. This includes the
                // one thrown for a zero WorkingCompanyId and the one raised by a null client. A
                // returned id of 0 also gives false.
                uint id = CreateOrRetreiveId(_dirSrv);

                if (id != 0)
                    return true;
            }

            catch (Exception e)
            {
                VxLogger.Instance.LogError("Unable to retreive System Project Id for rights validation", e);
            }

            return false;						
        }
        #endregion

        //---------------------------------------------------------------
        private static uint CreateOrRetreiveId(DirectoryServerClient _dirSrv)
        {
            // Uses the client's current WorkingCompanyId as the context.
            return CreateOrRetrieveIdForContext(_dirSrv, _dirSrv.WorkingCompanyId);     
        }

        //---------------------------------------------------------------
        public  static uint CreateOrRetrieveIdForContext(DirectoryServerClient _dirSrv, uint _contextId)
        {
            // A context of 0 means no working company, so the method throws before asking the
            // directory server.
            if (_contextId == 0)
                throw new Exception("GetTopGroupWithKind : No working company specified.");
            // The directory server maps the company context to the ID of its system projects.
            return _dirSrv.GetSystemProjectsId(_contextId);
        }

        
        #region File / Load / Save
        //---------------------------------------------------------------
        public override void Load(DirectoryServerClient _dirSrv, uint _id)
        {            
            // Adds nothing to ProjectContainer.Load.
            base.Load(_dirSrv, _id);
        }

        public void SaveSettings()
        {
            // Uses the client the container was built with.
            DirectoryServerClient dirSrv = base.GetDirectoryServerClient();

            dirSrv.StartModification(ID);

            dirSrv.StopModification(ID);

            
        }
        #endregion File / Load / Save


    }

}
