using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Melleren.Framework
{
    public static class FileSystem
    {
        /// <summary>
        /// Characters no file name may hold: this system's, plus those Windows refuses, so names
        /// made here work on both.
        /// </summary>
        private static readonly char[] InvalidFileNameChars = BuildInvalidFileNameChars();

        private static char[] BuildInvalidFileNameChars()
        {
            List<char> chars = new List<char>(Path.GetInvalidFileNameChars());
            foreach (char c in "<>:\"/\\|?*")
            {
                if (!chars.Contains(c))
                    chars.Add(c);
            }
            return chars.ToArray();
        }

        /// <summary>
        /// True for a full (rooted) path without invalid characters.
        /// </summary>
        public static bool IsValidPath(string path)
        {
            if (string.IsNullOrEmpty(path) || path.Trim().Length == 0)
                return false;
            if (path.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
                return false;
            try
            {
                Path.GetFullPath(path);
                return Path.IsPathRooted(path);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Makes a file name (without folder) from a text: characters not allowed in file names
        /// become "_".
        /// </summary>
        public static string BuildValidFileName(string name)
        {
            if (string.IsNullOrEmpty(name))
                return name;
            StringBuilder sb = new StringBuilder(name);
            for (int i = 0; i < sb.Length; i++)
            {
                if (Array.IndexOf(InvalidFileNameChars, sb[i]) >= 0)
                    sb[i] = '_';
            }
            return sb.ToString();
        }

        /// <summary>
        /// The file name itself when no such file exists, else the first free name
        /// "name (1).ext", "name (2).ext", … in the same folder.
        /// </summary>
        public static string GetUniqueFileName(string fileName)
        {
            if (!File.Exists(fileName))
                return fileName;
            string folder = Path.GetDirectoryName(fileName);
            string name = Path.GetFileNameWithoutExtension(fileName);
            string ext = Path.GetExtension(fileName);
            for (int i = 1; ; i++)
            {
                string candidate = Path.Combine(folder, string.Format("{0} ({1}){2}", name, i, ext));
                if (!File.Exists(candidate))
                    return candidate;
            }
        }

        /// <summary>
        /// True when the file can be written: an existing file is opened for writing (no other
        /// program may hold it), a new one is created and removed again. Nothing is changed.
        /// </summary>
        public static bool CheckWriteAccessToFile(string fileName)
        {
            bool existed = File.Exists(fileName);
            try
            {
                using (new FileStream(fileName, FileMode.OpenOrCreate, FileAccess.Write, FileShare.None))
                {
                }
                if (!existed)
                    File.Delete(fileName);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool CheckWriteAccess(string fileName)
        {
            return CheckWriteAccessToFile(fileName);
        }

        /// <summary>
        /// True when the file exists and can be read while no other program writes to it.
        /// </summary>
        public static bool CheckReadAccess(string fileName)
        {
            try
            {
                using (new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static string GetTempFileName()
        {
            return Path.GetTempFileName();
        }

        /// <summary>
        /// Creates a folder; with <paramref name="recursive"/> false its parent must exist.
        /// </summary>
        public static void CreateDirectory(string path, bool recursive)
        {
            if (!recursive)
            {
                string parent = Path.GetDirectoryName(Path.GetFullPath(path));
                if (parent != null && !Directory.Exists(parent))
                    throw new DirectoryNotFoundException(string.Format("Das Verzeichnis '{0}' existiert nicht!", parent));
            }
            Directory.CreateDirectory(path);
        }
    }
}
