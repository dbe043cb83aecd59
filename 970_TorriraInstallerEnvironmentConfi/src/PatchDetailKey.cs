/*
 * Composite key for a patch detail, matched on version, patch number, server id and module name
 * together, for use in dictionaries and sets.
 */
using System;

namespace Torrira.Installer.EnvironmentConfig
{
	public class PatchDetailKey : IEquatable<PatchDetailKey>
	{
		public string version;
		public int patchNumber = -1;
		public int serverId = -1;
		public string moduleName;

		public PatchDetailKey(string  _version, int _patchNumber, int _serverId, string _moduleName)
		{
			version = _version;
			patchNumber = _patchNumber;
			serverId = _serverId;
			moduleName = _moduleName;
		}

		public override int GetHashCode()
		{
			// For version "2.1", patch 4, server 7 and module "Core" this hashes the string
			// "2.1|4|7|Core". A null string adds nothing to the text, just like an empty one, but
			// Equals still tells the two apart.
			return (version + "|" + patchNumber.ToString() + "|" + serverId.ToString() + "|" + moduleName).GetHashCode();
		}
		public override bool Equals(object obj)
		{
			return Equals(obj as PatchDetailKey);
		}
		public bool Equals(PatchDetailKey obj)
		{
			return obj != null && obj.version == version && obj.patchNumber == patchNumber && obj.serverId == serverId && obj.moduleName == moduleName;
		}
	}
}
