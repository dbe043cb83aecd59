/*
 * Chooses a repository: with saasMode true it uses SQL Server, otherwise it reads CSV files from
 * an embedded zip.
 */
using Torrira.DeviceDetection.Core.Interfaces;

namespace Torrira.DeviceDetection.Services.Data
{
	public static class DeviceDataFactory
	{
        public static IDeviceRepository Create(bool saasMode)
        {
            return saasMode ?(IDeviceRepository) new Torrira.DeviceDetection.Data.Repository.Database.DeviceRepository() : new Torrira.DeviceDetection.Data.Repository.Internal.DeviceRepository();
        }
	}
}
