/*
 * Represents one patch as it is listed for selection and install: its version, number, name and
 * date, its install record, a prerequisite text and whether it is revoked. Selected is a settable
 * flag kept beside the data, and the constructor takes and assigns every field.
 */
using System;

namespace Torrira.Installer.EnvironmentConfig
{
    public class PatchValue
    {
        private int id = -1;
        public int Id { get { return id; } set { id = value; } }
        private string version = "";
        public string Version { get { return version; } set { version = value; } }
        private int patchNumber = -1;
        public int PatchNumber { get { return patchNumber; } set { patchNumber = value; } }
        private bool selected;
        public bool Selected { get { return selected; } set { selected = value; } }
        private string patchName = "";
        public string PatchName { get { return patchName; } set { patchName = value; } }
        /// <summary>
        /// PatchDate and InstallDate are nullable, so a date that was never recorded is null rather
        /// than a default DateTime.
        /// </summary>
        private DateTime? patchDate;
        public DateTime? PatchDate { get { return patchDate; } set { patchDate = value; } }
        private int installId = -1;
        public int InstallId { get { return installId; } set { installId = value; } }
        private DateTime? installDate;
        public DateTime? InstallDate { get { return installDate; } set { installDate = value; } }
        private string installState = "";
        public string InstallState { get { return installState; } set { installState = value; } }
        /// <summary>
        /// Prerequisite is a plain string; nothing here parses it or checks it against other
        /// patches.
        /// </summary>
        private string prerequisite = "";
        public string Prerequisite { get { return prerequisite; } set { prerequisite = value; } }

        private bool revoked;
        public bool Revoked { get { return revoked; } set { revoked = value; } }
        /// <summary>
        /// The eleven arguments map one-to-one onto the fields in declaration order; the tenth
        /// fills Prerequisite and the last fills Revoked.
        /// </summary>
        public PatchValue(int _id, string _version, int _patchNumber, bool _selected, string _patchName, DateTime? _patchDate, 
            int _installId, DateTime? _installDate, string _installState, string _prerequitise,bool _revoked)
        {
            id = _id;
            version = _version;
            patchNumber = _patchNumber;
            selected = _selected;
            patchName = _patchName;
            patchDate = _patchDate;         
            installId = _installId;
            installDate = _installDate;
            installState = _installState;
            prerequisite = _prerequitise;
            revoked = _revoked;
        }
    }
}
