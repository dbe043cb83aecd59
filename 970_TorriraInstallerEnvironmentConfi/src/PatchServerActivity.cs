/*
 * Value object for one patch activity on a server. It holds the activity, package, package-patch,
 * sequence and patch numbers plus the server GUID and address. Equality and hashing cover all
 * seven fields, so two records count as the same only when every field matches.
 */
using System;

namespace Torrira.Installer.EnvironmentConfig
{
	public class PatchServerActivity: IEquatable<PatchServerActivity>
	{
		public int patchActivityId = -1;
		public int packageId = -1;
		public int packagePatchId = -1;
		public int patchSequence = -1;
		public int patchNumber = -1;
		public Guid serverGuid;
		public string serverAddress;

		public PatchServerActivity(int _patchActivityId, int _packageId, int _packagePatchId, int _patchSequence, int _patchNumber, Guid _serverGuid, string _serverAddress)
		{
			patchActivityId = _patchActivityId;
			packageId = _packageId;
			packagePatchId = _packagePatchId;
			patchSequence = _patchSequence;
			patchNumber = _patchNumber;
			serverGuid = _serverGuid;
			serverAddress = _serverAddress;
		}

		public override int GetHashCode()
		{
			// The fields are joined with "|" into one string, and that string's hash is used, e.g.
			// "5|2|9|1|3|<guid>|host". Guid.ToString writes the GUID in its hyphenated form.
			return (patchActivityId.ToString() + "|" + 
				packageId.ToString() + "|" +
				packagePatchId.ToString() + "|" +
				patchSequence.ToString() + "|" +
				patchNumber.ToString() + "|" +
				serverGuid.ToString() + "|" +
				serverAddress).GetHashCode();
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as PatchServerActivity);
		}
		public bool Equals(PatchServerActivity obj)
		{
			return obj != null && obj.patchActivityId == patchActivityId && obj.packageId == packageId && obj.packagePatchId == packagePatchId && obj.patchSequence == patchSequence
				&& obj.patchNumber == patchNumber && obj.serverGuid == serverGuid && obj.serverAddress == serverAddress;
		}
	}
}
