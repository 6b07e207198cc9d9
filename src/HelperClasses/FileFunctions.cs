namespace HelperClasses
{
    /// <summary>
    /// Splits a path by its text alone, so it works for files that no longer exist. Both \ and /
    /// count as separators.
    /// </summary>
    public static class FileFunctions
    {
        /// <summary>
        /// Returns the part after the last separator, e.g. "C:\Docs\a.pdf" gives "a.pdf".
        /// </summary>
        public static string GetFileNameFromPath(string path)
        {
            return path.Substring(path.LastIndexOfAny(Separators) + 1);
        }

        /// <summary>
        /// Returns the part before the last separator, e.g. "C:\Docs\a.pdf" gives "C:\Docs", or an
        /// empty string when there is none.
        /// </summary>
        public static string GetFolderNameFromPath(string path)
        {
            int last = path.LastIndexOfAny(Separators);
            return last < 0 ? "" : path.Substring(0, last);
        }

        private static readonly char[] Separators = { '\\', '/' };
    }
}
