/*
 * Builds export directory paths for a project and lists the files in them. The current layout is
 * base\context_{id}\project_{id}, and its folders are created on demand. The older layout,
 * base\{context name}\{project name}, is only read, as a fallback in GetFiles and IsFileExists.
 * The base directory comes from a config key, exportedFilesDir unless another key is given.
 */
using System;
using System.IO;
using System.Linq;
using System.Web;
using Torrira.DTS.Adaptor;
using Torrira.Service;

namespace CommandCenter.WebAPI
{
    public static class FileHelper
	{

		public static string GetPathFiles(int projectId, string keyNameConfig = "exportedFilesDir")
		{

			var exportFilePath = ConfigService.Instance.GetString(keyNameConfig, "");
			//Recurring path for V8
			uint contextId = Torrira.Service.DirectoryServerService.Instance.GetSystemDirectoryServer().GetParentCompanyId((uint)projectId);
			// With no parent company (id 0), the configured base path is returned unchanged and
			// nothing is created. With base D:\exp, context 3 and project 42, the result is
			// D:\exp\context_3\project_42.
			if (contextId > 0)
			{
				exportFilePath = Path.Combine(exportFilePath, "context_" + contextId);
				//create directory if not exists
				if (!Directory.Exists(exportFilePath))
				{
					Directory.CreateDirectory(exportFilePath);
				}
				exportFilePath = Path.Combine(exportFilePath, "project_" + projectId);
				if (!Directory.Exists(exportFilePath))
				{
					Directory.CreateDirectory(exportFilePath);
				}
			}
			return exportFilePath;
		}

		public static string GetProjectNamePath(int projectId, string keyNameConfig = "exportedFilesDir")
		{
			var exportFilePath = ConfigService.Instance.GetString(keyNameConfig, "");
			DirectoryServer.DirectoryItem itemProject = DirectoryServerService.Instance.GetSystemDirectoryServer().GetItem((uint)projectId);
			if (itemProject != null)
			{
				string contextName = DirectoryServerService.Instance.GetSystemDirectoryServer().GetParentCompanyDesc((uint)itemProject.ID).Name;
				exportFilePath = Path.Combine(exportFilePath, contextName, itemProject.Name);
			}
			return exportFilePath;
		}

		public static FileInfo[] GetFiles(int projectId, string fileName, string keyNameConfig = "exportedFilesDir", bool includeProjectNameFolder =  false)
		{
			var files = GetDirectoryFiles(GetPathFiles(projectId, keyNameConfig), fileName);

			// When includeProjectNameFolder is set, the old folder is searched only if no file
			// name was given or nothing matched. An empty name therefore lists both folders
			// together.
			if (includeProjectNameFolder )
			{
				//fallback to Project Name Folder,
				if (string.IsNullOrEmpty(fileName) || !files.Any())
				{
					//OLD Folder not specific to context (for v7 and previous version)
					files = files.Concat(GetDirectoryFiles(GetProjectNamePath(projectId, keyNameConfig), fileName)).ToArray();
				}
			}

			return files;
		}

		private static FileInfo[] GetDirectoryFiles(string path, string fileName)
		{
			FileInfo[] files = Array.Empty<FileInfo>();
			if (!string.IsNullOrWhiteSpace(path))
			{
				var dir = new DirectoryInfo(path);
				if (dir != null && dir.Exists)
				{
					if (!string.IsNullOrEmpty(fileName))
					{
						// fileName is used as a search pattern, so wildcards such as *.csv are
						// honoured.
						files = dir.GetFiles(fileName);
					}
					else
					{
						files = dir.GetFiles();
					}
				}
			}
			return files;
		}

		public static FileInfo[] GetExtractedFiles(DtsTypes dtsType, string directoryPath, string fileNames)
		{
			var dir = new DirectoryInfo(directoryPath);
			FileInfo[] files = Array.Empty<FileInfo>();
			if (dir.Exists && !string.IsNullOrEmpty(fileNames))
			{
				var prefixes = fileNames.Split(',');
				if (prefixes.Length > 0)
				{
					foreach (var prefix in prefixes)
					{
						// Each comma-separated prefix matches files named prefix.anything; for the
						// SPSS data transformation type, prefix_structure.xml is added as well.
						files = files.Concat(dir.GetFiles($"{prefix}.*")).ToArray();
						//The Structure file is stored as "prefix_structure.xml"
						if (dtsType == DtsTypes.DATATRANSFORMATIONTSPSS)
						{
							files = files.Concat(dir.GetFiles($"{prefix}_structure.xml")).ToArray();
						}
					}

				}
			}

			return files;
		}

        public static string GetLongTableFileDir(string sessionId)
        {
            var path = AppDomain.CurrentDomain.BaseDirectory + $"LongTableTemp\\";
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);
            // Only the LongTableTemp folder is created; the returned session path is not.
            return Path.Combine(path, sessionId);
        }

		/// <summary>
		/// Valide if the file exists, and fallback to the project name directory
		/// </summary>
		/// <param name="sourceFilePath">The full path return if exists or fallback</param>
		/// <returns></returns>
		public static bool IsFileExists(int projectId, string filesDirName, ref string sourceFilePath)
		{

			var isExists = true;
			// On a miss, the ref parameter is rewritten to the same file name in the old-layout
			// folder, and it keeps that value even when that file is missing too.
			if (!File.Exists(sourceFilePath))
			{
				sourceFilePath = Path.Combine(GetProjectNamePath(projectId, filesDirName), Path.GetFileName(sourceFilePath));
				isExists = File.Exists(sourceFilePath);
			}
			return isExists;
		}
	}
}
