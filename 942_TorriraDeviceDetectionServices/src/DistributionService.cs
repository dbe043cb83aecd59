/*
 * Exports the repository's devices, browsers, operating systems and user agents as four CSV
 * entries of one zip archive built in memory. The archive is written to a fixed file name under
 * filePath and its bytes are also returned. Fields are wrapped in double quotes, except the type
 * and priority numbers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

using Torrira.DeviceDetection.Core.Interfaces;

namespace Torrira.DeviceDetection.Services
{
public class DistributionService
{
	private IDeviceRepository deviceRepository;

	public DistributionService(IDeviceRepository repository)
	{
		this.deviceRepository = repository;
	}

	public byte[] PackageData(string filePath)
	{
		// The directory and file name are joined with a backslash.
		var fnOut = string.Format("{0}\\{1}", filePath, "Torrira.DeviceDetection.Data.Internal.dds.zip");

		using (var stream = new MemoryStream())
		{
			// leaveOpen is true so the memory stream survives disposing the archive; disposing it
			// writes the zip's central directory, which must happen before the bytes are copied
			// out.
			using (var archive = new ZipArchive(stream, ZipArchiveMode.Create, true))
			{
				WriteDevices(archive);
				WriteBrowsers(archive);
				WriteOperatingSystems(archive);
				WriteUserAgents(archive);
			}

			using (var file = new FileStream(fnOut, FileMode.Create))
			{
				// Writing the archive leaves the position at the end, so it is rewound before
				// copying to the file.
				stream.Seek(0, SeekOrigin.Begin);
				stream.CopyTo(file);
			}

			stream.Seek(0, SeekOrigin.Begin);
			return stream.ToArray();
		}
	}

	private void WriteDevices(ZipArchive archive)
	{
		var devices = deviceRepository.GetDevices();
		using (var writer = new StreamWriter(archive.CreateEntry("dds_device.csv").Open()))
		{
			foreach (var item in devices)
			{
				// Columns are Id, Type, brand, model, OS name, OS version and Priority.
				writer.WriteLine(string.Format("\"{0}\",{1},\"{2}\",\"{3}\",\"{4}\",\"{5}\",{6}",
																		item.Id,
																		item.Type,
																		item.BrandName,
																		Esc(item.ModelName),
																		item.OsName,
																		item.OsVersion,
																		item.Priority));
			}
		}
	}

	private void WriteBrowsers(ZipArchive archive)
	{
		var browsers = deviceRepository.GetBrowsers();
		using (var writer = new StreamWriter(archive.CreateEntry("dds_browser_version_family.csv").Open()))
		{
			foreach (var item in browsers)
			{
				// Each regex is written as its pattern text via ToString.
				writer.WriteLine(string.Format("\"{0}\",\"{1}\",\"{2}\",{3}",
																		item.Name,
																		item.Version,
																		item.DetectionRegex.ToString(),
																		item.Priority));
			}
		}
	}

	private void WriteOperatingSystems(ZipArchive archive)
	{
		var oss = deviceRepository.GetOperatingSystems();
		using (var writer = new StreamWriter(archive.CreateEntry("dds_os_version_family.csv").Open()))
		{
			foreach (var item in oss)
			{
				// Version comes before Name in this file's column order.
				writer.WriteLine(string.Format("\"{0}\",\"{1}\",\"{2}\",\"{3}\",{4}",
																		item.Version,
																		item.Name,
																		item.CommonName,
																		item.DetectionRegex.ToString(),
																		item.Priority));
			}
		}
	}

	private void WriteUserAgents(ZipArchive archive)
	{
		var uas = deviceRepository.GetUserAgents();

		using (var writer = new StreamWriter(archive.CreateEntry("dds_user_agent.csv").Open()))
		{
			foreach (var item in uas)
			{
				// Columns are header, OS name, OS version, browser name, browser version and
				// device name.
				writer.WriteLine("\"" + Esc(item.RequestHeader) + "\",\"" + item.OsName + "\",\"" + item.OsVersion + "\",\"" + item.BrowserName + "\",\"" + item.BrowserVersion + "\",\"" + item.DeviceName + "\"");
			}
		}
	}

	/// <summary>
	/// Doubles each quote in the CSV style, so a"b becomes a""b.
	/// </summary>
	private string Esc(string value)
	{
		return value.Replace("\"", "\"\"");
	}
}
}
