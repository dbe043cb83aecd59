/*
 * A licence id with its remaining days and an expired flag.
 */
namespace Evsano.API.DTO.Licenses
{
	public class LicenceExpirationDTO
	{
		public int LicenceId { get; set; }

		public int DaysRemaining { get; set; }

		public bool IsExpired { get; set; }
	}
}
