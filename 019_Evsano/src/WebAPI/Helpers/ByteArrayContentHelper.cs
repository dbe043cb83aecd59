/*
 * Wraps decompressed bytes in HTTP content; if Compresser.Decompress throws, the error is logged
 * and the original bytes are wrapped unchanged.
 */
using System;
using System.Net.Http;
using Torrira.Diagnostic;
using Torrira.Util;

namespace Evsano.WebAPI.Helpers;

public static class ByteArrayContentHelper
{
    public static ByteArrayContent GetDecompressedByteArrayContent(byte[] content)
    {
        try
        {
            content = Compresser.Decompress(content);
        }
        catch (Exception ex)
        {
            Logger.Error(ex);
        }
        return new ByteArrayContent(content);
    }
}
