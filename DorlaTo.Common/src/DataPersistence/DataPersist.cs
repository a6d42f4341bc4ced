/*
 * Saves objects to files and loads them back using BinaryFormatter. The path-taking
 * SerializeObject turns the object into bytes through the byte-array overload, creates the folder
 * if needed, then replaces the file. Deserialize<T> reads the whole file and casts the restored
 * object to T, which throws if the stored type differs.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace DorlaTo.Common.DataPersistence
{
    public class DataPersist
    {
        public void SerializeObject(object persistenceObject, string saveFileFullName)
        {
            byte[] data = SerializeObject(persistenceObject);
            // A null object serializes to null, so no folder or file is created or changed.
            if (data == null)
            {
                return;
            }

            string saveDir = Path.GetDirectoryName(saveFileFullName);
            if (!Directory.Exists(saveDir))
            {
                Directory.CreateDirectory(saveDir);
            }

            using (FileStream fileStream = File.Create(saveFileFullName))
            {
                fileStream.Write(data, 0, data.Length);
            }
        }

        public byte[] SerializeObject(object pObj)
        {
            if (pObj == null)
                return null;
            using (var memoryStream = new MemoryStream())
            {
                var formatter = new BinaryFormatter();
                formatter.Serialize(memoryStream, pObj);
                // After Serialize the stream position is at the end, so without rewinding, Read
                // would copy no bytes.
                memoryStream.Position = 0;
                var read = new byte[memoryStream.Length];
                memoryStream.Read(read, 0, read.Length);
                return read;
            }
        }

        public T Deserialize<T>(string persistenceFile)
        {
            if (!File.Exists(persistenceFile))
            {
                // A missing file raises an exception instead of returning default(T).
                throw new FileNotFoundException(persistenceFile);
            }

            byte[] fileData = File.ReadAllBytes(persistenceFile);
            return (T)DeserializeObject(fileData);
        }

        private object DeserializeObject(byte[] pBytes)
        {
            object newOjb = null;
            if (pBytes == null)
            {
                return newOjb;
            }

            using (var memoryStream = new MemoryStream(pBytes))
            {
                memoryStream.Position = 0;
                var formatter = new BinaryFormatter();
                newOjb = formatter.Deserialize(memoryStream);
            }
            return newOjb;
        }
    }
}
