/*
 * Maps Twitter status JSON onto properties using Newtonsoft attributes that bind the API's
 * snake_case field names to the properties.
 */
using System;
using Newtonsoft.Json;

namespace Evsano.API.Survey
{
    public class TwitterStatusDTO
    {
        [JsonProperty(PropertyName = "id")]
        public String Id { get; set; }

        [JsonProperty(PropertyName = "text")]
        public String Text { get; set; }

        [JsonProperty(PropertyName = "retweet_count")]
        public Int32 RetweetCount { get; set; }

        [JsonProperty(PropertyName = "favorite_count")]
        public Int32 FavoriteCount { get; set; }

        /// <summary>
        /// The created_at text is converted to DateTime by the serializer's own date handling.
        /// </summary>
        [JsonProperty(PropertyName = "created_at")]
        public DateTime CreatedAt { get; set; }
    }
}
