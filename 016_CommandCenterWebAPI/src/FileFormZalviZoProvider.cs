/*
 * Names each uploaded file after the client's Content-Disposition file name, with quotes removed
 * and directory parts dropped by Path.GetFileName; a blank name becomes "NoName".
 */
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;

namespace CommandCenter.WebAPI
{
	public class FileFormZalviZoProvider : MultipartFormZalviZoProvider
	{
		public FileFormZalviZoProvider(string path) : base(path)
		{
		}

		public override string GetLocalFileName(HttpContentHeaders headers)
		{
			var fileName = Path.GetFileName((!string.IsNullOrWhiteSpace(headers.ContentDisposition.FileName)
				? headers.ContentDisposition.FileName
				: "NoName")
				.Replace("\"", string.Empty));
			return string.IsNullOrWhiteSpace(fileName) ? "NoName" : fileName;
		}
	}
}
