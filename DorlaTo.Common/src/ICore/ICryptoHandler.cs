/*
 * Encrypts or decrypts a whole stream and returns the result as a Stream. Dispose is declared
 * directly, not through IDisposable, so a using block won't take it.
 */
namespace DorlaTo.Common.ICore
{
    public interface ICryptoHandler
    {
        void Dispose();

        System.IO.Stream Decrypt(System.IO.Stream inputMemory);

        System.IO.Stream Encrypt(System.IO.Stream inputMemory);
    }
}
