/*
 * Generic one-way conversion from a source type to a destination type.
 */
namespace Torrira.Telephony.Dashboard.Core.Interfaces
{
    public interface IMapper<TSource, TDestination>
    {
        TDestination Map(TSource source);
    }
}
