/*
 * Adds Invalidate, a forced reload, to the read contract.
 */
namespace Torrira.Configuration
{
    public interface IConfigService: IConfiguration
    {
        void Invalidate();
    }
}
