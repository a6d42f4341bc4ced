/*
 * Subclass of SignInfo whose only own behaviour is presetting CryptoVersion.V3_1 at construction;
 * it sets no other field.
 */
using DorlaTo.Common.ICore;

namespace DorlaTo.Common.Crypto
{
    /// <summary>
    /// 3.0版加密资源（动画、课件）的签名信息；解密时由文件中的签名填充
    /// </summary>
    public class SignInfo3 : SignInfo
    {
        public SignInfo3()
        {
            CryptoVersion = CryptoVersion.V3_1;
        }
    }
}
