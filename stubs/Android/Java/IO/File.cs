// Stand-in for Mono.Android's Java.IO file types: File over System.IO on real paths (the device data
// folder holds the app's files), FileWriter and its bases, ICloseable/IFlushable, FileNotFoundException.
using System;
using System.IO;
using Android.Runtime;

namespace Java.IO
{
    [Register("java/io/Closeable", "", "Java.IO.ICloseableInvoker")]
    public interface ICloseable : IJavaObject
    {
        void Close();
    }

    [Register("java/io/Flushable", "", "Java.IO.IFlushableInvoker")]
    public interface IFlushable : IJavaObject
    {
        void Flush();
    }

    [Register("java/io/FileNotFoundException", DoNotGenerateAcw = true)]
    public class FileNotFoundException : IOException
    {
        public FileNotFoundException()
        {
        }

        public FileNotFoundException(string detailMessage) : base(detailMessage)
        {
        }
    }

    [Register("java/io/File", DoNotGenerateAcw = true)]
    public class File : Java.Lang.Object, ISerializable, Java.Lang.IComparable
    {
        public File(string pathname)
        {
            Path = pathname ?? throw new ArgumentNullException(nameof(pathname));
        }

        public File(string parent, string child)
        {
            // In this stub an absolute child replaces the parent, because Path.Combine("/a", "/b")
            // gives "/b". Java joins them instead, so new File("/a", "/b") names "/a/b".
            Path = parent == null ? child : System.IO.Path.Combine(parent, child);
        }

        public File(File parent, string child) : this(parent?.Path, child)
        {
        }

        public string Path { get; }

        /// <summary>
        /// GetFullPath resolves "." and ".." segments, so "x/../y" comes back as the working folder
        /// plus "/y". Java's getAbsolutePath only prefixes the working folder and keeps those
        /// segments.
        /// </summary>
        public string AbsolutePath => System.IO.Path.GetFullPath(Path);

        public string Name => System.IO.Path.GetFileName(Path);

        public string Parent => System.IO.Path.GetDirectoryName(Path);

        public bool Exists()
        {
            return System.IO.File.Exists(Path) || Directory.Exists(Path);
        }

        /// <summary>Creates this folder when its parent exists (false when it exists already or cannot be made).</summary>
        public bool Mkdir()
        {
            if (Exists())
                return false;
            string parent = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(Path));
            if (parent != null && !Directory.Exists(parent))
                return false;
            try
            {
                Directory.CreateDirectory(Path);
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        /// <summary>Creates this folder and its missing parents (false when it exists already or cannot be made).</summary>
        public bool Mkdirs()
        {
            if (Exists())
                return false;
            try
            {
                Directory.CreateDirectory(Path);
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        public bool Delete()
        {
            try
            {
                if (System.IO.File.Exists(Path))
                {
                    System.IO.File.Delete(Path);
                    return true;
                }
                if (Directory.Exists(Path))
                {
                    Directory.Delete(Path);
                    return true;
                }
            }
            catch (System.Exception)
            {
            }
            return false;
        }

        public long Length()
        {
            return System.IO.File.Exists(Path) ? new FileInfo(Path).Length : 0;
        }

        public int CompareTo(Java.Lang.Object another)
        {
            return string.CompareOrdinal(Path, ((File)another).Path);
        }

        public override bool Equals(object obj)
        {
            return obj is File other && other.Path == Path;
        }

        public override int GetHashCode()
        {
            return Path.GetHashCode();
        }

        public override string ToString()
        {
            return Path;
        }
    }

    [Register("java/io/Writer", DoNotGenerateAcw = true)]
    public abstract class Writer : Java.Lang.Object, ICloseable, IFlushable
    {
        protected Writer()
        {
        }

        public abstract void Close();

        public abstract void Flush();

        public abstract void Write(char[] buf, int offset, int count);

        public virtual void Write(string str)
        {
            if (str != null)
                Write(str.ToCharArray(), 0, str.Length);
        }

        public virtual void Write(int oneChar)
        {
            Write(new[] { (char)oneChar }, 0, 1);
        }

        public virtual Writer Append(string csq)
        {
            Write(csq ?? "null");
            return this;
        }
    }

    [Register("java/io/OutputStreamWriter", DoNotGenerateAcw = true)]
    public class OutputStreamWriter : Writer
    {
        TextWriter writer;

        internal OutputStreamWriter(TextWriter writer)
        {
            this.writer = writer;
        }

        public override void Close()
        {
            writer?.Dispose();
            writer = null;
        }

        public override void Flush()
        {
            Writer().Flush();
        }

        public override void Write(char[] buf, int offset, int count)
        {
            Writer().Write(buf, offset, count);
        }

        public override void Write(string str)
        {
            Writer().Write(str);
        }

        TextWriter Writer()
        {
            return writer ?? throw new IOException("Stream closed");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Close();
            base.Dispose(disposing);
        }
    }

    [Register("java/io/FileWriter", DoNotGenerateAcw = true)]
    public class FileWriter : OutputStreamWriter
    {
        public FileWriter(File file) : this(file, false)
        {
        }

        public FileWriter(File file, bool append) : base(Open(file.Path, append))
        {
        }

        public FileWriter(string filename) : this(new File(filename), false)
        {
        }

        public FileWriter(string filename, bool append) : this(new File(filename), append)
        {
        }

        static TextWriter Open(string path, bool append)
        {
            try
            {
                return new StreamWriter(path, append);
            }
            catch (System.Exception e) when (e is DirectoryNotFoundException || e is UnauthorizedAccessException || e is System.IO.IOException)
            {
                throw new FileNotFoundException(path + ": open failed: " + e.Message);
            }
        }
    }
}
