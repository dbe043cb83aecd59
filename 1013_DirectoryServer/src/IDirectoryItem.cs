/*
 * Contract for one node of the directory tree, bound to a fixed COM GUID: an id and parent id as
 * uints, a name, an int type and a status of the client's ObjectStatus type, plus data held per
 * page and addressed by a uint page kind. The kinds present on an item can be counted, read back
 * by int index or tested with HasKind. SetItemDesc and SetPages take a DirSrvCDLL item structure
 * and a page DataTable, and Save reports success as a bool.
 */
using System.Data;
using System.Runtime.InteropServices;
using Torrira.Common.Collections;

namespace DirectoryServer
{
    [Guid("C4BD1D30-0721-493a-B003-7BF81B7C9F03")]
    public interface IDirectoryItem
    {
        uint ID { get; }

        uint ParentID { get; }

        string Name { get; }

        int Type { get; }

        DirectoryServerClient.ObjectStatus Status { get; }

        int GetKindCount { get; }

        string GetPage(uint pagekind);

        ISortedListEx GetPageProperties(uint pagekind);

        string GetPagePropertyValue(uint pagekind, string property, string defaultvalue);

        uint GetPageState(uint pagekind);

        uint GetPageType(uint kind);

        uint GetKind(int index);

        bool HasKind(uint kind);

        bool Save();

        string GetFullPathName();

        void SetItemDesc(DirSrvCDLL.DSC_ITEM_STRUCT _itemDesc);

        void SetPages(DataTable _dtPages);
    }
}
