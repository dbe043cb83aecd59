/*
 * Holds a user token's Guid selector, validator bytes, user and expiry.
 */
using System;

namespace Evsano.API.DTO
{
    public class UserTokenDTO
    {
        public Guid Selector { get; set; }

        public byte[] Validator { get; set; }

        public int UserId { get; set; }

        public DateTime ExpirationDate { get; set; }
    }
}
