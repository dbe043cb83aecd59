/*
 * Holds the state of a panelist import screen: the user's permissions, the size limit, the
 * uploaded file's identity and name, the column separator, the user, and the import type.
 */
using System;

using Evsano.API.Enums.Panel;

namespace A4Survey.Areas.Panel.ViewModels
{
    public class ImportViewModel
    {
        public ImportViewModel()
        {
            // The separator defaults to a comma until the form supplies another.
            Separator = ',';
        }

        public bool CanReadPII { get; set; }

        public bool CanModify { get; set; }

        public string PanelName { get; set; }

        public bool CanValidateImport { get; set; }

        public bool CanCommitImport { get; set; }

        public bool CanDeleteImport { get; set; }

        public int MaxFileSize { get; set; }

        public Guid FileGuid { get; set; }

        public string FileName { get; set; }

        public char Separator { get; set; }

        public int UserId { get; set; }

        public PanelistImportationType PanelistImportationType { get; set; }
    }
}
