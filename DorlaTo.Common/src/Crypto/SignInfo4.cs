/*
 * Subclass of SignInfo that presets CryptoVersion.V3_2 and the main resource type "homework" when
 * constructed, and overrides nothing else.
 */
using DorlaTo.Common.ICore;

namespace DorlaTo.Common.Crypto
{
    /// <summary>
    /// 作业文件的签名信息：不限用户、不限时间
    /// </summary>
    public class SignInfo4 : SignInfo
    {
        public SignInfo4()
        {
            CryptoVersion = CryptoVersion.V3_2;
            ResMainTyp = "homework";
        }
    }
}
