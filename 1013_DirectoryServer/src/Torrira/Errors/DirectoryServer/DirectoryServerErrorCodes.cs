/*
 * Lists the directory server error codes, mostly written in hex: 0x3E8–0x3F4 are 1000–1012,
 * 0x7D0–0x7D5 are 2000–2005, 0x2328–0x2329 are 9000–9001, and 0x270F is 9999.
 */
namespace Torrira.Errors.DirectoryServer
{
    /// <summary>
    /// Any int can be cast to this enum, even one not listed, so a switch over it needs a default
    /// case.
    /// </summary>
    public enum DirectoryServerErrorCodes
    {
        DSC_ER_NO_ERROR = 0,
        DSC_ER_PWD_EXPIRED = 30,
        DSC_ER_SERVER_NOT_FOUND = 0x3E8,
        DSC_ER_ITEM_NOT_FOUND = 0x3E9,
        DSC_ER_PARENT_ITEM_NOT_FOUND = 0x3EA,
        DSC_ER_CLIENT_NOT_FOUND = 0x3EB,
        DSC_ER_UNKNOWN_ITEM_TYPE = 0x3EC,
        DSC_ER_RFU_2 = 0x3ED,
        DSC_ER_RFU_3 = 0x3EE,
        DSC_ER_FIELD_NAME_NOT_FOUND = 0x3EF,
        DSC_ER_RFU_4 = 0x3F0,
        DSC_ER_PAGE_KIND_ALREADY_EXIST = 0x3F1,
        DSC_ER_FIELD_NAME_DELETE = 0x3F2,
        DSC_ER_NOT_LOG_TO_SERVER = 0x3F3,
        DSC_ER_MULTI_USER_INCOMPATIBLE = 0x3F4,
        InvalidID = 0x7D0,
        ItemNotEmpty = 0x7D1,
        ItemStateError = 0x7D2,
        ItemCreationError = 0x7D3,
        ItemModificationError = 0x7D4,
        ItemDeletionError = 0x7D5,
        ConnectionError = 0x2328,
        DisconnectionError = 0x2329,
        UnknownError = 0x270F
    }
}
