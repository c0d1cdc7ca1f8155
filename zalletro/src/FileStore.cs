/*
 * Reads, writes, checks and deletes files by paths taken relative to the user's documents folder.
 * Each member sends its path through GetAbsolutePath, which joins it to that folder, and then
 * calls the matching System.IO method.
 */
using System;
using System.IO;

namespace zalletro
{
    public class FileStore
    {
        public static string Getdirectory()
        {
            var home_dir = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            return home_dir;
        }

        public static string GetAbsolutePath(string path)
        {
            // Path.Combine returns the second path unchanged when it is rooted, so an absolute
            // path skips the documents folder.
            return FileStore.PathCombine(FileStore.Getdirectory(), path);
        }

        public static DirectoryInfo EnsureFolderExists(string path)
        {
            // Creates every missing folder along the path and returns the existing folder without
            // error when it is already there.
            return Directory.CreateDirectory(FileStore.GetAbsolutePath(path));
        }

        public static String PathCombine(string path, string path2)
        {
            return Path.Combine(path, path2);
        }

        public static void WriteAllBytes(string path, byte[] bytes)
        {
            File.WriteAllBytes(FileStore.GetAbsolutePath(path), bytes);
        }

        public static byte[] ReadAllBytes(string path)
        {
            return File.ReadAllBytes(FileStore.GetAbsolutePath(path));
        }

        public static bool Exists(string path)
        {
            return File.Exists(FileStore.GetAbsolutePath(path));
        }

        public static void Delete(string path)
        {
            File.Delete(FileStore.GetAbsolutePath(path));
        }



    }
}
