using System;
using System.IO;

namespace FA.CommonUtil.Utility
{
    public static class PathUtility
    {
        /// <summary>
        /// The application's folder under the user's application data, created when missing.
        /// </summary>
        public static string GetDtmWorksAppDataPath()
        {
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "DTMWorks");
            Directory.CreateDirectory(path);
            return path;
        }
    }
}
