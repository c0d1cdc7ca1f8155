// Stands in for Mono.Android's Java.IO.File: a path on this machine's file system.
using System.IO;

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string pathname)
        {
            AbsolutePath = Path.GetFullPath(pathname);
        }

        public File(File parent, string child) : this(Path.Combine(parent.AbsolutePath, child))
        {
        }

        public string AbsolutePath { get; }

        public static File CreateTempFile(string prefix, string suffix, File directory)
        {
            // Java throws IOException for a missing directory, but this stub creates it, and it
            // accepts prefixes under three characters.
            Directory.CreateDirectory(directory.AbsolutePath);
            for (var i = 0; ; i++)
            {
                var file = new File(directory, prefix + System.DateTime.Now.Ticks.ToString() + i + (suffix ?? ".tmp"));
                if (System.IO.File.Exists(file.AbsolutePath))
                    continue;
                using (System.IO.File.Create(file.AbsolutePath)) { }
                return file;
            }
        }

        public virtual bool Delete()
        {
            if (!System.IO.File.Exists(AbsolutePath))
                return false;
            System.IO.File.Delete(AbsolutePath);
            return true;
        }

        public override string ToString() => AbsolutePath;
    }
}
