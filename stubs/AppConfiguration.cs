// Stand-in for the host program's application configuration (the host is not rebuilt): its name,
// its user folder and the last used folders, kept in memory for the run.
using System;
using System.Collections.Generic;
using System.IO;

namespace RobotStudio.API.Internal
{
    public static class AppConfiguration
    {
        private static readonly Dictionary<string, string> m_lastUsedPaths = new Dictionary<string, string>();

        public static string ApplicationName
        {
            get { return "UAS Administration"; }
        }

        public static string UserRobotStudioDirectory
        {
            get { return Environment.GetFolderPath(Environment.SpecialFolder.Personal); }
        }

        public static string GetLastUsedPath(string key, string fallback)
        {
            string path;
            return m_lastUsedPaths.TryGetValue(key, out path) && Directory.Exists(path) ? path : fallback;
        }

        public static void SetLastUsedPath(string key, string path)
        {
            m_lastUsedPaths[key] = path;
        }
    }
}
