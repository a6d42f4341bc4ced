/*
 * Encrypts and decrypts data with ISignInfo values, working stream to stream, file to byte array,
 * or file to file. The file-to-file Decrypt and Decrypt2 accept several ISignInfo values;
 * ReadSignInfo takes a path and one ISignInfo and returns nothing.
 */
using System.IO;

namespace DorlaTo.Common.ICore
{
   public interface ICryptoService
    {

       Stream Encrypt(Stream inputStream, ISignInfo signInfo);

       Stream Decrypt(Stream inputStream, ISignInfo signInfo);

       byte[] Decrypt(string srcFilePath, ISignInfo signInfo);

       void Encrypt(string srcFilePath, string tarFilePath, ISignInfo signInfo);

       void Decrypt(string srcFilePath, string tarFilePath, params ISignInfo[] signInfo);

       void Decrypt2(string srcFilePath, string tarFilePath, params ISignInfo[] signInfo);

       void ReadSignInfo(string srcFilePath, ISignInfo signInfo);
    }
}
