namespace Evsano.Framework.Security
{
    /// <summary>
    /// Checks the paths of the files that the imports read.
    /// </summary>
    public static class UncPath
    {
        /// <summary>
        /// A path that begins as a UNC path (\\ or //) must name a server and a share
        /// (\\server\share\...); device paths (\\?\, \\.\) and incomplete UNC prefixes throw
        /// <see cref="TorriraUncPathException"/>. Other paths pass.
        /// </summary>
        public static void AssertUNCFilePathIsValide(string path)
        {
            if (path == null || !(path.StartsWith(@"\\") || path.StartsWith("//")))
            {
                return;
            }
            string[] parts = path.Substring(2).Split('\\', '/');
            if (parts.Length < 2 || parts[0].Length == 0 || parts[1].Length == 0 || parts[0] == "?" || parts[0] == ".")
            {
                throw new TorriraUncPathException("Invalid UNC path: " + path);
            }
        }
    }
}
