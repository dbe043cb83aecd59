/*
 * Sends, fetches and deletes single remote files, using SSH.NET for SFTP and FtpWebRequest for
 * plain FTP or FTP over SSL, chosen by the connection's security setting. Each call opens its own
 * client or request and closes it before returning, so no state is shared between calls. Both
 * branches address the file through GetRemotePath.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using Evsano.API.Enums;
using Evsano.API.Security;
using Renci.SshNet;

namespace Evsano.Data.Security
{
	/// <summary>
	/// Moves the files of scheduled exports and imports to and from the FTP target of a schedule:
	/// plain FTP, FTP over SSL (explicit) or SFTP (password or OpenSSH private key), into the
	/// connection's folder.
	/// </summary>
	public static class FTPManager
	{
		public static void UploadFile(FTPConnection connection, string fileName, Stream content)
		{
			if (connection.Security == FTPSecurity.SFTP)
			{
				using (var client = CreateSftpClient(connection))
				{
					client.Connect();
					// The last argument lets an existing remote file be overwritten.
					client.UploadFile(content, GetRemotePath(connection, fileName), true);
				}
				return;
			}

			var request = CreateFtpRequest(connection, fileName, WebRequestMethods.Ftp.UploadFile);
			using (var requestStream = request.GetRequestStream())
			{
				content.CopyTo(requestStream);
			}
			// The upload only completes, and a server refusal only surfaces as a WebException,
			// once the response is fetched.
			using (request.GetResponse())
			{
			}
		}

		public static void DownloadFile(FTPConnection connection, string fileName, string localFileName)
		{
			// The local file is created, or emptied if it exists, before either branch connects.
			using (var local = File.Create(localFileName))
			{
				if (connection.Security == FTPSecurity.SFTP)
				{
					using (var client = CreateSftpClient(connection))
					{
						client.Connect();
						client.DownloadFile(GetRemotePath(connection, fileName), local);
					}
					return;
				}

				var request = CreateFtpRequest(connection, fileName, WebRequestMethods.Ftp.DownloadFile);
				using (var response = request.GetResponse())
				using (var responseStream = response.GetResponseStream())
				{
					responseStream.CopyTo(local);
				}
			}
		}

		public static void DeleteFile(FTPConnection connection, string fileName)
		{
			if (connection.Security == FTPSecurity.SFTP)
			{
				using (var client = CreateSftpClient(connection))
				{
					client.Connect();
					client.DeleteFile(GetRemotePath(connection, fileName));
				}
				return;
			}

			var request = CreateFtpRequest(connection, fileName, WebRequestMethods.Ftp.DeleteFile);
			using (request.GetResponse())
			{
			}
		}

		private static FtpWebRequest CreateFtpRequest(FTPConnection connection, string fileName, string method)
		{
			string address = connection.Address.Contains("://") ? connection.Address : "ftp://" + connection.Address;
			var request = (FtpWebRequest)WebRequest.Create(address.TrimEnd('/') + GetRemotePath(connection, fileName));
			request.Method = method;
			request.Credentials = new NetworkCredential(connection.Username, connection.Password);
			// SSL here means explicit FTPS; binary mode keeps the bytes unchanged.
			request.EnableSsl = connection.Security == FTPSecurity.SSL;
			request.UseBinary = true;
			return request;
		}

		private static SftpClient CreateSftpClient(FTPConnection connection)
		{
			string host = connection.Address.Contains("://") ? new Uri(connection.Address).Host : connection.Address;
			int port = 22;
			int colon = host.LastIndexOf(':');
			// A trailing ":port" on a bare address is split off, so "host:2222" connects to port
			// 2222; otherwise port 22 is used.
			if (colon > 0 && int.TryParse(host.Substring(colon + 1), out int givenPort))
			{
				port = givenPort;
				host = host.Substring(0, colon);
			}

			// A private key, when given, is used instead of the password; its text is read as
			// ASCII.
			if (!string.IsNullOrEmpty(connection.OpenSSHPrivateKey))
			{
				var key = new PrivateKeyFile(new MemoryStream(Encoding.ASCII.GetBytes(connection.OpenSSHPrivateKey)));
				return new SftpClient(host, port, connection.Username, key);
			}
			return new SftpClient(host, port, connection.Username, connection.Password);
		}

		private static string GetRemotePath(FTPConnection connection, string fileName)
		{
			// Slashes are trimmed, so "/exports/" and "exports" both give "/exports/a.csv", and no
			// folder gives "/a.csv".
			string folder = (connection.Folder ?? string.Empty).Trim('/');
			return folder.Length == 0 ? "/" + fileName : "/" + folder + "/" + fileName;
		}
	}
}
