using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using DorlaTo.Common.ICore;

namespace DorlaTo.Common.Crypto
{
    /// <summary>
    /// 书籍包、书页、作业文件的加解密（以"crypto"登记）。
    /// 加密文件：4字节标记"DTCF"、4字节签名长度、签名信息（SignInfo.Serialize）、密文。
    /// 密钥和向量由签名信息算出，算法由签名中的CryptoVersion决定：1.x为DES，2.x为TripleDES，3.x为Rijndael。
    /// Decrypt只接受加密文件；Decrypt2遇到未加密的文件原样复制（早期版本的书页不加密）。
    /// </summary>
    public class CryptoService : ICryptoService
    {
        private static readonly byte[] Marker = Encoding.ASCII.GetBytes("DTCF");

        #region 格式
        private static SymmHandler CreateHandler(byte[] signData, CryptoVersion version)
        {
            var handler = new SymmHandler();
            int keySize, blockSize;
            switch (version)
            {
                case CryptoVersion.v1_1:
                case CryptoVersion.v1_2:
                case CryptoVersion.v1_3:
                    handler.AlgorithmType = SymmetricAlgorithmType.DES;
                    keySize = 8; blockSize = 8;
                    break;
                case CryptoVersion.V2_1:
                case CryptoVersion.V2_2:
                    handler.AlgorithmType = SymmetricAlgorithmType.TripleDES;
                    keySize = 24; blockSize = 8;
                    break;
                default:
                    handler.AlgorithmType = SymmetricAlgorithmType.Rijndael;
                    keySize = 32; blockSize = 16;
                    break;
            }
            using (var sha = SHA256.Create())
            using (var md5 = MD5.Create())
            {
                handler.Key = new byte[keySize];
                Array.Copy(sha.ComputeHash(signData), handler.Key, keySize);
                handler.IV = new byte[blockSize];
                Array.Copy(md5.ComputeHash(signData), handler.IV, blockSize);
            }
            return handler;
        }

        /// <summary>
        /// 读文件头；不是加密文件时返回null，流停在开头
        /// </summary>
        private static byte[] ReadHeader(Stream input)
        {
            long start = input.Position;
            var reader = new BinaryReader(input);
            byte[] marker = reader.ReadBytes(Marker.Length);
            if (marker.Length != Marker.Length || Encoding.ASCII.GetString(marker) != Encoding.ASCII.GetString(Marker) || input.Length - input.Position < 4)
            {
                input.Position = start;
                return null;
            }
            int length = reader.ReadInt32();
            if (length <= 0 || length > input.Length - input.Position)
            {
                input.Position = start;
                return null;
            }
            return reader.ReadBytes(length);
        }

        /// <summary>
        /// 读出签名并校验：被改动的签名或不在有效期内都抛异常
        /// </summary>
        private static SignInfo ReadSign(byte[] signData)
        {
            var sign = new SignInfo();
            sign.Deserialize(signData);
            sign.Position = Marker.Length + 4;
            sign.Length = signData.Length;
            if (!sign.Validate())
            {
                throw new CryptographicException("签名校验失败");
            }
            DateTime now = DateTime.Now;
            if (now < sign.BeginDateTime || now > sign.EndDateTime)
            {
                throw new CryptographicException("资源不在有效期内");
            }
            return sign;
        }

        private static void Fill(byte[] signData, ISignInfo[] signInfo)
        {
            if (signInfo == null)
            {
                return;
            }
            foreach (var item in signInfo)
            {
                if (item != null)
                {
                    item.Deserialize(signData);
                    item.Position = Marker.Length + 4;
                    item.Length = signData.Length;
                }
            }
        }

        /// <summary>
        /// 解密到新流；strict时未加密的数据抛InvalidDataException，否则原样返回
        /// </summary>
        private static Stream DecryptStream(Stream inputStream, bool strict, ISignInfo[] signInfo)
        {
            byte[] signData = ReadHeader(inputStream);
            if (signData == null)
            {
                if (strict)
                {
                    throw new InvalidDataException("不是加密文件");
                }
                var plain = new MemoryStream();
                inputStream.CopyTo(plain);
                plain.Position = 0;
                return plain;
            }
            SignInfo sign = ReadSign(signData);
            Fill(signData, signInfo);
            using (SymmHandler handler = CreateHandler(signData, sign.CryptoVersion))
            {
                return handler.Decrypt(inputStream);
            }
        }

        private static void DecryptFile(string srcFilePath, string tarFilePath, bool strict, ISignInfo[] signInfo)
        {
            Stream result;
            using (var input = File.OpenRead(srcFilePath))
            {
                result = DecryptStream(input, strict, signInfo);
            }
            using (result)
            {
                string dir = Path.GetDirectoryName(Path.GetFullPath(tarFilePath));
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                using (var output = File.Create(tarFilePath))
                {
                    result.CopyTo(output);
                }
            }
        }
        #endregion

        #region ICryptoService
        public Stream Encrypt(Stream inputStream, ISignInfo signInfo)
        {
            byte[] signData = signInfo.Serialize();
            signInfo.Position = Marker.Length + 4;
            signInfo.Length = signData.Length;
            var output = new MemoryStream();
            var writer = new BinaryWriter(output);
            writer.Write(Marker);
            writer.Write(signData.Length);
            writer.Write(signData);
            using (SymmHandler handler = CreateHandler(signData, signInfo.CryptoVersion))
            using (Stream cipher = handler.Encrypt(inputStream))
            {
                cipher.CopyTo(output);
            }
            output.Position = 0;
            return output;
        }

        public Stream Decrypt(Stream inputStream, ISignInfo signInfo)
        {
            return DecryptStream(inputStream, true, new[] { signInfo });
        }

        public byte[] Decrypt(string srcFilePath, ISignInfo signInfo)
        {
            using (var input = File.OpenRead(srcFilePath))
            using (var result = (MemoryStream)DecryptStream(input, true, new[] { signInfo }))
            {
                return result.ToArray();
            }
        }

        public void Encrypt(string srcFilePath, string tarFilePath, ISignInfo signInfo)
        {
            Stream result;
            using (var input = File.OpenRead(srcFilePath))
            {
                result = Encrypt(input, signInfo);
            }
            using (result)
            using (var output = File.Create(tarFilePath))
            {
                result.CopyTo(output);
            }
        }

        public void Decrypt(string srcFilePath, string tarFilePath, params ISignInfo[] signInfo)
        {
            DecryptFile(srcFilePath, tarFilePath, true, signInfo);
        }

        public void Decrypt2(string srcFilePath, string tarFilePath, params ISignInfo[] signInfo)
        {
            DecryptFile(srcFilePath, tarFilePath, false, signInfo);
        }

        /// <summary>
        /// 只读签名；不是加密文件时抛InvalidDataException
        /// </summary>
        public void ReadSignInfo(string srcFilePath, ISignInfo signInfo)
        {
            using (var input = File.OpenRead(srcFilePath))
            {
                byte[] signData = ReadHeader(input);
                if (signData == null)
                {
                    throw new InvalidDataException("不是加密文件：" + srcFilePath);
                }
                Fill(signData, new[] { signInfo });
            }
        }
        #endregion
    }
}
