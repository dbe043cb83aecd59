/*
 * Cadence modes; values start at 1, so 0 names no member.
 */
namespace Torrira.Telephony.Dashboard.Core.Enums
{
    public enum CadenceType
	{
		Automatic = 1,
		Manual = 2,
	}

}
