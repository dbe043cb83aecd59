/*
 * Pairs a user id with a users list that starts empty, not null.
 */
using System.Collections.Generic;

namespace Evsano.API.DTO.Client
{
	public class DeleteUsersConfigDTO
	{
		public int UserId { get; set; }

		public List<DeleteUsersDTO> Users { get; set; } = new List<DeleteUsersDTO>();
	}
}
