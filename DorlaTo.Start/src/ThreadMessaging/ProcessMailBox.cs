/*
 * Passes one serialized object between processes through a shared memory-mapped file. The
 * constructor opens or creates the file and maps a view over the whole size. Content's setter
 * serializes with BinaryFormatter, copies the bytes after the length slot, then stores their
 * count; the getter reads that count back and deserializes. Dispose releases the view before the
 * file.
 */
using System;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Runtime.Serialization.Formatters.Binary;

namespace ThreadMessaging
{
    /// <summary>
    /// Mailbox shared between processes: a memory-mapped file of the given size under the temp
    /// folder, named after the mailbox. The first four bytes hold the length of the serialized
    /// content; a length of zero means the box is empty.
    /// </summary>
    public class ProcessMailBox : IMailBox, IDisposable
    {
        private readonly int _size;
        private MemoryMappedFile _file;
        private MemoryMappedViewAccessor _view;

        public ProcessMailBox(string name, int size)
        {
            _size = size;
            var path = Path.Combine(Path.GetTempPath(), name + ".mailbox");
            // FileShare.ReadWrite lets other processes open the same mailbox file; leaveOpen false
            // ties the stream to the mapping, so disposing the mapping closes it.
            _file = MemoryMappedFile.CreateFromFile(new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite),
                null, size, MemoryMappedFileAccess.ReadWrite, HandleInheritability.None, false);
            _view = _file.CreateViewAccessor(0, size);
        }

        public object Content
        {
            get
            {
                int length = _view.ReadInt32(0);
                // With size 1024 only lengths 1 through 1020 are read; zero or out-of-range
                // lengths return null.
                if (length <= 0 || length > _size - 4)
                {
                    return null;
                }
                var bytes = new byte[length];
                _view.ReadArray(4, bytes, 0, length);
                return new BinaryFormatter().Deserialize(new MemoryStream(bytes));
            }
            set
            {
                var stream = new MemoryStream();
                // A null value leaves the stream empty, so length zero is stored and reads back as
                // null.
                if (value != null)
                {
                    new BinaryFormatter().Serialize(stream, value);
                }
                if (stream.Length > _size - 4)
                {
                    throw new ArgumentException("content is larger than the mailbox");
                }
                _view.WriteArray(4, stream.ToArray(), 0, (int)stream.Length);
                _view.Write(0, (int)stream.Length);
            }
        }

        public void Dispose()
        {
            if (_view != null)
                _view.Dispose();
            if (_file != null)
                _file.Dispose();
            _view = null;
            _file = null;
        }
    }
}
