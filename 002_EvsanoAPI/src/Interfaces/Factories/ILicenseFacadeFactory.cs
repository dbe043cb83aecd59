/*
 * Abstracts how an ILicenseFacade is made, so callers obtain one through Create.
 */
namespace Evsano.API.Interfaces.Factories
{
    using Data.Facades.Licensing;

    public interface ILicenseFacadeFactory
    {
        ILicenseFacade Create();
    }
}
