/*
 * Lists the system name of each AWS region endpoint the SDK defines, through the IAwsService
 * contract.
 */
using Amazon;
using System.Collections.Generic;
using System.Linq;
using Torrira.Integrations.Amazon.Interfaces;

namespace Torrira.Integrations.Amazon
{
    public class AwsService : IAwsService
    {
        public IEnumerable<string> GetRegions()
        {
            // Select is lazy, so the names are produced only when the caller enumerates the
            // result.
            return RegionEndpoint.EnumerableAllRegions.Select(region => region.SystemName);
        }
    }
}
