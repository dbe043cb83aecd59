/*
 * Pairs a user id with a users list that starts empty, not null.
 */
using System.Collections.Generic;

namespace Evsano.API.DTO.Client
{
	public class RenameUsersConfigDTO
	{
		public int UserId { get; set; }

		public List<RenameUsersDTO> Users { get; set; } = new List<RenameUsersDTO>();
	}
}
