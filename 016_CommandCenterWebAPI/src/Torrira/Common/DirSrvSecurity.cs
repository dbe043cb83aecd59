using System;
using System.Runtime.InteropServices;
using DirectoryServer;
using Torrira.Service;
using Torrira.USM;

namespace Torrira.Common.DirSrvSecurity
{
    /// <summary>
    /// The Directory Server side of the Command Center's security checks for one signed-in
    /// client: its rights on an object and its creation rights (from the directory), and the USM
    /// hierarchy of an object ("TYPE,key,PARENT_TYPE,key,...", nearest first, as the reporting
    /// objects build theirs), which the USM role checks take.
    /// </summary>
    public class DirSrvSecurity
    {
        private readonly DirectoryServerClient client;

        public DirSrvSecurity(DirectoryServerClient client)
        {
            this.client = client;
        }

        public bool UserHasRightForObject(uint objectId, string permission)
        {
            return client.UserHasRightForObject(objectId, permission);
        }

        /// <summary>True when the user's creation rights name the item type.</summary>
        public bool CanCreateObjectType(uint objectType)
        {
            uint count = 0;
            IntPtr rights = DirSrvCDLL.DS_GetUserCreationRights(ref count, client.SessionHandle);
            int size = Marshal.SizeOf(default(DirSrvCDLL.DSC_PERM_STRUCT));
            for (int i = 0; i < count; i++)
            {
                // A right: its code, then the item type it lets the user create.
                if ((uint)Marshal.ReadInt32(rights, i * size + 4) == objectType)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The USM hierarchy of the object, null when the object is not found or is of no USM
        /// object type. Its parents come from the USM hierarchy of the Command Center objects.
        /// </summary>
        public string GetUSMHierarchy(uint objectId)
        {
            DirectoryItem item = client.GetItem(objectId);
            string objectType = item == null || item.ID == 0 ? null : GetUSMObjectType(item);
            if (objectType == null)
            {
                return null;
            }

            string hierarchy = string.Format("{0},{1}", objectType, objectId);
            var upper = new CCHierarchy(ConfigService.Instance.GetString("UsmDB"), ConfigService.Instance.GetString("ReportingDB"));
            for (var nodes = upper.GetUpperHierarchy(objectType, objectId.ToString()); nodes != null && nodes.Length > 0; nodes = nodes[0].Parents)
            {
                hierarchy += string.Format(",{0},{1}", nodes[0].ObjectType, nodes[0].ObjectKey);
            }
            return hierarchy;
        }

        /// <summary>
        /// The USM object type of a directory item, from its item type and page kinds, by the rules
        /// the USM hierarchy of the Command Center objects applies to its objects.
        /// </summary>
        private static string GetUSMObjectType(DirectoryItem item)
        {
            if (item.Type == (int)DirSrvCDLL.VXD_ITEM_COMPANY)
            {
                return "CONTEXT";
            }
            uint[] kinds = item.GetKindList() ?? new uint[0];
            uint kind = 0;
            if (kinds.Length == 0)
            {
                kind = item.Type == 4 ? 10020u : (item.Type == 5 || item.Type == 10 ? 10009u : 0u);
            }
            else if (kinds.Length == 1)
            {
                kind = kinds[0];
            }
            else
            {
                foreach (uint k in kinds)
                {
                    if ((item.Type == 1 && (k == 12000 || k == 12001)) || (item.Type == 2 && k > 1000 && k < 1007))
                    {
                        kind = 12000;
                        break;
                    }
                    if (k == 10009 && item.Type == 5)
                    {
                        kind = 10009;
                        break;
                    }
                }
            }

            switch (kind)
            {
                case 11001:
                case 12001: return "PROJECT_CTNR";
                case 11002: return "USERS_CTNR";
                case 11005: return "QUESTIONNAIRE_CTNR";
                case 11010: return "SETTINGS_CTNR";
                case 11012: return "PHONE_TEMPLATE_CTNR";
                case 12000: return "PROJECT";
                case 10009: return item.Type == 5 ? "USERS_CTNR" : (item.Type == 10 ? "SCHEDULE_CTNR" : null);
                case 10010: return "STORE";
                case 10014: return "QUESTIONNAIRE";
                case 10015: return "PHONE_TEMPLATE";
                case 10020: return "USER";
                case 10002:
                case 10022: return "MACHINE";
                case 10007: return "MACHINE_CTNR";
                default: return null;
            }
        }
    }
}
