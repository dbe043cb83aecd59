/*
 * A serializable database item that adds nothing to its base type; the parameterless constructor
 * passes a null client and id zero.
 */
using System;

namespace DirectoryServer.ProjectManagement
{
    [Serializable()]
    public class ProjectDatabase : VxInterviewerField
    {
        public ProjectDatabase() : this((DirectoryServerClient)null, 0) { }
        public ProjectDatabase(DirectoryServerClient dirsrvclient, uint id) : base(dirsrvclient, id) { }
    }
}
