/*
 * Numbers four symmetric ciphers; TripleDes is an alias for TripleDES with the same value, 3.
 */
namespace DorlaTo.Common.Crypto
{
    public enum SymmetricAlgorithmType
    {
        RC2 = 0,
        Rijndael = 1,
        DES = 2,
        TripleDES = 3,
        // 调用处使用的名称
        TripleDes = TripleDES
    }

}
