/*
 * Decides whether an uploaded file is accepted. It checks the name's ending against a configured
 * reject list and then against the question's accept list. It then checks the size against the
 * smallest of the question, configuration and license limits, and finally against the license's
 * remaining storage space. Validate and ValidateSize short-circuit, so a file that fails the type
 * check never reaches the license checks.
 */
using System;
using System.Linq;
using System.Text;
using Evsano.API.Enums.Client;
using Evsano.API.SurveyEngine;
using Evsano.Data.Licensing;
using Evsano.Framework.Configuration;

namespace Evsano.Data
{
	public class FileUploadValidator : IFileUploadValidator
	{
		public int SurveyId { get; set; }

		public string QuestionAcceptedTypes { get; set; }

		public int QuestionMaxFileSize { get; set; }

		public bool Validate(FileUploadInfo fileInfo)
		{
			return ValidateType(fileInfo) && ValidateSize(fileInfo);
		}

		public bool ValidateType(FileUploadInfo fileInfo)
		{
			var res = true;
			
			// validate against rejected types ...
			var rejectedTypes = (ConfigManager.ApplicationConfig.GetString("FileUploadRejectedTypes") ?? string.Empty).Split(new[] { ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (rejectedTypes != null && rejectedTypes.Length > 0)
			{
				// Entries are split on comma, semicolon or space, and blanks are dropped. Each
				// entry is matched as a case-insensitive suffix of the trimmed name, so ".exe"
				// rejects "setup.EXE ".
				res = !rejectedTypes.Any(x => fileInfo.FileName.Trim().EndsWith(x, StringComparison.CurrentCultureIgnoreCase));
			}

			// ... followed by accepted types
			if (res)
			{
				// The accept list is read only when the name was not rejected. A null or empty
				// list accepts every name that was not rejected.
				var acceptedTypes = (QuestionAcceptedTypes ?? string.Empty).Split(new[] { ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries);
				if (acceptedTypes != null && acceptedTypes.Length > 0)
				{
					res = acceptedTypes.Any(x => fileInfo.FileName.Trim().EndsWith(x, StringComparison.CurrentCultureIgnoreCase));
				}
			}

			return res;
		}

		public bool ValidateSize(FileUploadInfo fileInfo)
		{
			return ValidateMaxFileSize(fileInfo) && ValidateFileStorageSpace(fileInfo);
		}

		public bool ValidateMaxFileSize(FileUploadInfo fileInfo)
		{
			var maxFileSize = GetMaxFileSize();
			// A limit of zero or less means unlimited; otherwise the size in KB must not exceed
			// it.
			return (maxFileSize <= 0 || fileInfo.SizeKB <= maxFileSize);
		}

		public bool ValidateFileStorageSpace(FileUploadInfo fileInfo)
		{
			var license = DataContext.Current.License;
			// The size is rounded to whole MB before the license check. Without a license the
			// check passes.
			return license?.Check(LicenseCounterType.FileStorageSpace, (int)Math.Round(fileInfo.SizeMB), 0) ?? true;
		}

		public void SendFileStorageLicenseNotification()
		{
			DataContext.Current.License.SendNotifications(LicenseCounterType.FileStorageSpace, 0);
		}

		public int GetMaxFileSize()
		{
			CounterValue counter = DataContext.Current.License?.GetMaxValue(LicenseCounterType.FileStorageMaxSize);
			var configSetting = ConfigManager.ApplicationConfig.GetInt("FileUploadMaxSize", 51200); // 50MB

			// Example: with the default 51200 and a counter value of 20, the limit is min(51200,
			// 20480) = 20480. A question limit of 10000 would then lower it to 10000 at the
			// return.
			var licenseSetting = (counter == null || counter.IsUnlimited) ? configSetting : Math.Min(configSetting, counter.Value * 1024);

			return (QuestionMaxFileSize > 0) ? Math.Min(QuestionMaxFileSize, licenseSetting) : licenseSetting;
		}
	}
}
