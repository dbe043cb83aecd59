/*
 * Panel rights as single [Flags] bits, one per member; values are explicit, so ExportPanelist's
 * 0x800 sits above the sample bits 0x100 to 0x400 though declared before them.
 */
using System;

namespace Evsano.API.Enums.Security
{
    [Flags]
    public enum PanelPermissionFlags
    {
        View = 0x1,
        Modify = 0x2,
        Delete = 0x4,
        ViewPanelist = 0x10,
        ModifyPanelist = 0x20,
        DeletePanelist = 0x40,
        ModifyPointsTransactionsPanelist = 0x80,
        ExportPanelist = 0x800,
        ViewSample = 0x100,
        ModifySample = 0x200,
        DeleteSample = 0x400,
        ImportPanelist = 0x1000,
        ValidateImport = 0x2000,
        CommitImport = 0x4000,
        DeleteImport = 0x8000,
    }
}
