/*
 * Declares the contract for getting the available AWS region names as strings.
 */
using System.Collections.Generic;

namespace Torrira.Integrations.Amazon.Interfaces
{
    public interface IAwsService
    {
        IEnumerable<string> GetRegions();
    }
}
