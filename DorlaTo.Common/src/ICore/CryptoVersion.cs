/*
 * Numbers crypto format versions. V3, Version3 and Version30 all alias V3_1 (5), and UCB3 aliases
 * V3_2 (6).
 */
namespace DorlaTo.Common.ICore
{
    public enum CryptoVersion
    {
        v1_1 = 0,
        v1_2 = 1,
        v1_3 = 2,
        V2_1 = 3,
        V2_2 = 4,        
        V3_1 = 5,
        V3_2 = 6,
        // 调用处使用的3.0版名称
        V3 = V3_1,
        Version3 = V3_1,
        Version30 = V3_1,
        UCB3 = V3_2
    }
}
