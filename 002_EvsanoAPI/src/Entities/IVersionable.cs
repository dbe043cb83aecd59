/*
 * Declares nullable creation and last-modification fields: who as an int and when as a DateTime.
 */
namespace Evsano.API.Entities
{
    using System;

    public interface IVersionable
    {
        DateTime? CreationDate { get; set; }
        int? CreatedBy { get; set; }
        DateTime? LastModificationDate { get; set; }
        int? LastModifiedBy { get; set; }
    }
}
