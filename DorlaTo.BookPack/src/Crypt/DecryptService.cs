/*
 * Decrypts a package file into dstFile through CryptoService. It returns the SignInfo it created
 * and passed to Decrypt, which holds the package signature.
 */
using DorlaTo.Common.Crypto;

namespace DorlaTo.BookPack.Crypt
{
    /// <summary>
    /// 解密书籍包、资源包；不是加密文件时抛异常
    /// </summary>
    public class DecryptService
    {
        /// <summary>
        /// 解密到dstFile，返回包的签名
        /// </summary>
        public SignInfo Excute(string srcFile, string dstFile)
        {
            var signInfo = new SignInfo();
            new CryptoService().Decrypt(srcFile, dstFile, signInfo);
            return signInfo;
        }
    }
}
