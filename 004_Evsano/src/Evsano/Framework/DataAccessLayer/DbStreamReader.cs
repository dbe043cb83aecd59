/*
 * Copies the first column of the first row a command returns into a caller's stream, either as
 * stored or after gzip decompression. SingleRow with SequentialAccess lets the value be streamed.
 * When no row comes back, nothing is written and TryCopyToDecompress still returns true.
 */
using System.Data.Common;
using System.IO;
using System.IO.Compression;
using Torrira.Util;

namespace Evsano.Framework.DataAccessLayer
{
	public class DbStreamReader
	{
		private readonly DbCommand command;

		public DbStreamReader(DbCommand command)
		{
			this.command = command;
		}

		public void CopyToRaw(Stream stream)
		{
			using (DbDataReader reader = command.ExecuteReader(System.Data.CommandBehavior.SingleRow | System.Data.CommandBehavior.SequentialAccess))
			{
				if (reader.Read())
				{
					using (Stream dbStream = reader.GetStream(0))
					{
						dbStream.CopyTo(stream);
					}
				}
			}
		}

		public bool TryCopyToDecompress(Stream stream)
		{
			using (DbDataReader reader = command.ExecuteReader(System.Data.CommandBehavior.SingleRow | System.Data.CommandBehavior.SequentialAccess))
			{
				if (reader.Read())
				{
					using (Stream dbStream = reader.GetStream(0))
					{
						// A seekable destination takes the output directly. On bad gzip data it is
						// moved back to its starting position before false is returned.
						if (stream.CanSeek)
						{
							var position = stream.Position;
							try
							{
								using (var zip = new GZipStream(dbStream, CompressionMode.Decompress))
								{
									zip.CopyTo(stream);
								}
							}
							catch (InvalidDataException)
							{
								stream.Position = position;
								return false;
							}									
						}
						else
						{
							// Otherwise the output goes to a temp file first, so bad data is
							// detected before any byte reaches the destination.
							using (var tempFile = FileHelper.CreateTempFileStream())
							{
								try
								{
									using (var zip = new GZipStream(dbStream, CompressionMode.Decompress))
									{
										zip.CopyTo(tempFile);
									}
								}
								catch (InvalidDataException)
								{
									return false;
								}
								tempFile.Position = 0L;
								tempFile.CopyTo(stream);
							}
						}
					}
				}
			}
			return true;
		}
	}
}
