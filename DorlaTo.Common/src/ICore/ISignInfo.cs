using System;

namespace DorlaTo.Common.ICore {
    /// <summary>
    /// Contract for signed version data: Serialize and Deserialize move it to and from bytes,
    /// Validate checks the signature, and Position and Length give where it sits.
    /// </summary>
    public interface ISignInfo {
        /// <summary>
        /// 序列化
        /// </summary>
        Byte[] Serialize();

        /// <summary>
        /// 反序列
        /// </summary>
        void Deserialize(Byte[] data);

        /// <summary>
        /// 签名校验
        /// </summary>
        Boolean Validate();

        /// <summary>
        /// 加密方式
        /// </summary>
        CryptoVersion CryptoVersion { get; set; }

        /// <summary>
        /// 标识
        /// </summary>
        String ID { get; }

        /// <summary>
        /// 签名信息位置
        /// </summary>
        Int32 Position { get; set; }

        /// <summary>
        /// 签名信息长度
        /// </summary>
        Int32 Length { get; set; }
    }
}
