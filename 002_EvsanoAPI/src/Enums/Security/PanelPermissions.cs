/*
 * Panel rights built from PanelPermissionFlags: most members copy one bit, while the import
 * members chain by addition so each later step includes the earlier ones.
 */
using System;

namespace Evsano.API.Enums.Security
{
    [Flags]
    public enum PanelPermissions
    {
        View = (int)PanelPermissionFlags.View,
        Modify = (int)PanelPermissionFlags.Modify,
        ViewPanelist = (int)PanelPermissionFlags.ViewPanelist,
        ModifyPanelist = (int)PanelPermissionFlags.ModifyPanelist,
        DeletePanelist = (int)PanelPermissionFlags.DeletePanelist,
        ModifyPointsTransactionsPanelist = (int)PanelPermissionFlags.ModifyPointsTransactionsPanelist,
        ExportPanelist = (int)PanelPermissionFlags.ExportPanelist,
        ViewSample = (int)PanelPermissionFlags.ViewSample,
        ModifySample = (int)PanelPermissionFlags.ModifySample,
        DeleteSample = (int)PanelPermissionFlags.DeleteSample,
        ImportPanelist = (int)PanelPermissionFlags.ImportPanelist,
        /// <summary>
        /// 0x1000 + 0x2000 = 0x3000, so ValidateImport includes ImportPanelist; addition acts as OR
        /// only because the two bits differ.
        /// </summary>
        ValidateImport = ImportPanelist + (int)PanelPermissionFlags.ValidateImport,
        /// <summary>
        /// 0x3000 + 0x4000 = 0x7000: commit carries both import and validate bits.
        /// </summary>
        CommitImport = ValidateImport + (int)PanelPermissionFlags.CommitImport,
        DeleteImport = (int)PanelPermissionFlags.DeleteImport,
        /// <summary>
        /// All comes to 0xFFF1, every bit of the listed members, so it lacks Modify's 0x2;
        /// PanelPermissionFlags.Delete has no member in this enum.
        /// </summary>
        All = View | ViewPanelist | ModifyPanelist | DeletePanelist | ModifyPointsTransactionsPanelist | ExportPanelist | ViewSample | ModifySample | DeleteSample | ImportPanelist | ValidateImport | CommitImport | DeleteImport,
    }
}
