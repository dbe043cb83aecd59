/*
 * Paging parameters bound from the query string; PageStart defaults to 0 and PageLength to 10
 * through its initializer, with validation limiting a page to 1–100 items.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Web.Http;

namespace Evsano.API.WebAPI.Definition
{
    [FromUri]
    [DataContract]
    public class PageFilter
    {
        [DataMember]
        [DefaultValue(0)]
        [Range(0,int.MaxValue)]
        public int PageStart { get; set; }
        [DataMember]
        [DefaultValue(10)]
        [Range(1,100)]
        public int PageLength { get; set; } = 10;
    }
}
