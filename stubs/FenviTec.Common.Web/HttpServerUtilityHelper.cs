// Stand-in for the maker's common library (FenviTec.Common), which cannot be had here: its path mapping.
using System.IO;

namespace FenviTec.Common.Web
{
    public static class HttpServerUtilityHelper
    {
        /// <summary>
        /// Maps a site path such as "~/Assets/js" or "Assets/js" to a file path under appPath.
        /// </summary>
        public static string MapPath(string appPath, string path)
        {
            string relativePath = (path ?? string.Empty).TrimStart('~', '/', '\\').Replace('/', Path.DirectorySeparatorChar);
            return Path.Combine(appPath ?? string.Empty, relativePath);
        }
    }
}
