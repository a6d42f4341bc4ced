/*
 * Chooses the reader for a package's commodity extension record by commodity type, through one
 * lazily created shared instance. The string overload parses the type number carried in a package
 * signature, which is the text EncryptService writes from com_type, and then calls the numeric
 * overload.
 */
using System;
using DorlaTo.BookPack.Interface;
using DorlaTo.BookPack.Service.CustmRead;

namespace DorlaTo.BookPack.Factory
{
    /// <summary>
    /// 按商品类型选扩展信息的读取：教材、多媒体书、教辅读书籍信息，扩展资源读资源信息，教学工程读工程
    /// </summary>
    public class Factory
    {
        private static Factory _instance;

        public static Factory Instance
        {
            get { return _instance ?? (_instance = new Factory()); }
        }

        /// <summary>
        /// Only drops the reference, so the next Instance access builds a new factory.
        /// </summary>
        public static void DisposeInstance()
        {
            _instance = null;
        }

        public IReadCommidityEx CreateReadCommidityEx(long comType)
        {
            // Type 3 gets ReadExcresourceEx and 1000 gets ReadProjectEx. Every other value,
            // including unknown ones, falls back to ReadBookEx.
            switch (comType)
            {
                case 3:
                    return new ReadExcresourceEx();
                case 1000:
                    return new ReadProjectEx();
                default:
                    return new ReadBookEx();
            }
        }

        /// <summary>
        /// 签名里的资源类型（商品类型号）
        /// </summary>
        public IReadCommidityEx CreateReadCommidityEx(string resMainTyp)
        {
            long comType;
            // Non-numeric or empty text throws ArgumentException instead of falling back, so
            // "1000" selects ReadProjectEx but "abc" fails.
            if (!long.TryParse(resMainTyp, out comType))
            {
                throw new ArgumentException("未知的资源类型：" + resMainTyp, "resMainTyp");
            }
            return CreateReadCommidityEx(comType);
        }
    }
}
