/*
 * Marks an object that exposes one read-only IQuestion.
 */
using Evsano.API.Entities;

namespace Evsano.API
{
    public interface IHasQuestion
    {
        IQuestion Question { get; }
    }
}
