using Evsano.API.Enums.Client;
using System;



namespace Evsano.API.DTO.Licenses
{
	/// <summary>
	/// This data class will contains info of process license recalculation task
	/// </summary>
	[Serializable]
	public class LicenseTaskDTO
	{
		/// <summary>
		/// Kept public and empty so serializers can create the object before setting properties.
		/// </summary>
		public LicenseTaskDTO() : base()
		{ }


		/// <summary>
		/// Chains to the parameterless constructor, which the class also needs for serialisation.
		/// </summary>
		public LicenseTaskDTO(int clientId, LicenseCounterType type) : this()
		{
			ClientId = clientId;
			Type = type;
		}

		public int ClientId { get; set; }

		/// <summary>
		/// Type of license to count
		/// </summary>
		public LicenseCounterType Type { get; set; }
	}

}
