/*
 * Loads a permission template's entries from the native directory library into an array of
 * DSC_PERM_STRUCT. Each record is copied field by field out of the unmanaged buffer that
 * DS_GetTemplatePermissions returns. Both Load and the client constructor run LoadPermissions, and
 * any exception leaves Permissions null.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;

#nullable disable
namespace DirectoryServer;

[Serializable]
[ClassInterface(ClassInterfaceType.None)]
public class VxPermissionsSet : DirectoryItem, IVxPermissionsSet, IDirectoryItem
{
    #region PermissionsSet Members

    private DirSrvCDLL.DSC_PERM_STRUCT[] _perm;
    public override void Load(DirectoryServerClient _dirsrvclient, uint id)
    {
        base.Load(_dirsrvclient, id);

        this.LoadPermissions(_dirsrvclient, id);
    }

    public VxPermissionsSet() : this(null, 0)
    {

    }

    #endregion

    public VxPermissionsSet(DirectoryServerClient _dirsrvclient, uint id) : base(_dirsrvclient, id)
    {
        LoadPermissions(_dirsrvclient, id);
    }
    #region IVxPermissionsSet Members

    /// <summary>
    /// Permissions
    /// </summary>
    public DirSrvCDLL.DSC_PERM_STRUCT[] Permissions
    {
        get
        {
            return _perm;
        }
    }

    private void LoadPermissions(DirectoryServerClient _dirsrvclient, uint id)
    {
        try
        {
            if (_dirsrvclient != null)
            {
                IntPtr ps;
                IntPtr rs = IntPtr.Zero;
                Int32 poffset = 0;
                UInt32 n = 0;
                Int32 c = 0;
                // n receives the record count. Records lie back to back, each Marshal.SizeOf bytes
                // long, with two 32-bit integers at offsets 0 and 4 and code text starting at
                // offset 8.
                rs = DirSrvCDLL.DS_GetTemplatePermissions(id, ref n, _dirsrvclient.SessionHandle);
                ps = rs;
                if (n > 0)
                {
                    _perm = new DirSrvCDLL.DSC_PERM_STRUCT[n];
                    int size = Marshal.SizeOf(_perm[0]);
                    byte[] bts = new byte[256];
                    for (uint i = 0; i < n; i++)
                    {
                        _perm[i].ObjectType = Convert.ToUInt32(Marshal.ReadInt32(rs, poffset));
                        _perm[i].ObjectSubType = Convert.ToUInt32(Marshal.ReadInt32(rs, poffset + 4));
                        c = 0;
                        // Scans a fixed 50 bytes and keeps in c the index of the first zero byte
                        // at position 1 or later. The code is the bytes before that index, decoded
                        // with Encoding.Default. If no such zero exists, c stays 0 and Code is
                        // empty.
                        for (int j = 0; j < 50; j++)
                        {
                            bts[j] = Marshal.ReadByte(rs, j + poffset + 8);
                            if (bts[j] == 0x0 && c == 0)
                            {
                                c = j;
                            }
                        }
                        _perm[i].Code = System.Text.Encoding.Default.GetString(bts, 0, c);
                        poffset = poffset + size;
                    }
                }
            }
        }
        catch
        {
            _perm = null;
        }
    }

    #endregion
}
