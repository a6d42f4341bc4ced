/*
 * Symmetric cipher over the .NET SymmetricAlgorithm classes. Each Encrypt or Decrypt call builds a
 * fresh algorithm from AlgorithmType, Key and IV, using CBC mode with PKCS7 padding. It writes the
 * whole input through a CryptoStream into a new MemoryStream and returns that stream rewound to
 * position 0. Key, IV and AlgorithmType must be set before the first call. Dispose overwrites the
 * Key bytes.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using DorlaTo.Common.ICore;

namespace DorlaTo.Common.Crypto
{
    /// <summary>
    /// 对称加解密：按AlgorithmType选算法，Key和IV由调用者给出（长度须合算法）
    /// </summary>
    public class SymmHandler : ICryptoHandler, IDisposable
    {
        public SymmetricAlgorithmType AlgorithmType { get; set; }

        public byte[] Key { get; set; }

        public byte[] IV { get; set; }

        private SymmetricAlgorithm CreateAlgorithm()
        {
            SymmetricAlgorithm algorithm;
            switch (AlgorithmType)
            {
                case SymmetricAlgorithmType.RC2:
                    algorithm = RC2.Create();
                    break;
                case SymmetricAlgorithmType.DES:
                    algorithm = DES.Create();
                    break;
                case SymmetricAlgorithmType.TripleDES:
                    algorithm = TripleDES.Create();
                    break;
                default:
                    // Any value other than RC2, DES or TripleDES falls through to Rijndael,
                    // including the enum's default value; its key must then be 16, 24 or 32 bytes.
                    algorithm = Rijndael.Create();
                    break;
            }
            algorithm.Mode = CipherMode.CBC;
            algorithm.Padding = PaddingMode.PKCS7;
            // Setting Key or IV throws CryptographicException when the length does not fit the
            // chosen algorithm, e.g. an 8-byte IV for Rijndael, whose block is 16 bytes.
            algorithm.Key = Key;
            algorithm.IV = IV;
            return algorithm;
        }

        private Stream Transform(Stream inputMemory, bool encrypt)
        {
            var output = new MemoryStream();
            using (SymmetricAlgorithm algorithm = CreateAlgorithm())
            using (ICryptoTransform transform = encrypt ? algorithm.CreateEncryptor() : algorithm.CreateDecryptor())
            {
                var crypto = new CryptoStream(output, transform, CryptoStreamMode.Write);
                inputMemory.CopyTo(crypto);
                // Writes the padded last block; without it the final block of output would be
                // missing. On decrypt, a wrong key or damaged data shows up here as a padding
                // error.
                crypto.FlushFinalBlock();
                // Rewinds so the caller reads from the start; disposing the CryptoStream would
                // also close output, so it is left open.
                output.Position = 0;
            }
            return output;
        }

        public Stream Encrypt(Stream inputMemory)
        {
            return Transform(inputMemory, true);
        }

        public Stream Decrypt(Stream inputMemory)
        {
            return Transform(inputMemory, false);
        }

        public void Dispose()
        {
            if (Key != null)
            {
                // Clears the array in place, so the caller's own Key array is cleared as well; the
                // handler should not be used after this.
                Array.Clear(Key, 0, Key.Length);
            }
        }
    }
}
