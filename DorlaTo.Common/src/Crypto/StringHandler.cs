/*
 * Lets any ICryptoHandler encrypt strings. Text becomes UTF-8 bytes, goes through the handler's
 * stream methods, and the ciphertext is carried as Base64. Decrypt undoes these steps in reverse
 * order.
 */
using System;
using System.IO;
using System.Text;
using DorlaTo.Common.ICore;

namespace DorlaTo.Common.Crypto
{
    /// <summary>
    /// 字符串加解密：UTF-8文本加密后以Base64保存
    /// </summary>
    public class StringHandler
    {
        /// <summary>
        /// Both methods cast the handler's result to MemoryStream, so the handler must return one,
        /// as SymmHandler does.
        /// </summary>
        private readonly ICryptoHandler _handler;

        public StringHandler(ICryptoHandler handler)
        {
            _handler = handler;
        }

        public string Encrypt(string text)
        {
            // A null text is treated as empty, so Encrypt(null) returns the ciphertext of zero
            // bytes.
            using (var input = new MemoryStream(Encoding.UTF8.GetBytes(text ?? "")))
            using (var output = (MemoryStream)_handler.Encrypt(input))
            {
                return Convert.ToBase64String(output.ToArray());
            }
        }

        public string Decrypt(string base64)
        {
            // FromBase64String throws FormatException on invalid Base64 before the handler is
            // reached.
            using (var input = new MemoryStream(Convert.FromBase64String(base64)))
            using (var output = (MemoryStream)_handler.Decrypt(input))
            {
                return Encoding.UTF8.GetString(output.ToArray());
            }
        }
    }
}
