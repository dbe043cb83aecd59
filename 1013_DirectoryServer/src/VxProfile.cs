/*
 * Reads the id of the template a profile item uses through the native DS_GetProfileTemplate call,
 * both in Load and in the client constructor.
 */
using System;
using System.Runtime.InteropServices;

#nullable disable
namespace DirectoryServer;

/// <summary>
/// VxProfile
/// </summary>
[Serializable]
[ClassInterface(ClassInterfaceType.None)]
public class VxProfile : DirectoryItem, IVxProfile, IDirectoryItem
{
    #region PermissionsSet Members

    private uint _templateId;
    public override void Load(DirectoryServerClient _dirsrvclient, uint id)
    {
        base.Load(_dirsrvclient, id);

        this.LoadTemplate(_dirsrvclient, id);
    }
    public VxProfile() : this(null, 0)
    {

    }

    #endregion

    public VxProfile(DirectoryServerClient _dirsrvclient, uint id) : base(_dirsrvclient, id)
    {
        LoadTemplate(_dirsrvclient, id);
    }
    #region IVxPermissionsSet Members

    /// <summary>
    /// TemplateId
    /// </summary>
    public uint TemplateId
    {
        get
        {
            return _templateId;
        }
    }

    /// <summary>
    /// A null client leaves _templateId unchanged, and an exception from the native call resets it
    /// to 0, so 0 also means no template could be read.
    /// </summary>
    private void LoadTemplate(DirectoryServerClient _dirsrvclient, uint id)
    {
        try
        {
            if (_dirsrvclient != null)
            {
                _templateId = DirSrvCDLL.DS_GetProfileTemplate(id, _dirsrvclient.SessionHandle);
            }
        }
        catch
        {
            _templateId = 0;
        }
    }

    #endregion
}
