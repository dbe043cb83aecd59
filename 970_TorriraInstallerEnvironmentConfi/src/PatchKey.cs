/*
 * Composite key for a patch, identified by its version string plus its patch number.
 */
using System;

namespace Torrira.Installer.EnvironmentConfig
{
	public class PatchKey: IEquatable<PatchKey>
	{
		public string version;
		public int patchNumber = -1;

		public PatchKey(string _version, int _patchNumber)
		{
			version = _version;
			patchNumber = _patchNumber;
		}

		public override int GetHashCode()
		{
			return (version + "|" + patchNumber.ToString()).GetHashCode();
		}
		public override bool Equals(object obj)
		{
			// An argument of any other type, or null, becomes null through the cast and so
			// compares unequal.
			return Equals(obj as PatchKey);
		}
		public bool Equals(PatchKey obj)
		{
			return obj != null && obj.version == version && obj.patchNumber == patchNumber;
		}
	}
}
