/*
 * Works out which file an import task should read, and fixes up the stored file names. UnzipFile
 * passes the source path through unchanged unless the file is a zip archive handled by the
 * CommandCenter adaptor. In that case it extracts the archive, deletes it, and points the import
 * task configuration at the extracted XML, saving that configuration for real tasks. FixFileNames
 * strips folders from the names stored on a task, and GetDtsTypeFileExtensions lists the file
 * extensions accepted for each DTS type.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using Torrira.Business.Compression;
using CommandCenter.WebAPI.Converters;
using Torrira.DTS.Adaptor;
using Task = CommandCenter.API.Definition.Task;
using CommandCenter.API.Definition.Importation;
using CommandCenter.API.Enums;
using Torrira.Data;
using Torrira.Resources.ResourceManager;
using Torrira.Service;
using Torrira.Common.String;
using Evsano.Framework.Configuration;

namespace CommandCenter.WebAPI.Helpers {
	public class ImportationHelper {
		public static string UnzipFile(int projectId, Guid taskId, string taskName, string adaptorName,
			string sourcePath, string sourceFileName,
			ImportTaskConfigurationDTO importTaskConfigurationDto, DTSBaseImportTaskConfiguration remoteTaskConfiguration) {
			var sourceFullFileName = Path.Combine(sourcePath, sourceFileName);
			// The extension check ignores case, so "Data.ZIP" is expanded too; any other adaptor
			// or extension gets back the combined path untouched.
			if (adaptorName != "TORRIRA.DTS.ADAPTOR.COMMANDCENTER"
				|| !sourceFileName.ToLower().EndsWith(".zip")) {
				return sourceFullFileName;
			}

			// Files are extracted next to the archive; if extraction yields nothing, the archive
			// stays in place and its own path is returned.
			var result = FileCompression.ExtractArchive(sourceFullFileName, Path.GetDirectoryName(sourceFullFileName));
			if (result.Count <= 0) {
				return sourceFullFileName;
			}

			File.Delete(sourceFullFileName);

			// we need to update the task config
			if (importTaskConfigurationDto == null) {
				// When no DTO is supplied, one is built from the remote configuration in the
				// user's time zone, so remoteTaskConfiguration must be non-null on this path.
				importTaskConfigurationDto =
					ImportTaskConfigurationConverter.ConvertForXml(
						ImportTaskConfigurationConverter.Convert(remoteTaskConfiguration),
						remoteTaskConfiguration.UserTimeZone);
			}

			// Picks the first extracted XML whose path lacks "_structure", e.g. from "data.xml"
			// and "data_structure.xml" it picks "data.xml", and SourceFilesNames becomes
			// "data.xml,data_structure.xml".
			importTaskConfigurationDto.SourceFile =
				Path.GetFileName(result.DefaultIfEmpty(string.Empty)
					.FirstOrDefault(x => x.IndexOf("_structure") == -1
										 && x.ToLower().EndsWith(".xml")));

			importTaskConfigurationDto.SourceFilesNames = string.Join(",", result.Select(x => {
				x = Path.GetFileName(x);
				return x;
			}).ToList());

			importTaskConfigurationDto.FileServerPath = sourcePath;
			importTaskConfigurationDto.TaskId = taskId;
			importTaskConfigurationDto.TaskName = taskName;
			remoteTaskConfiguration.FileServerPath = sourcePath;
			// The returned path now names the chosen XML in sourcePath instead of the deleted
			// archive.
			sourceFullFileName = Path.Combine(importTaskConfigurationDto.FileServerPath,
				importTaskConfigurationDto.SourceFile);
			// Guid.Empty means there is no task to save against, so the updated configuration is
			// only returned, not persisted.
			if (taskId != Guid.Empty) {
				DtsServiceHelper.Instance.SaveImportTaskConfig(taskId, taskName, adaptorName,
					remoteTaskConfiguration,
					importTaskConfigurationDto, true);
			}

			return sourceFullFileName;
		}

		public static void FixFileNames(Task task) {
			// SourceFilesNames must be non-null, because each comma-separated entry is reduced to
			// its bare file name.
			task.SourceFileName = Path.GetFileName(task.SourceFileName);
			task.ImportTaskConfiguration.SourceFile = task.SourceFileName;
			task.ImportTaskConfiguration.SourceFilesNames =
				string.Join(",", task.ImportTaskConfiguration.SourceFilesNames.Split(',').Select(x => {
					x = Path.GetFileName(x);
					return x;
				}).ToList());
		}

		/// <summary>
		/// Returns a comma-separated list; Auto merges the other formats, and any unlisted type
		/// yields an empty string.
		/// </summary>
		public static string GetDtsTypeFileExtensions(DtsTypes dtsType) {
			var extensions = string.Empty;

			switch (dtsType) {
				case DtsTypes.Access:
					extensions = ".mdb";
					break;
				case DtsTypes.ASCIIXML:
					extensions = ".xml";
					break;
				case DtsTypes.CSVDelimited:
					extensions = ".csv,.txt";
					break;
				case DtsTypes.FixedLength:
					extensions = ".txt";
					break;
				case DtsTypes.NetOpinionXML:
					extensions = ".xml";
					break;
				case DtsTypes.Auto:
					extensions = ".mdb,.xml,.txt,.csv";
					break;
			}

			return extensions;
		}
	}
}
