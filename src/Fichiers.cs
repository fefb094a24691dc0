using System;
using System.IO;
using System.Text;

namespace MyDuneMusic
{
    /// <summary>
    /// File functions. The delete functions never throw.
    /// </summary>
    static class Fichiers
    {
        // GDI+ opens image files itself, past Mono's path mapping: it is handed the path with the
        // system's own separator. On Windows the path is unchanged.
        public static string CheminLocal(string path)
        {
            return path.Replace('\\', Path.DirectorySeparatorChar);
        }

        // Like File.Exists, but an empty file counts as absent; null or "" gives false
        public static bool Exists2(string path)
        {
            return File.Exists(path) && new FileInfo(path).Length > 0;
        }

        // Copies when dst is missing or older than src, and stamps dst with the current time so
        // the export sends it. Returns true when copied.
        public static bool CopyIfNew(string src, string dst)
        {
            try
            {
                if (File.Exists(dst) && File.GetLastWriteTime(src) <= File.GetLastWriteTime(dst)) return false;
                File.Copy(src, dst, true);
                File.SetLastWriteTime(dst, DateTime.Now);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static void DeleteFileIfOlderThan(string file, DateTime when)
        {
            try
            {
                if (File.Exists(file) && File.GetLastWriteTime(file) < when) File.Delete(file);
            }
            catch
            {
            }
        }

        // The date is the write time of referenceFile; nothing when it is missing
        public static void DeleteFileIfOlderThan(string file, string referenceFile)
        {
            if (File.Exists(referenceFile)) DeleteFileIfOlderThan(file, File.GetLastWriteTime(referenceFile));
        }

        // Not recursive
        public static void DeleteFiles(string folder, string pattern)
        {
            if (!Directory.Exists(folder)) return;
            foreach (string Fichier in Directory.GetFiles(folder, pattern))
            {
                try
                {
                    File.Delete(Fichier);
                }
                catch
                {
                }
            }
        }

        // The folder and all its content, read-only files included
        public static void DeleteDirectoryFull(string folder)
        {
            try
            {
                foreach (string Fichier in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
                {
                    File.SetAttributes(Fichier, FileAttributes.Normal);
                }
                Directory.Delete(folder, true);
            }
            catch
            {
            }
        }

        public static string readFile(string path)
        {
            return File.ReadAllText(path, Encoding.UTF8);
        }

        // UTF-8 without BOM, for the player
        public static void WriteFile(string content, string path)
        {
            File.WriteAllText(path, content, new UTF8Encoding(false));
        }
    }
}
