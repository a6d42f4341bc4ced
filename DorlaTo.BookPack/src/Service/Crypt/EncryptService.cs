/*
 * Encrypts a built package into its final file with a signature naming the current user, their
 * organisation and the book. The book's com_type goes into ResMainTyp as text, which Factory later
 * parses to choose the extension reader on import.
 */
using DorlaTo.BookPack.Do;
using DorlaTo.Common.Crypto;
using DorlaTo.Common.FileHelper;
using DorlaTo.Common.Global;
using DorlaTo.Model.CommidityModel;

namespace DorlaTo.BookPack.Service.Crypt
{
    /// <summary>
    /// 加密打好的包：签名写入当前用户、机构和书（资源类型为商品类型号），加密后删去未加密的包
    /// </summary>
    public class EncryptService
    {
        /// <summary>
        /// 导出：PubSVariant的原始包加密成目标包
        /// </summary>
        public void Excute()
        {
            // Relies on the raw file name, target file name and book already set on PubSVariant,
            // so the build steps must fill them first.
            Excute(PubSVariant.Instance.MbookEpubRawFileName, PubSVariant.Instance.MbookEpubFileName, PubSVariant.Instance.BookModel);
        }

        public void Excute(string srcFile, string dstFile, BookModel model)
        {
            // A current user must be set, since its fields are read without a null check.
            var user = GlobalVariant.Instance.User;
            var signInfo = new SignInfo
            {
                OrgPlatformID = user.org_id,
                OrgName = user.org_name,
                UserAccount = user.account,
                UserPlatformID = user.id,
                ResName = model.commidity.com_name,
                ResPlatformID = model.commidity.platform_id,
                ResVersion = model.commidity.sys_version,
                ResMainTyp = model.com_type.ToString()
            };
            // The target's directory is created first, so the destination may be a folder that
            // does not exist yet.
            FileHelper.CreateDirectoyFromFileName(dstFile);
            new CryptoService().Encrypt(srcFile, dstFile, signInfo);
            // The unencrypted source is deleted only after Encrypt returns; if encryption throws,
            // the raw file stays.
            FileHelper.DeleteFile(srcFile);
        }
    }
}
