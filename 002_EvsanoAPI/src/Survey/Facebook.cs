/*
 * Carries a Facebook user profile and a post's timestamps, message and like count as plain
 * settable properties.
 */
using System;

namespace Evsano.API.Survey
{
	public class FacebookProfile
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string UserName { get; set; }
        public string Picture { get; set; }
    }

    public class FacebookPostDTO
    {
        public DateTime CreatedAt { get; set; }
        public DateTime ModifiedAt { get; set; }
        public string Message { get; set; }
        public long Likes { get; set; }
    }
}
